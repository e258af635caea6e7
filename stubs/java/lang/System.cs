// Stand-in for java.lang.System: out/err over the current Console writers, the clock, and Java-style system properties.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace java.lang
{
    public sealed class System
    {
        private static readonly java.io.PrintStream stdout = new java.io.PrintStream(new ConsoleOutputStream(false), true);

        private static readonly java.io.PrintStream stderr = new java.io.PrintStream(new ConsoleOutputStream(true), true);

        private static readonly Dictionary<string, string> properties = new Dictionary<string, string>
        {
            { "os.name", osName() },
            { "java.io.tmpdir", global::System.IO.Path.GetTempPath() },
        };

        private System()
        {
        }

        public static java.io.PrintStream @out
        {
            get { return stdout; }
        }

        public static java.io.PrintStream err
        {
            get { return stderr; }
        }

        public static long currentTimeMillis()
        {
            return global::System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        /// <summary>A value set by setProperty, else os.name or java.io.tmpdir, else null.</summary>
        public static string getProperty(string key)
        {
            lock (properties)
            {
                return properties.TryGetValue(key ?? throw new NullPointerException(), out string value) ? value : null;
            }
        }

        /// <summary>
        /// An empty key is accepted here, while Java's setProperty, getProperty and clearProperty
        /// throw IllegalArgumentException for it.
        /// </summary>
        public static string setProperty(string key, string value)
        {
            lock (properties)
            {
                string old = getProperty(key);
                properties[key] = value ?? throw new NullPointerException();
                return old;
            }
        }

        public static string clearProperty(string key)
        {
            lock (properties)
            {
                string old = getProperty(key);
                properties.Remove(key);
                return old;
            }
        }

        /// <summary>The name Java reports: "Linux", "Windows 10"/"Windows 11", "Mac OS X".</summary>
        private static string osName()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                global::System.Version v = global::System.Environment.OSVersion.Version;
                return v.Major == 10 ? (v.Build >= 22000 ? "Windows 11" : "Windows 10") : "Windows NT (unknown)";
            }
            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                return "Mac OS X";
            }
            // Every platform that is not Windows or macOS reports "Linux" here, and any Windows
            // other than 10 or 11 gets a fixed unknown name, where Java reports the actual
            // system's name.
            return "Linux";
        }
    }

    /// <summary>Decodes UTF-8 bytes onto Console.Out or Console.Error, looked up on each write so Console.SetOut is seen.</summary>
    internal sealed class ConsoleOutputStream : java.io.OutputStream
    {
        private readonly bool error;

        private readonly global::System.Text.Decoder decoder = new global::System.Text.UTF8Encoding(false, false).GetDecoder();

        internal ConsoleOutputStream(bool error)
        {
            this.error = error;
        }

        private global::System.IO.TextWriter writer
        {
            get { return error ? global::System.Console.Error : global::System.Console.Out; }
        }

        public override void write(int b)
        {
            write(new byte[] { (byte)b }, 0, 1);
        }

        public override void write(byte[] b, int off, int len)
        {
            lock (decoder)
            {
                char[] chars = new char[decoder.GetCharCount(b, off, len)];
                int n = decoder.GetChars(b, off, len, chars, 0);
                writer.Write(chars, 0, n);
            }
        }

        public override void flush()
        {
            writer.Flush();
        }

        public override void close()
        {
            // Closing only flushes here, while Java's System.out.close closes the underlying
            // stream.
            flush();
        }
    }
}
