// Stand-in for java.io's FilterInputStream, BufferedInputStream, FileInputStream and ByteArrayInputStream; .NET I/O errors become java.io ones.
using System;
using System.IO;

namespace java.io
{
    /// <summary>
    /// available() is not passed to the wrapped stream, so it gives 0 here, unlike Java's
    /// FilterInputStream, which returns the wrapped stream's value.
    /// </summary>
    public class FilterInputStream : InputStream
    {
        internal readonly InputStream @in;

        protected FilterInputStream(InputStream @in)
        {
            this.@in = @in;
        }

        public override int read()
        {
            return @in.read();
        }

        public override int read(byte[] b, int off, int len)
        {
            return @in.read(b, off, len);
        }

        public override void close()
        {
            @in.close();
        }
    }

    /// <summary>Passes reads straight through: the wrapped streams buffer where it matters.</summary>
    public class BufferedInputStream : FilterInputStream
    {
        public BufferedInputStream(InputStream @in) : base(@in)
        {
        }
    }

    public class FileInputStream : InputStream
    {
        private readonly FileStream stream;

        public FileInputStream(File file)
        {
            stream = IOErrors.Open(file, FileMode.Open, FileAccess.Read);
        }

        public override int read()
        {
            try
            {
                return stream.ReadByte();
            }
            catch (Exception e) when (IOErrors.IsIO(e))
            {
                throw IOErrors.Map(e);
            }
        }

        public override int read(byte[] b, int off, int len)
        {
            try
            {
                // A bad offset or length reaches FileStream.Read unchecked, so it throws a .NET
                // argument exception rather than Java's IndexOutOfBoundsException.
                int n = stream.Read(b, off, len);
                return n == 0 && len > 0 ? -1 : n;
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

    /// <summary>
    /// available() is not overridden, so it gives 0 rather than the number of unread bytes, as
    /// Java's does.
    /// </summary>
    public class ByteArrayInputStream : InputStream
    {
        private readonly byte[] buf;

        private int pos;

        public ByteArrayInputStream(byte[] buf)
        {
            if (buf == null)
            {
                throw new java.lang.NullPointerException();
            }
            this.buf = buf;
        }

        public override int read()
        {
            return pos < buf.Length ? buf[pos++] : -1;
        }

        public override int read(byte[] b, int off, int len)
        {
            if (b == null)
            {
                throw new java.lang.NullPointerException();
            }
            if (off < 0 || len < 0 || len > b.Length - off)
            {
                throw new java.lang.IndexOutOfBoundsException("offset " + off + ", count " + len + ", length " + b.Length);
            }
            if (pos >= buf.Length)
            {
                return -1;
            }
            int n = Math.Min(len, buf.Length - pos);
            Array.Copy(buf, pos, b, off, n);
            pos += n;
            return n;
        }
    }

    /// <summary>Maps the .NET I/O exceptions onto java.io ones, and opens files with Java's errors.</summary>
    internal static class IOErrors
    {
        internal static bool IsIO(Exception e)
        {
            return e is System.IO.IOException || e is UnauthorizedAccessException
                || e is ObjectDisposedException || e is InvalidDataException;
        }

        internal static IOException Map(Exception e)
        {
            if (e is ObjectDisposedException)
            {
                return new IOException("Stream closed");
            }
            if (e is InvalidDataException)
            {
                return new java.util.zip.ZipException(e.Message);
            }
            return new IOException(e.Message);
        }

        /// <summary>Any failure to open is a FileNotFoundException "path (reason)", as in Java.</summary>
        internal static FileStream Open(File file, FileMode mode, FileAccess access)
        {
            string path = file.path;
            string reason = "Is a directory";
            try
            {
                if (!Directory.Exists(path))
                {
                    // Writes are not buffered here, as Java's FileOutputStream does not buffer.
                    return new FileStream(path, mode, access, FileShare.ReadWrite | FileShare.Delete, access == FileAccess.Read ? 4096 : 1);
                }
            }
            catch (Exception e) when (e is System.IO.FileNotFoundException || e is DirectoryNotFoundException || e is ArgumentException)
            {
                reason = "No such file or directory";
            }
            catch (UnauthorizedAccessException)
            {
                reason = "Permission denied";
            }
            catch (Exception e) when (IsIO(e))
            {
                reason = e.Message;
            }
            throw new FileNotFoundException(path + " (" + reason + ")");
        }
    }
}
