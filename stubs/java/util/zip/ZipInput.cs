// Stand-in for java.util.zip's reading side (ZipEntry, ZipException, InflaterInputStream, ZipInputStream, GZIPInputStream, ZipFile) over System.IO.Compression.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using IOErrors = java.io.IOErrors;

namespace java.util.zip
{
    public class ZipEntry : java.lang.Object
    {
        private readonly string name;

        /// <summary>Sizes are known (not -1) for an entry read from an archive; ZipOutputStream checks them on re-use, as Java does.</summary>
        internal long size = -1;

        internal long csize = -1;

        internal DateTimeOffset? time;

        public const int DEFLATED = 8;

        private int method = -1;

        internal ZipArchiveEntry source;

        public ZipEntry(string name)
        {
            // Only null is rejected here, whereas Java's ZipEntry also throws
            // IllegalArgumentException for a name longer than 0xFFFF bytes.
            if (name == null)
            {
                throw new java.lang.NullPointerException("name");
            }
            this.name = name;
        }

        internal ZipEntry(ZipArchiveEntry entry) : this(entry.FullName)
        {
            source = entry;
            size = entry.Length;
            csize = entry.CompressedLength;
            time = entry.LastWriteTime;
        }

        public string getName()
        {
            return name;
        }

        public bool isDirectory()
        {
            return name.EndsWith("/", StringComparison.Ordinal);
        }

        public void setMethod(int method)
        {
            // Any value is stored, whereas Java's setMethod throws IllegalArgumentException for
            // anything but STORED or DEFLATED.
            this.method = method;
        }

        public void setCompressedSize(long csize)
        {
            this.csize = csize;
        }

        /// <summary>STORED unless set to DEFLATED, inferred from equal sizes: the archive API does not give the method, and deflate never gives equal sizes.</summary>
        internal bool isStored()
        {
            return method != DEFLATED && size >= 0 && size == csize;
        }
    }

    public class ZipException : java.io.IOException
    {
        public ZipException(string message) : base(message)
        {
        }
    }

    public class InflaterInputStream : java.io.FilterInputStream
    {
        /// <summary>The .NET stream giving the inflated bytes; null reads as the end.</summary>
        internal Stream inflater;

        internal InflaterInputStream(java.io.InputStream @in, Stream inflater) : base(@in)
        {
            this.inflater = inflater;
        }

        public override int read()
        {
            byte[] one = new byte[1];
            return read(one, 0, 1) == -1 ? -1 : one[0];
        }

        public override int read(byte[] b, int off, int len)
        {
            // After close this returns -1, whereas Java's InflaterInputStream throws an
            // IOException for a closed stream.
            if (inflater == null)
            {
                return -1;
            }
            try
            {
                int n = inflater.Read(b, off, len);
                return n == 0 && len > 0 ? -1 : n;
            }
            catch (Exception e) when (IOErrors.IsIO(e))
            {
                throw IOErrors.Map(e);
            }
        }

        public override void close()
        {
            inflater?.Dispose();
            inflater = null;
            @in?.close();
        }
    }

    /// <summary>Reads the whole input on the first getNextEntry (the archive API needs it); each entry then reads to -1.</summary>
    public class ZipInputStream : InflaterInputStream
    {
        private ZipArchive archive;

        private int next = -1;

        public ZipInputStream(java.io.InputStream @in) : base(@in, null)
        {
            if (@in == null)
            {
                throw new java.lang.NullPointerException("in is null");
            }
        }

        /// <summary>The next entry, the rest of the current one skipped; null at the end.</summary>
        public ZipEntry getNextEntry()
        {
            try
            {
                inflater?.Dispose();
                inflater = null;
                if (next < 0)
                {
                    archive = readArchive();
                    next = 0;
                }
                if (archive == null || next >= archive.Entries.Count)
                {
                    return null;
                }
                ZipArchiveEntry entry = archive.Entries[next++];
                inflater = entry.Open();
                return new ZipEntry(entry);
            }
            catch (Exception e) when (IOErrors.IsIO(e))
            {
                throw IOErrors.Map(e);
            }
        }

        /// <summary>Input that does not start with a local header has no entries, as in Java.</summary>
        private ZipArchive readArchive()
        {
            MemoryStream data = new MemoryStream();
            @in.AsStream().CopyTo(data);
            byte[] b = data.GetBuffer();
            if (data.Length < 4 || b[0] != 'P' || b[1] != 'K' || b[2] != 3 || b[3] != 4)
            {
                return null;
            }
            data.Position = 0;
            return new ZipArchive(data, ZipArchiveMode.Read);
        }

        public override void close()
        {
            base.close();
            archive?.Dispose();
        }
    }

    public class GZIPInputStream : InflaterInputStream
    {
        /// <summary>
        /// GZipStream reads the gzip header only on the first read, so bad input fails there,
        /// whereas Java's constructor reads the header and throws ZipException at once.
        /// </summary>
        public GZIPInputStream(java.io.InputStream @in) : base(@in, new GZipStream(@in.AsStream(), CompressionMode.Decompress, true))
        {
        }
    }

    public class ZipFile : java.lang.Object
    {
        private readonly ZipArchive archive;

        public ZipFile(java.io.File file)
        {
            FileStream stream = IOErrors.Open(file, FileMode.Open, FileAccess.Read);
            try
            {
                archive = new ZipArchive(stream, ZipArchiveMode.Read);
            }
            catch (Exception e) when (IOErrors.IsIO(e))
            {
                stream.Dispose();
                throw new ZipException(e.Message);
            }
        }

        /// <summary>The entries in central-directory order.</summary>
        public Enumeration entries()
        {
            return new EntryEnumeration(archive.Entries);
        }

        /// <summary>The entry's inflated bytes; null if the archive has no entry of that name.</summary>
        public java.io.InputStream getInputStream(ZipEntry entry)
        {
            ZipArchiveEntry source = entry.source != null && entry.source.Archive == archive
                ? entry.source
                : archive.GetEntry(entry.getName());
            if (source == null)
            {
                return null;
            }
            try
            {
                return new InflaterInputStream(null, source.Open());
            }
            catch (Exception e) when (IOErrors.IsIO(e))
            {
                throw IOErrors.Map(e);
            }
        }

        public void close()
        {
            archive.Dispose();
        }

        private sealed class EntryEnumeration : Enumeration
        {
            private readonly ReadOnlyCollection<ZipArchiveEntry> entries;

            private int index;

            internal EntryEnumeration(ReadOnlyCollection<ZipArchiveEntry> entries)
            {
                this.entries = entries;
            }

            public bool hasMoreElements()
            {
                return index < entries.Count;
            }

            public object nextElement()
            {
                if (index >= entries.Count)
                {
                    throw new NoSuchElementException();
                }
                return new ZipEntry(entries[index++]);
            }
        }
    }
}
