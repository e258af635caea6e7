// Stand-in for java.io.InputStream and OutputStream: read gives -1 at the end; adapters to System.IO.Stream for the stubs.
namespace java.io
{
    public abstract class InputStream : java.lang.Object
    {
        public abstract int read();

        public virtual int read(byte[] b)
        {
            return read(b, 0, b.Length);
        }

        public virtual int read(byte[] b, int off, int len)
        {
            if (len == 0)
            {
                return 0;
            }
            int c = read();
            if (c == -1)
            {
                return -1;
            }
            b[off] = (byte)c;
            int i = 1;
            // Stops as soon as available() reports 0, which the base version always does. A
            // subclass without its own bulk read therefore returns one byte per call, unlike
            // Java's, which keeps calling read() until len bytes or the end.
            while (i < len && available() > 0 && (c = read()) != -1)
            {
                b[off + i++] = (byte)c;
            }
            return i;
        }

        public virtual int available()
        {
            return 0;
        }

        public virtual void close()
        {
        }

        /// <summary>This stream as a .NET Stream, for the stubs that hand the work to System.IO and System.Xml.</summary>
        internal virtual System.IO.Stream AsStream()
        {
            return new InputStreamAdapter(this);
        }
    }

    public abstract class OutputStream : java.lang.Object
    {
        public abstract void write(int b);

        public virtual void write(byte[] b)
        {
            write(b, 0, b.Length);
        }

        public virtual void write(byte[] b, int off, int len)
        {
            // Unlike Java, the range is not checked before writing, so a bad off or len can fail
            // midway after some bytes are already written.
            for (int i = 0; i < len; i++)
            {
                write(b[off + i]);
            }
        }

        public virtual void flush()
        {
        }

        public virtual void close()
        {
        }

        internal virtual System.IO.Stream AsStream()
        {
            return new OutputStreamAdapter(this);
        }
    }

    internal sealed class InputStreamAdapter : System.IO.Stream
    {
        private readonly InputStream input;

        internal InputStreamAdapter(InputStream input)
        {
            this.input = input;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int n = count == 0 ? 0 : input.read(buffer, offset, count);
            return n < 0 ? 0 : n;
        }

        public override bool CanRead => true;
        public override bool CanSeek => false;
        public override bool CanWrite => false;
        public override long Length => throw new System.NotSupportedException();
        public override long Position { get => throw new System.NotSupportedException(); set => throw new System.NotSupportedException(); }
        public override void Flush() { }
        public override long Seek(long offset, System.IO.SeekOrigin origin) => throw new System.NotSupportedException();
        public override void SetLength(long value) => throw new System.NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new System.NotSupportedException();
    }

    internal sealed class OutputStreamAdapter : System.IO.Stream
    {
        private readonly OutputStream output;

        internal OutputStreamAdapter(OutputStream output)
        {
            this.output = output;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            output.write(buffer, offset, count);
        }

        public override void Flush()
        {
            output.flush();
        }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => throw new System.NotSupportedException();
        public override long Position { get => throw new System.NotSupportedException(); set => throw new System.NotSupportedException(); }
        public override int Read(byte[] buffer, int offset, int count) => throw new System.NotSupportedException();
        public override long Seek(long offset, System.IO.SeekOrigin origin) => throw new System.NotSupportedException();
        public override void SetLength(long value) => throw new System.NotSupportedException();
    }

    public class IOException : java.lang.Exception
    {
        public IOException(string message) : base(message)
        {
        }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message)
        {
        }
    }
}
