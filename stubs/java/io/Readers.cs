// Stand-in for java.io's Reader, BufferedReader, InputStreamReader and FileReader over StreamReader (UTF-8, BOM kept as in Java).
using System;
using System.IO;
using System.Text;

namespace java.io
{
    public abstract class Reader : java.lang.Object
    {
        /// <summary>The .NET reader that does the work; a BufferedReader shares its source's.</summary>
        internal TextReader text;

        internal Reader()
        {
        }

        public virtual int read(char[] cbuf)
        {
            try
            {
                int n = text.Read(cbuf, 0, cbuf.Length);
                return n == 0 && cbuf.Length > 0 ? -1 : n;
            }
            catch (Exception e) when (IOErrors.IsIO(e))
            {
                throw IOErrors.Map(e);
            }
        }

        public abstract void close();
    }

    public class InputStreamReader : Reader
    {
        private readonly InputStream input;

        public InputStreamReader(InputStream @in)
        {
            // No preamble and no detection: StreamReader would otherwise drop a UTF-8 BOM, which Java keeps.
            text = new StreamReader(@in.AsStream(), new UTF8Encoding(false), false);
            input = @in;
        }

        public override void close()
        {
            text.Dispose();
            input.close();
        }
    }

    public class FileReader : InputStreamReader
    {
        public FileReader(File file) : base(new FileInputStream(file))
        {
        }
    }

    public class BufferedReader : Reader
    {
        private readonly Reader source;

        public BufferedReader(Reader @in)
        {
            text = @in.text;
            source = @in;
        }

        /// <summary>The next line without its "\n", "\r" or "\r\n"; null at the end.</summary>
        public string readLine()
        {
            try
            {
                return text.ReadLine();
            }
            catch (Exception e) when (IOErrors.IsIO(e))
            {
                throw IOErrors.Map(e);
            }
        }

        public override void close()
        {
            source.close();
        }
    }
}
