// Stand-in for java.lang.Object (IKVM maps Java's toString/equals/hashCode onto .NET's ToString/Equals/GetHashCode).
using System.Runtime.CompilerServices;
using System.Threading;

namespace java.lang
{
    public class Object
    {
        public Object()
        {
        }

        public virtual string toString()
        {
            return getClass().getName() + "@" + hashCode().ToString("x");
        }

        public virtual bool equals(object obj)
        {
            return ReferenceEquals(this, obj);
        }

        public virtual int hashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public Class getClass()
        {
            return GetType();
        }

        public override string ToString()
        {
            return toString();
        }

        public override bool Equals(object obj)
        {
            return equals(obj);
        }

        public override int GetHashCode()
        {
            return hashCode();
        }

        /// <summary>Java's toString of any object: Java types print as Java does, the rest as .NET does.</summary>
        public static string instancehelper_toString(object obj)
        {
            switch (obj)
            {
                case null:
                    throw new NullPointerException();
                case string s:
                    return s;
                case global::System.Exception e:
                    return Throwable.instancehelper_toString(e);
                case bool b:
                    return b ? "true" : "false";
                case double d:
                    return Double.toString(d);
                // float and other formattable values take .NET's invariant text, so 1.0f prints
                // "1" here where Java prints "1.0".
                case global::System.IFormattable f:
                    return f.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture);
                default:
                    return obj.ToString();
            }
        }

        public static bool instancehelper_equals(object obj, object other)
        {
            if (obj == null)
            {
                throw new NullPointerException();
            }
            return obj.Equals(other);
        }

        public static void instancehelper_wait(object obj)
        {
            instancehelper_wait(obj, 0L);
        }

        /// <summary>Waits on the monitor that the caller holds; 0 means until notified.</summary>
        public static void instancehelper_wait(object obj, long timeout)
        {
            if (!Monitor.IsEntered(obj))
            {
                throw new IllegalMonitorStateException();
            }
            try
            {
                if (timeout == 0L)
                {
                    Monitor.Wait(obj);
                }
                else
                {
                    // A timeout of -1 becomes an infinite wait here and other negatives make
                    // Monitor.Wait throw ArgumentOutOfRangeException, while Java's wait rejects
                    // every negative timeout with IllegalArgumentException.
                    Monitor.Wait(obj, global::System.TimeSpan.FromMilliseconds(timeout));
                }
            }
            catch (ThreadInterruptedException)
            {
                throw new InterruptedException();
            }
        }

        public static void instancehelper_notifyAll(object obj)
        {
            if (!Monitor.IsEntered(obj))
            {
                throw new IllegalMonitorStateException();
            }
            Monitor.PulseAll(obj);
        }
    }
}
