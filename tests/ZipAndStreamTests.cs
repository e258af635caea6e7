/*
 * Tests the zip, gzip and unzip-to-disk helpers, a stream-draining thread, a classifier that
 * copies a stream and guesses its format, and the quiet-close helpers. Zips builds input data:
 * real archives written with .NET, UTF-8 bytes, and readable views of the returned Java maps and
 * lists. ProbeIn and ProbeOut are Java stream subclasses that count close calls and can throw a
 * chosen exception. This lets the tests check whether a helper closes a stream exactly once and
 * whether it swallows or rethrows errors.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using com.intuit.cg.fs.common;
using Xunit;

namespace tests
{
    /// <summary>Small helpers shared by t1's test files.</summary>
    internal static class Zips
    {
        /// <summary>Writes a zip with .NET; a name ending in "/" becomes a directory entry.</summary>
        public static string Make(string path, params string[] namesAndTexts)
        {
            // The archive's folder is created first, because the caller may pass a path under a
            // subfolder that does not yet exist.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (ZipArchive zip = System.IO.Compression.ZipFile.Open(path, ZipArchiveMode.Create))
            {
                // Arguments come in pairs of entry name and text, so the step is 2 and index i + 1
                // holds the content.
                for (int i = 0; i < namesAndTexts.Length; i += 2)
                {
                    using (Stream s = zip.CreateEntry(namesAndTexts[i]).Open())
                    {
                        byte[] b = Encoding.UTF8.GetBytes(namesAndTexts[i + 1]);
                        s.Write(b, 0, b.Length);
                    }
                }
            }
            return path;
        }

        public static string Text(java.util.Map map, string key)
        {
            // Decodes one entry of a name-to-bytes map as UTF-8.
            return Encoding.UTF8.GetString((byte[])map.get(key));
        }

        public static string[] Names(java.util.List list)
        {
            // Reduces a list of java.io.File objects to their bare file names.
            return list.toArray(new object[0]).Select(f => ((java.io.File)f).getName()).ToArray();
        }

        public static byte[] B(string s)
        {
            return Encoding.UTF8.GetBytes(s);
        }
    }

    /// <summary>An InputStream that can fail on read or close and counts closes.</summary>
    internal sealed class ProbeIn : java.io.InputStream
    {
        private readonly byte[] data;
        private int pos;
        public int Closes;
        public System.Exception OnRead, OnClose;

        public ProbeIn(byte[] data)
        {
            this.data = data;
        }

        public override int read()
        {
            // The error is thrown only once all the data has been read. Callers therefore receive
            // every byte before the failure, which is how the tests check that partial reads are
            // kept.
            if (pos == data.Length && OnRead != null)
            {
                throw OnRead;
            }
            // Returns each byte as a value from 0 to 255, and -1 at the end, as the Java read
            // contract expects.
            return pos < data.Length ? data[pos++] : -1;
        }

        public override int available()
        {
            return data.Length - pos;
        }

        public override void close()
        {
            // The count goes up before any exception is thrown, so a close that fails still counts
            // as one close.
            Closes++;
            if (OnClose != null)
            {
                throw OnClose;
            }
        }
    }

    internal sealed class ProbeOut : java.io.OutputStream
    {
        public readonly MemoryStream Data = new MemoryStream();
        public int Closes;
        public System.Exception OnClose;

        public override void write(int b)
        {
            // Keeps only the low 8 bits of the int, as Java's write(int) requires.
            Data.WriteByte((byte)b);
        }

        public override void close()
        {
            Closes++;
            if (OnClose != null)
            {
                throw OnClose;
            }
        }
    }

    public class ZipUtilTests
    {
        /// <summary>
        /// Both entries are named a.xml but sit in different folders. This lets the filter tests
        /// tell a match on the whole path from a match on the file name.
        /// </summary>
        private static byte[] TwoEntries()
        {
            java.util.HashMap map = new java.util.HashMap();
            map.put("d/a.xml", Zips.B("<a/>"));
            map.put("x/a.xml", Zips.B("<x/>"));
            // An entry with a null value is left out of the archive, so the result has only two
            // entries.
            map.put("skip", null);
            return ZipUtil.zip(map);
        }

        [Fact]
        public void ZipAndGzipRoundTrip()
        {
            java.util.Map back = ZipUtil.unzip(ZipUtil.zip("f.txt", Zips.B("hello")));
            Assert.Equal(1, back.size());
            Assert.Equal("hello", Zips.Text(back, "f.txt"));
            // 5000 bytes cycling through 0 to 6 compress well, which gives the gzip stream real
            // content to round-trip.
            byte[] data = Enumerable.Range(0, 5000).Select(i => (byte)(i % 7)).ToArray();
            byte[] gz = ZipUtil.gzip(data);
            // 0x1f 0x8b is the fixed magic number that starts every gzip stream.
            Assert.Equal(new byte[] { 0x1f, 0x8b }, gz.Take(2).ToArray());
            Assert.Equal(data, ZipUtil.gunzip(gz));
            Assert.Equal(data, ZipUtil.unGzip(gz));
        }

        [Fact]
        public void GzipEdgeCases()
        {
            Assert.Null(ZipUtil.unGzip(null));
            // Gzipping empty input still produces a valid stream with header and trailer, and both
            // decoders turn it back into an empty array.
            byte[] empty = ZipUtil.gzip(new byte[0]);
            Assert.Empty(ZipUtil.gunzip(empty));
            Assert.Empty(ZipUtil.unGzip(empty));
        }

        [Fact]
        public void ZipMapSkipsNullValuesAndUnzipFiltersByWholeName()
        {
            byte[] zipped = TwoEntries();
            java.util.Map all = ZipUtil.unzip(zipped);
            Assert.Equal(2, all.size());
            Assert.False(all.containsKey("skip"));
            Assert.Equal("<x/>", Zips.Text(all, "x/a.xml"));

            // The pattern must match the whole entry name, so "a.*\.xml" matches neither "d/a.xml"
            // nor "x/a.xml".
            java.util.Map some = ZipUtil.unzip(zipped, "a.*\\.xml");
            Assert.Equal(0, some.size());
            some = ZipUtil.unzip(zipped, "d/.*");
            Assert.Equal(1, some.size());
            Assert.Equal("<a/>", Zips.Text(some, "d/a.xml"));

            // A regex that does not compile falls back to no filter.
            Assert.Equal(2, ZipUtil.unzip(new java.io.ByteArrayInputStream(zipped), "(").size());
            // Input that is not a zip has no entries.
            Assert.Equal(0, ZipUtil.unzip(Zips.B("plain text")).size());
        }

        [Fact]
        public void UnzipFromFile()
        {
            using (TempDir dir = new TempDir())
            {
                string path = dir.File("z.zip");
                File.WriteAllBytes(path, TwoEntries());
                Assert.Equal(2, ZipUtil.unzip(new java.io.File(path)).size());
                java.util.Map one = ZipUtil.unzip(new java.io.File(path), "x/.*");
                Assert.Equal(1, one.size());
                Assert.Equal("<x/>", Zips.Text(one, "x/a.xml"));
                // A missing archive raises FileNotFoundException rather than returning an empty
                // map.
                Assert.Throws<java.io.FileNotFoundException>(() => ZipUtil.unzip(new java.io.File(dir.File("none.zip")), null));
            }
        }

        [Fact]
        public void UnzipToDiskWritesEntriesAndDirectories()
        {
            using (TempDir dir = new TempDir())
            {
                // Names ending in "/" with empty text become directory entries, including an empty
                // nested pair e/f.
                string zip = Zips.Make(dir.File("in/pkg.v1.zip"), "empty/", "", "e/f/", "", "a/b/c.txt", "deep", "top.txt", "top");
                java.io.File outDir = ZipUtil.unzipToDisk(new java.io.File(zip));
                // The default output folder is the archive path with only the final ".zip"
                // removed, so the inner dot of pkg.v1 stays.
                Assert.Equal(dir.File("in/pkg.v1"), outDir.toString());
                Assert.True(Directory.Exists(dir.File("in/pkg.v1/empty")));
                Assert.True(Directory.Exists(dir.File("in/pkg.v1/e/f")));
                Assert.Equal("deep", File.ReadAllText(dir.File("in/pkg.v1/a/b/c.txt")));
                Assert.Equal("top", File.ReadAllText(dir.File("in/pkg.v1/top.txt")));
                // An existing file is overwritten.
                File.WriteAllText(dir.File("out/top.txt"), "old old old");
                // With an explicit target folder, entries go there instead of the folder named
                // after the archive.
                ZipUtil.unzipToDisk(new java.io.File(zip), new java.io.File(dir.File("out")));
                Assert.Equal("top", File.ReadAllText(dir.File("out/top.txt")));
            }
        }

        [Fact]
        public void UnzipToDiskRejectsEntriesOutsideTheTarget()
        {
            using (TempDir dir = new TempDir())
            {
                java.io.File outDir = new java.io.File(dir.File("out"));
                // "../evil.txt" would resolve to a file next to the target, so extraction fails
                // with an IOException that names the entry.
                string up = Zips.Make(dir.File("up.zip"), "ok.txt", "1", "../evil.txt", "x");
                java.io.IOException e = Assert.Throws<java.io.IOException>(() => ZipUtil.unzipToDisk(new java.io.File(up), outDir));
                Assert.Contains("outside of the target directory: ../evil.txt", e.getMessage());
                Assert.False(File.Exists(dir.File("evil.txt")));
                // A sibling whose name starts with the target's name is outside too.
                string sibling = Zips.Make(dir.File("sib.zip"), "../out2/f.txt", "x");
                Assert.Throws<java.io.IOException>(() => ZipUtil.unzipToDisk(new java.io.File(sibling), outDir));
                // "../out2" begins with the text "out" but is a different folder. The containment
                // check therefore works on whole path parts, not on a plain string prefix.
                Assert.False(File.Exists(dir.File("out2/f.txt")));
                // A leading "/" is appended to the target, as java.io.File does, so it stays inside.
                string abs = Zips.Make(dir.File("abs.zip"), "/abs.txt", "in", "sub/../same.txt", "s");
                ZipUtil.unzipToDisk(new java.io.File(abs), outDir);
                Assert.Equal("in", File.ReadAllText(dir.File("out/abs.txt")));
                // "sub/../same.txt" resolves back inside the target, so it is allowed and written
                // to out/same.txt.
                Assert.Equal("s", File.ReadAllText(dir.File("out/same.txt")));
            }
        }
    }

    public class StreamTests
    {
        [Fact]
        public void StreamGobblerDrainsOnItsOwnThread()
        {
            // 20000 bytes wrap through every byte value many times, so the whole copy is checked
            // rather than a small prefix.
            byte[] data = Enumerable.Range(0, 20000).Select(i => (byte)i).ToArray();
            StreamGobbler gobbler = new StreamGobbler(new java.io.ByteArrayInputStream(data));
            gobbler.start();
            gobbler.join();
            Assert.Equal(data, gobbler.getOut());
        }

        [Fact]
        public void StreamGobblerWithOwnOutputAndReadError()
        {
            ProbeOut sink = new ProbeOut();
            ProbeIn source = new ProbeIn(Zips.B("abc"));
            // When given its own output, the gobbler writes there and keeps no buffer of its own,
            // so getOut returns null. It closes neither stream.
            StreamGobbler gobbler = new StreamGobbler(source, sink);
            gobbler.start();
            gobbler.join();
            Assert.Null(gobbler.getOut());
            Assert.Equal("abc", Encoding.UTF8.GetString(sink.Data.ToArray()));
            Assert.Equal(0, sink.Closes + source.Closes);

            // A read error ends the thread; what was read so far is kept.
            ProbeIn failing = new ProbeIn(Zips.B("partial")) { OnRead = new java.io.IOException("boom") };
            StreamGobbler broken = new StreamGobbler(failing);
            broken.start();
            broken.join();
            Assert.Equal("partial", Encoding.UTF8.GetString(broken.getOut()));
        }

        /// <summary>
        /// Classifies the UTF-8 bytes of the given text and copies them into the given stream, or
        /// into a new one when none is passed.
        /// </summary>
        private static StreamTester.StreamType Test(string text, java.io.ByteArrayOutputStream copy = null)
        {
            return StreamTester.consumeAndTestStream(new java.io.ByteArrayInputStream(Zips.B(text)), copy ?? new java.io.ByteArrayOutputStream());
        }

        [Fact]
        public void StreamTesterCopiesAndClassifies()
        {
            java.io.ByteArrayOutputStream copy = new java.io.ByteArrayOutputStream();
            // The input is copied to the output byte for byte, including the leading and trailing
            // whitespace and control character that classification skips.
            Assert.Same(StreamTester.StreamType.JSON, Test(" \n{\"a\":1}\t\u0001", copy));
            Assert.Equal(" \n{\"a\":1}\t\u0001", Encoding.UTF8.GetString(copy.toByteArray()));
        }

        [Fact]
        public void StreamTesterRules()
        {
            // Only the outer non-blank characters decide the type: "[1,}]" is not valid JSON, yet
            // its matching brackets make it JSON.
            Assert.Same(StreamTester.StreamType.JSON, Test("[1,}]"));
            // An opening brace with a closing square bracket is not a matching pair, so the result
            // is UNKNOWN.
            Assert.Same(StreamTester.StreamType.UNKNOWN, Test("{x]"));
            Assert.Same(StreamTester.StreamType.XML, Test("  <a><b/></a>\r\n"));
            // The text starts with "<" but does not end with ">", so it is not classed as XML.
            Assert.Same(StreamTester.StreamType.UNKNOWN, Test("<b>hi"));
            Assert.Same(StreamTester.StreamType.UNKNOWN, Test(""));
            Assert.Same(StreamTester.StreamType.UNKNOWN, StreamTester.consumeAndTestStream(null, new java.io.ByteArrayOutputStream()));
            ProbeIn unread = new ProbeIn(Zips.B("{}"));
            // With no output stream, the input is neither read nor closed, and the result is
            // UNKNOWN.
            Assert.Same(StreamTester.StreamType.UNKNOWN, StreamTester.consumeAndTestStream(unread, null));
            Assert.Equal(0, unread.Closes);

            // The input is closed after the copy, and a failing close is not raised.
            ProbeIn closing = new ProbeIn(Zips.B("[]")) { OnClose = new java.io.IOException("close") };
            Assert.Same(StreamTester.StreamType.JSON, StreamTester.consumeAndTestStream(closing, new java.io.ByteArrayOutputStream()));
            Assert.Equal(1, closing.Closes);

            // A read error is rethrown as the same IOException.
            java.io.IOException boom = new java.io.IOException("boom");
            ProbeIn failing = new ProbeIn(Zips.B("{")) { OnRead = boom };
            Assert.Same(boom, Assert.Throws<java.io.IOException>(() => StreamTester.consumeAndTestStream(failing, new java.io.ByteArrayOutputStream())));
        }

        [Fact]
        public void CloseQuietlyClosesAndSwallowsJavaExceptions()
        {
            // Each overload accepts null and does nothing.
            IOUtil.closeQuietly((java.io.InputStream)null);
            IOUtil.closeQuietly((java.io.OutputStream)null);
            IOUtil.closeQuietly((java.io.Reader)null);

            ProbeIn input = new ProbeIn(new byte[0]) { OnClose = new java.io.IOException("in") };
            IOUtil.closeQuietly(input);
            ProbeOut output = new ProbeOut { OnClose = new java.lang.IllegalStateException("out") };
            IOUtil.closeQuietly(output);
            ProbeIn underReader = new ProbeIn(new byte[0]) { OnClose = new java.io.IOException("reader") };
            IOUtil.closeQuietly(new java.io.InputStreamReader(underReader));
            // Each stream is closed exactly once, and closing the reader also closes the stream
            // beneath it. Java exceptions from close, whether checked or runtime, are swallowed.
            Assert.Equal(new[] { 1, 1, 1 }, new[] { input.Closes, output.Closes, underReader.Closes });

            // A .NET exception with no Java form is rethrown.
            Assert.Throws<System.InvalidOperationException>(() => IOUtil.closeQuietly(new ProbeIn(new byte[0]) { OnClose = new System.InvalidOperationException() }));
            Assert.Throws<System.InvalidOperationException>(() => IOUtil.closeQuietly(new ProbeOut { OnClose = new System.InvalidOperationException() }));
            Assert.Throws<System.InvalidOperationException>(() => IOUtil.closeQuietly(new java.io.InputStreamReader(new ProbeIn(new byte[0]) { OnClose = new System.InvalidOperationException() })));
        }
    }
}
