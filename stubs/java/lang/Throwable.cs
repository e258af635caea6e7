// Stand-in for java.lang.Throwable and the java.lang exceptions: Java exceptions derive from System.Exception.
using System.Runtime.Serialization;

namespace java.lang
{
    public class Throwable : global::System.Exception
    {
        private readonly string detailMessage;

        private global::System.Collections.Generic.List<global::System.Exception> suppressed;

        public Throwable()
        {
        }

        public Throwable(string message) : base(message)
        {
            detailMessage = message;
        }

        public Throwable(string message, global::System.Exception cause) : base(message, cause)
        {
            detailMessage = message;
        }

        public Throwable(global::System.Exception cause) : this(cause == null ? null : instancehelper_toString(cause), cause)
        {
        }

        protected Throwable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            detailMessage = base.Message;
        }

        public override string Message
        {
            get { return detailMessage ?? toString(); }
        }

        public virtual string getMessage()
        {
            return detailMessage;
        }

        public virtual string toString()
        {
            string message = getMessage();
            string name = ((Class)GetType()).getName();
            return message == null ? name : name + ": " + message;
        }

        public override string ToString()
        {
            return toString();
        }

        public virtual void printStackTrace()
        {
            instancehelper_printStackTrace(this, System.err);
        }

        public static string instancehelper_getMessage(global::System.Exception e)
        {
            return e is Throwable t ? t.getMessage() : e.Message;
        }

        public static string instancehelper_toString(global::System.Exception e)
        {
            return e is Throwable t ? t.toString() : e.GetType().FullName + ": " + e.Message;
        }

        public static void instancehelper_printStackTrace(global::System.Exception e)
        {
            instancehelper_printStackTrace(e, System.err);
        }

        /// <summary>Java's layout: the exception, its frames as "\tat" lines, then "Caused by:" for each cause.</summary>
        public static void instancehelper_printStackTrace(global::System.Exception e, java.io.PrintStream s)
        {
            string prefix = "";
            for (global::System.Exception x = e; x != null; x = x.InnerException)
            {
                s.println((object)(prefix + instancehelper_toString(x)));
                // Frames come from .NET's StackTrace, which covers only the span from where the
                // exception was thrown to where it was caught and is empty for one never thrown,
                // while Java records the stack when the Throwable is built.
                foreach (string frame in (x.StackTrace ?? "").Split('\n'))
                {
                    string line = frame.Trim();
                    if (line.Length > 0)
                    {
                        s.println((object)("\tat " + (line.StartsWith("at ") ? line.Substring(3) : line)));
                    }
                }
                // Suppressed exceptions are never printed here and repeated frames are not folded
                // into "... n more", unlike Java's printStackTrace.
                prefix = "Caused by: ";
            }
        }

        public static void instancehelper_addSuppressed(global::System.Exception e, global::System.Exception other)
        {
            // A self-reference or null is added here without the IllegalArgumentException or
            // NullPointerException that Java throws, and for a non-Throwable e the call does
            // nothing.
            if (e is Throwable t)
            {
                (t.suppressed ??= new global::System.Collections.Generic.List<global::System.Exception>()).Add(other);
            }
        }
    }

    public class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }

        public Exception(global::System.Exception cause) : base(cause)
        {
        }

        public Exception(string message, global::System.Exception cause) : base(message, cause)
        {
        }

        protected Exception(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException()
        {
        }

        public RuntimeException(string message) : base(message)
        {
        }

        public RuntimeException(global::System.Exception cause) : base(cause)
        {
        }

        public RuntimeException(string message, global::System.Exception cause) : base(message, cause)
        {
        }

        protected RuntimeException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException()
        {
        }

        public IllegalArgumentException(string message) : base(message)
        {
        }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message)
        {
        }
    }

    public class IllegalMonitorStateException : RuntimeException
    {
    }

    public class NullPointerException : RuntimeException
    {
        public NullPointerException()
        {
        }

        public NullPointerException(string message) : base(message)
        {
        }
    }

    public class ClassCastException : RuntimeException
    {
        public ClassCastException(string message) : base(message)
        {
        }
    }

    public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException(string message) : base(message)
        {
        }
    }

    public class StringIndexOutOfBoundsException : IndexOutOfBoundsException
    {
        public StringIndexOutOfBoundsException(string message) : base(message)
        {
        }
    }

    public class ArrayIndexOutOfBoundsException : IndexOutOfBoundsException
    {
        public ArrayIndexOutOfBoundsException(string message) : base(message)
        {
        }
    }

    public class InterruptedException : Exception
    {
    }

    public class ReflectiveOperationException : Exception
    {
        public ReflectiveOperationException(string message) : base(message)
        {
        }

        public ReflectiveOperationException(string message, global::System.Exception cause) : base(message, cause)
        {
        }
    }

    public class ClassNotFoundException : ReflectiveOperationException
    {
        public ClassNotFoundException(string message) : base(message)
        {
        }
    }

    public class NoSuchMethodException : ReflectiveOperationException
    {
        public NoSuchMethodException(string message) : base(message)
        {
        }
    }
}

namespace java.lang.reflect
{
    public class InvocationTargetException : ReflectiveOperationException
    {
        public InvocationTargetException(global::System.Exception target) : base(null, target)
        {
        }
    }
}
