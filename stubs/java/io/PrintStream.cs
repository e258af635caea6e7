// Stand-in for java.io.PrintStream: UTF-8 lines ending "\n" written straight to the target, never throwing.
using System;
using System.Text;

namespace java.io
{
    public class PrintStream : FilterOutputStream
    {
        private static readonly UTF8Encoding Utf8 = new UTF8Encoding(false);

        private readonly bool autoFlush;

        private bool closed;

        public PrintStream(OutputStream @out) : this(@out, false)
        {
        }

        public PrintStream(OutputStream @out, bool autoFlush) : base(@out)
        {
            if (@out == null)
            {
                throw new java.lang.NullPointerException("Null output stream");
            }
            this.autoFlush = autoFlush;
        }

        public virtual void println(string x)
        {
            writeLine(x ?? "null");
        }

        /// <summary>Prints the Java toString; like Java, this does not go through println(string).</summary>
        public virtual void println(object x)
        {
            writeLine(x == null ? "null" : java.lang.Object.instancehelper_toString(x));
        }

        private void writeLine(string s)
        {
            lock (this)
            {
                if (closed)
                {
                    return;
                }
                try
                {
                    // Java ends each line with the system line separator, \r\n on Windows; here it
                    // is \n on every platform.
                    byte[] bytes = Utf8.GetBytes(s + "\n");
                    @out.write(bytes, 0, bytes.Length);
                    if (autoFlush)
                    {
                        @out.flush();
                    }
                }
                catch (IOException)
                {
                }
                catch (Exception e) when (IOErrors.IsIO(e))
                {
                }
            }
        }

        /// <summary>Closes the wrapped stream once; later prints are dropped, as Java's are.</summary>
        public override void close()
        {
            lock (this)
            {
                if (closed)
                {
                    return;
                }
                closed = true;
                try
                {
                    base.close();
                }
                catch (IOException)
                {
                }
                catch (Exception e) when (IOErrors.IsIO(e))
                {
                }
            }
        }
    }
}
