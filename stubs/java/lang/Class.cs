// Stand-in for java.lang.Class over System.Type: Java names ("$" for nested types), forName, resources beside the assembly.
using System.IO;
using System.Reflection;

namespace java.lang
{
    public sealed class Class : Object
    {
        private readonly global::System.Type type;

        private Class(global::System.Type type)
        {
            this.type = type;
        }

        public static implicit operator Class(global::System.Type type)
        {
            return type == null ? null : new Class(type);
        }

        internal global::System.Type Type
        {
            get { return type; }
        }

        public string getName()
        {
            // Only string gets its Java name here; other types keep the .NET full name, so int
            // gives "System.Int32" and an int array "System.Int32[]", where Java gives "int" and
            // "[I".
            return type == typeof(string) ? "java.lang.String" : type.FullName.Replace('+', '$');
        }

        public static Class forName(string className)
        {
            if (className == null)
            {
                throw new NullPointerException();
            }
            if (className == "java.lang.String")
            {
                return typeof(string);
            }
            string netName = className.Replace('$', '+');
            foreach (Assembly assembly in global::System.AppDomain.CurrentDomain.GetAssemblies())
            {
                global::System.Type found = assembly.GetType(netName, false);
                if (found != null)
                {
                    return found;
                }
            }
            throw new ClassNotFoundException(className);
        }

        public Class asSubclass(Class clazz)
        {
            if (!clazz.type.IsAssignableFrom(type))
            {
                throw new ClassCastException(toString());
            }
            return this;
        }

        public reflect.Constructor getConstructor(params Class[] parameterTypes)
        {
            global::System.Type[] types = global::System.Array.ConvertAll(parameterTypes ?? new Class[0], c => c.type);
            ConstructorInfo constructor = type.GetConstructor(types);
            // An abstract class throws NoSuchMethodException here, while Java's getConstructor
            // returns its public constructor and only newInstance fails.
            if (constructor == null || type.IsAbstract || type.IsInterface)
            {
                throw new NoSuchMethodException(getName() + ".<init>");
            }
            return new reflect.Constructor(constructor);
        }

        /// <summary>The resource's file in the assembly's folder: beside the class's package path, or from the root with "/".</summary>
        public net.URL getResource(string name)
        {
            string path = resourcePath(name);
            return File.Exists(path) ? new net.URL(path) : null;
        }

        public io.InputStream getResourceAsStream(string name)
        {
            string path = resourcePath(name);
            return File.Exists(path) ? new io.FileInputStream(new io.File(path)) : null;
        }

        private string resourcePath(string name)
        {
            string relative = name.StartsWith("/")
                ? name.Substring(1)
                : (type.Namespace ?? "").Replace('.', '/') + "/" + name;
            string folder = Path.GetDirectoryName(type.Assembly.Location);
            return Path.Combine(folder, relative.Replace('/', Path.DirectorySeparatorChar));
        }

        public override string toString()
        {
            return (type.IsInterface ? "interface " : "class ") + getName();
        }

        public override bool equals(object obj)
        {
            return obj is Class other && other.type == type;
        }

        public override int hashCode()
        {
            return type.GetHashCode();
        }
    }
}

namespace java.lang.reflect
{
    public sealed class Constructor : Object
    {
        private readonly ConstructorInfo constructor;

        internal Constructor(ConstructorInfo constructor)
        {
            this.constructor = constructor;
        }

        public object newInstance(params object[] args)
        {
            try
            {
                // A wrong argument count or type escapes as .NET's own exception here, where Java
                // throws IllegalArgumentException.
                return constructor.Invoke(args);
            }
            catch (TargetInvocationException e)
            {
                throw new InvocationTargetException(e.InnerException);
            }
        }
    }
}

namespace ikvm.@internal
{
    /// <summary>Stand-in for IKVM's class literal: T.class.</summary>
    public static class ClassLiteral<T>
    {
        public static java.lang.Class Value
        {
            get { return typeof(T); }
        }
    }
}

namespace ikvm.runtime
{
    /// <summary>Stand-in for IKVM's runtime helper.</summary>
    public static class Util
    {
        public static java.lang.Class getClassFromTypeHandle(System.RuntimeTypeHandle handle)
        {
            return System.Type.GetTypeFromHandle(handle);
        }
    }
}
