// Stand-in for java.io's FilterOutputStream, BufferedOutputStream, FileOutputStream and ByteArrayOutputStream.
using System;
using System.IO;
using System.Text;

namespace java.io
{
    public class FilterOutputStream : OutputStream
    {
        internal readonly OutputStream @out;

        protected FilterOutputStream(OutputStream @out)
        {
            this.@out = @out;
        }

        public override void write(int b)
        {
            @out.write(b);
        }

        /// <summary>
        /// Java's FilterOutputStream writes an array one byte at a time through write(int); this
        /// passes the whole range to the wrapped stream in one call.
        /// </summary>
        public override void write(byte[] b, int off, int len)
        {
            @out.write(b, off, len);
        }

        public override void flush()
        {
            @out.flush();
        }

        public override void close()
        {
            try
            {
                flush();
            }
            finally
            {
                @out.close();
            }
        }
    }

    /// <summary>Passes writes straight through; flush and close reach the wrapped stream as in Java.</summary>
    public class BufferedOutputStream : FilterOutputStream
    {
        public BufferedOutputStream(OutputStream @out) : base(@out)
        {
        }

        public BufferedOutputStream(OutputStream @out, int size) : base(@out)
        {
            if (size <= 0)
            {
                throw new java.lang.IllegalArgumentException("Buffer size <= 0");
            }
        }
    }

    public class FileOutputStream : OutputStream
    {
        private readonly FileStream stream;

        public FileOutputStream(File file) : this(file, false)
        {
        }

        public FileOutputStream(File file, bool append)
        {
            stream = IOErrors.Open(file, append ? FileMode.Append : FileMode.Create, FileAccess.Write);
        }

        public FileOutputStream(string name, bool append) : this(new File(name), append)
        {
        }

        public override void write(int b)
        {
            try
            {
                stream.WriteByte((byte)b);
            }
            catch (Exception e) when (IOErrors.IsIO(e))
            {
                throw IOErrors.Map(e);
            }
        }

        public override void write(byte[] b, int off, int len)
        {
            try
            {
                // A bad offset or length gives a .NET argument exception here, not Java's
                // IndexOutOfBoundsException; ByteArrayOutputStream's write does the same.
                stream.Write(b, off, len);
            }
            catch (Exception e) when (IOErrors.IsIO(e))
            {
                throw IOErrors.Map(e);
            }
        }

        public override void close()
        {
            stream.Dispose();
        }
    }

    /// <summary>close() does nothing, so the bytes stay readable; toString() decodes them as UTF-8.</summary>
    public class ByteArrayOutputStream : OutputStream
    {
        private readonly MemoryStream buffer = new MemoryStream();

        public ByteArrayOutputStream()
        {
        }

        public override void write(int b)
        {
            lock (buffer)
            {
                buffer.WriteByte((byte)b);
            }
        }

        public override void write(byte[] b, int off, int len)
        {
            lock (buffer)
            {
                buffer.Write(b, off, len);
            }
        }

        public byte[] toByteArray()
        {
            lock (buffer)
            {
                return buffer.ToArray();
            }
        }

        public override string toString()
        {
            lock (buffer)
            {
                // Java's toString() decodes with the platform's default charset; this one uses
                // UTF-8 whatever the platform.
                return new UTF8Encoding(false).GetString(buffer.GetBuffer(), 0, (int)buffer.Length);
            }
        }
    }
}
