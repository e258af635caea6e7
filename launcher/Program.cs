/*
 * Runs a class's public static main(string[]) by name, as a Java launcher does. The class is
 * looked up only in the assembly that defines FileUtil, and the arguments after its name are
 * passed on. The exit code is 2 with no arguments; 1 when the class or main is not found or main
 * throws; 0 otherwise.
 */
using System;
using System.Reflection;

namespace launcher
{
    /// <summary>
    /// The start, like "java &lt;class&gt; &lt;args&gt;": runs the named class's static main(string[])
    /// with the remaining arguments.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: launcher <class> [args...]");
                return 2;
            }
            Type type = typeof(com.intuit.cg.fs.common.FileUtil).Assembly.GetType(args[0]);
            MethodInfo main = type?.GetMethod("main", BindingFlags.Public | BindingFlags.Static, new[] { typeof(string[]) });
            if (main == null)
            {
                Console.Error.WriteLine("Error: Could not find or load main class " + args[0]);
                return 1;
            }
            try
            {
                main.Invoke(null, new object[] { args[1..] });
            }
            catch (TargetInvocationException e)
            {
                // Reflection wraps whatever main throws, so the inner exception is printed in
                // Java's uncaught-exception form.
                Console.Error.WriteLine("Exception in thread \"main\" " + java.lang.Throwable.instancehelper_toString(e.InnerException));
                return 1;
            }
            return 0;
        }
    }
}
