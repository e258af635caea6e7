/*
 * Exercises FileCompare and FileUtil against real files in temporary folders, passing paths either
 * as strings or as java.io.File objects. Each test builds a small tree inside a TempDir:
 * dir.File(path) gives a full path, and dir.File(path, content) also writes that file and any
 * folders it needs. The classes cover, in turn, file ordering, copying, moving, deleting and
 * content equality, discovery and path arithmetic, reading and writing bytes and text, and name,
 * extension and content-type checks along with zip repackaging.
 */
using System;
using System.IO;
using System.Linq;
using com.intuit.cg.fs.common;
using Xunit;
using JFile = java.io.File;

namespace tests
{
    public class FileCompareTests
    {
        /// <summary>
        /// Sorts the array in place with Java's Arrays.sort, which is stable for objects, so
        /// entries with equal keys keep the order they were given in; it then returns the names in
        /// the new order.
        /// </summary>
        private static string[] Sort(FileCompare.SortType type, params JFile[] files)
        {
            java.util.Arrays.sort(files, new FileCompare(type));
            return files.Select(f => f.getName()).ToArray();
        }

        [Fact]
        public void SortsByNameFilesBeforeFolders()
        {
            using (TempDir dir = new TempDir())
            {
                Directory.CreateDirectory(dir.File("a_dir"));
                // The folder is passed first but expected last: with BY_NAME every file goes ahead
                // of every folder, and names decide the order only within each group.
                JFile[] files = { new JFile(dir.File("a_dir")), new JFile(dir.File("b.txt", "")), new JFile(dir.File("A.txt", "")), new JFile(dir.File("_x.txt", "")) };
                // Case is ignored, and '_' sorts before letters as in Java.
                Assert.Equal(new[] { "_x.txt", "A.txt", "b.txt", "a_dir" }, Sort(FileCompare.SortType.BY_NAME, files));
            }
        }

        [Fact]
        public void SortsByDate()
        {
            using (TempDir dir = new TempDir())
            {
                // Only old and mid get explicit times, two hours and one hour back. fresh keeps
                // the time it was written, which is later than both, so the ascending order is
                // old, mid, fresh.
                DateTime now = DateTime.Now;
                JFile old = new JFile(dir.File("old", "")), mid = new JFile(dir.File("mid", "")), fresh = new JFile(dir.File("fresh", ""));
                File.SetLastWriteTime(old.toString(), now.AddHours(-2));
                File.SetLastWriteTime(mid.toString(), now.AddHours(-1));
                // missing is never created. java.io.File.lastModified gives 0 for a path that does
                // not exist, so it sorts as the oldest: first when ascending, last when
                // descending.
                JFile missing = new JFile(dir.File("missing"));
                Assert.Equal(new[] { "missing", "old", "mid", "fresh" }, Sort(FileCompare.SortType.BY_ASENDING_DATE, fresh, old, missing, mid));
                Assert.Equal(new[] { "fresh", "mid", "old", "missing" }, Sort(FileCompare.SortType.BY_DESCENDING_DATE, old, missing, fresh, mid));
                // Composed by a key, ties of the date (both missing) go by name.
                JFile[] ties = { new JFile(dir.File("m2")), old, new JFile(dir.File("m1")) };
                // thenComparing is a java.util.Comparator method, so FileCompare is a Java
                // Comparator. The two missing files share a date of 0 and fall back to their
                // names, m1 before m2, while old has a real date and follows both.
                java.util.Arrays.sort(ties, new FileCompare(FileCompare.SortType.BY_ASENDING_DATE).thenComparing(new NameKey()));
                Assert.Equal(new[] { "m1", "m2", "old" }, ties.Select(f => f.getName()).ToArray());
            }
        }

        /// <summary>
        /// Key extractor for Comparator.thenComparing. It extends java.lang.Object so it can
        /// implement the Java Function interface. apply casts its argument to a java.io.File and
        /// returns the name, a String that is then compared in natural order.
        /// </summary>
        private sealed class NameKey : java.lang.Object, java.util.function.Function
        {
            public object apply(object file)
            {
                return ((JFile)file).getName();
            }
        }
    }

    public class FileUtilOperationTests
    {
        /// <summary>
        /// Builds src with one file at the top, one in a subfolder and one folder with no files, so
        /// copies and comparisons have to handle nesting and empty folders.
        /// </summary>
        private static TempDir Tree()
        {
            TempDir dir = new TempDir();
            dir.File("src/a.txt", "aaa");
            dir.File("src/sub/b.txt", "bbb");
            Directory.CreateDirectory(dir.File("src/empty"));
            return dir;
        }

        [Fact]
        public void CopyFolderThenCompare()
        {
            using (TempDir dir = Tree())
            {
                // dst does not exist beforehand, so copy must create it and the whole tree below
                // it; this overload takes plain string paths.
                Assert.True(FileUtil.copy(dir.File("src"), dir.File("dst")));
                Assert.Equal("bbb", File.ReadAllText(dir.File("dst/sub/b.txt")));
                // equals compares folders recursively by content, so true here means every file
                // arrived with the same bytes.
                Assert.True(FileUtil.equals(new JFile(dir.File("src")), new JFile(dir.File("dst"))));
            }
        }

        [Fact]
        public void CopyRules()
        {
            using (TempDir dir = Tree())
            {
                // Into its own subfolder: the copy is not copied again.
                Assert.True(FileUtil.copy(new JFile(dir.File("src")), new JFile(dir.File("src/sub/../copy"))));
                // The target was given as src/sub/../copy, which names src/copy inside the source.
                // It must hold the source's files, and its empty folder, as they were before the
                // copy began.
                Assert.Equal("aaa", File.ReadAllText(dir.File("src/copy/a.txt")));
                Assert.True(Directory.Exists(dir.File("src/copy/empty")));
                // No copy/copy folder means the copy did not descend into the folder it was
                // creating.
                Assert.False(Directory.Exists(dir.File("src/copy/copy")));
                // A single file goes to a path whose folders do not exist yet.
                Assert.True(FileUtil.copy(dir.File("src/a.txt"), dir.File("x/y/a2.txt")));
                Assert.Equal("aaa", File.ReadAllText(dir.File("x/y/a2.txt")));
                // A missing source throws java.io.FileNotFoundException rather than returning
                // false.
                Assert.Throws<java.io.FileNotFoundException>(() => FileUtil.copy(dir.File("nope"), dir.File("dst")));
            }
        }

        [Fact]
        public void MoveRenameAndDelete()
        {
            using (TempDir dir = Tree())
            {
                // move works across folders and returns true once the content is at the new path.
                Assert.True(FileUtil.move(new JFile(dir.File("src/a.txt")), new JFile(dir.File("src/sub/moved.txt"))));
                Assert.Equal("aaa", File.ReadAllText(dir.File("src/sub/moved.txt")));
                // a.txt was already moved away, so this move finds no source and reports false
                // instead of throwing.
                Assert.False(FileUtil.move(new JFile(dir.File("src/a.txt")), new JFile(dir.File("src/again.txt"))));
                // rename takes only the new name, keeps the parent folder, moves the whole subtree
                // along and returns the new File.
                JFile renamed = FileUtil.rename(new JFile(dir.File("src/sub")), "sub2");
                Assert.Equal(dir.File("src/sub2"), renamed.toString());
                Assert.True(File.Exists(dir.File("src/sub2/b.txt")));
                // A rename whose source does not exist returns null instead of throwing.
                Assert.Null(FileUtil.rename(new JFile(dir.File("src/none")), "x"));

                // deleteDirContents empties src but keeps the folder itself, unlike deleteDir
                // below.
                Assert.True(FileUtil.deleteDirContents(new JFile(dir.File("src"))));
                Assert.True(Directory.Exists(dir.File("src")));
                Assert.Empty(Directory.GetFileSystemEntries(dir.File("src")));
                dir.File("src/c/d.txt", "d");
                Assert.True(FileUtil.deleteDir(new JFile(dir.File("src"))));
                Assert.False(Directory.Exists(dir.File("src")));
                // Deleting a folder that is already gone still returns true.
                Assert.True(FileUtil.deleteDir(new JFile(dir.File("src"))));
                // deleteDir also accepts a plain file and removes it.
                Assert.True(FileUtil.deleteDir(new JFile(dir.File("f.txt", "f"))));
                Assert.False(File.Exists(dir.File("f.txt")));
            }
        }

        [Fact]
        public void EqualsAndSameSize()
        {
            using (TempDir dir = new TempDir())
            {
                Func<string, JFile> f = name => new JFile(dir.File(name));
                dir.File("a/x.txt", "abc");
                dir.File("b/x.txt", "abd");
                // abc and abd have the same length, so isSameSize passes while equals, which
                // compares the bytes, fails.
                Assert.True(FileUtil.isSameSize(f("a/x.txt"), f("b/x.txt")));
                Assert.False(FileUtil.equals(f("a/x.txt"), f("b/x.txt")));
                Assert.False(FileUtil.equals(f("a"), f("b")));
                dir.File("b/x.txt", "abc");
                // Once b/x.txt is rewritten to match, the two folders compare equal.
                Assert.True(FileUtil.equals(f("a"), f("b")));
                dir.File("b/extra.txt", "");
                // An extra file in b breaks equality in both argument orders, so each side's
                // entries are checked against the other.
                Assert.False(FileUtil.equals(f("a"), f("b")));
                Assert.False(FileUtil.equals(f("b"), f("a")));
                dir.File("c/x.txt", "abcd");
                Assert.False(FileUtil.isSameSize(f("a/x.txt"), f("c/x.txt")));
                Assert.False(FileUtil.equals(f("a/x.txt"), f("c/x.txt")));
                // Two missing paths count as equal. An existing folder against a missing path does
                // not, and neither does a folder against a file.
                Assert.True(FileUtil.equals(f("none1"), f("none2")));
                Assert.False(FileUtil.equals(f("a"), f("none")));
                Assert.False(FileUtil.equals(f("a"), f("a/x.txt")));
            }
        }
    }

    public class FileUtilDiscoveryTests
    {
        /// <summary>
        /// root holds files in mixed case and a .log file that does not match, plus folders named
        /// x.txt at two depths, whose names do match the .txt pattern.
        /// </summary>
        private static TempDir Tree()
        {
            TempDir dir = new TempDir();
            dir.File("root/b.txt", "");
            dir.File("root/A.txt", "");
            dir.File("root/c.log", "");
            dir.File("root/x.txt/inner.txt", "");
            dir.File("root/other/deep.txt", "");
            dir.File("root/other/x.txt/y.txt", "");
            return dir;
        }

        [Fact]
        public void DiscoverFilesRecursively()
        {
            using (TempDir dir = Tree())
            {
                java.util.List found = FileUtil.discoverFiles(new JFile(dir.File("root")), true, ".*\\.txt");
                // The order follows the listing of each folder, files first and then subfolders by
                // name. At root that gives A.txt and b.txt, then other gives deep.txt and
                // other/x.txt gives y.txt, and finally root's x.txt gives inner.txt. The x.txt
                // folders themselves are not reported.
                Assert.Equal(new[] { "A.txt", "b.txt", "deep.txt", "y.txt", "inner.txt" }, Zips.Names(found));
            }
        }

        [Fact]
        public void DiscoveryRules()
        {
            using (TempDir dir = Tree())
            {
                JFile root = new JFile(dir.File("root"));
                // Without recursion folders are tested like files; the regex must match the whole name.
                Assert.Equal(new[] { "A.txt", "b.txt", "x.txt" }, Zips.Names(FileUtil.discoverFiles(root, false, ".*\\.txt")));
                // The pattern "txt" matches no whole name, so nothing is found even though every
                // name contains it.
                Assert.Empty(Zips.Names(FileUtil.discoverFiles(root, false, "txt")));
                // This overload fills the list it is given and, with no pattern, collects all six
                // files under root.
                Assert.Equal(6, FileUtil.discoverFiles(root, new java.util.ArrayList(), true).size());
                // When the start is a file, it is returned without testing the pattern.
                Assert.Equal(new[] { "c.log" }, Zips.Names(FileUtil.discoverFiles(new JFile(dir.File("root/c.log")), false, "none")));
                // A missing start gives an empty result, and a null pattern is accepted.
                Assert.Empty(Zips.Names(FileUtil.discoverFiles(new JFile(dir.File("missing")), true, null)));

                // discoverDirectories returns folders only. With recursion it also finds
                // other/x.txt, so x.txt appears twice.
                Assert.Equal(new[] { "other", "x.txt" }, Zips.Names(FileUtil.discoverDirectories(root, false)));
                Assert.Equal(new[] { "other", "x.txt", "x.txt" }, Zips.Names(FileUtil.discoverDirectories(root, true)));
                // The pattern filters which folders are returned, not which are searched: other
                // does not match, yet its child x.txt is still found.
                Assert.Equal(new[] { "x.txt", "x.txt" }, Zips.Names(FileUtil.discoverDirectories(root, "x\\..*", true)));
                Assert.Equal(new[] { "x.txt" }, Zips.Names(FileUtil.discoverDirectories(root, "x\\..*", false)));
                Assert.Empty(Zips.Names(FileUtil.discoverDirectories(new JFile(dir.File("missing")), true)));

                // listByName returns one level, sorted by name with files before folders.
                Assert.Equal(new[] { "A.txt", "b.txt", "c.log", "other", "x.txt" }, FileUtil.listByName(root).Select(f => f.getName()).ToArray());
                // For a plain file listByName gives null, as java.io.File.listFiles does.
                Assert.Null(FileUtil.listByName(new JFile(dir.File("root/c.log"))));
            }
        }

        [Fact]
        public void PathsAndOutputFiles()
        {
            using (TempDir dir = new TempDir())
            {
                Func<string, string> p = name => Path.Combine(dir.Path, name);
                Func<string, JFile> f = name => new JFile(p(name));
                dir.File("a/b/file.txt", "");
                Directory.CreateDirectory(dir.File("a/c/d"));
                // getPath returns the chain of folders from the file-system root down to the
                // argument, with .. resolved. The last entry is a/b, the one before it is a, and
                // the first has no parent.
                JFile[] path = FileUtil.getPath(f("a/b/../b"));
                Assert.Equal(f("a/b").toString(), path[path.Length - 1].toString());
                Assert.Equal(f("a").toString(), path[path.Length - 2].toString());
                Assert.Null(path[0].getParentFile());

                // The relative path climbs from the first argument and descends to the second,
                // using forward slashes. When the first argument is a file, its folder is the
                // starting point, so both calls give ../c/d.
                Assert.Equal("../c/d", FileUtil.getRelativePath(f("a/b"), f("a/c/d")));
                Assert.Equal("../c/d", FileUtil.getRelativePath(f("a/b/file.txt"), f("a/c/d")));
                Assert.Equal("b/file.txt", FileUtil.getRelativePath(f("a"), f("a/b/file.txt")));
                // The same path on both sides gives an empty string.
                Assert.Equal("", FileUtil.getRelativePath(f("a/b"), f("a/b")));

                // The input keeps its place below the input folder: a/b/file.txt under a becomes
                // out/b/file.xml, with its extension replaced by .xml.
                Assert.Equal(p("out/b/file.xml"), FileUtil.getOutputFile(f("a"), f("a/b/file.txt"), f("out"), ".xml").toString());
                // When the input folder is the input file itself, only its name is left as the
                // relative part, so file.xml lands directly in named.out.
                Assert.Equal(p("named.out/file.xml"), FileUtil.getOutputFile(f("a/b/file.txt"), f("a/b/file.txt"), f("named.out"), ".xml").toString());
                // The input itself as the input folder: an output name with a dot is used as is, unless it is a folder.
                Assert.Equal(p("named.out"), FileUtil.getOutputFile(f("a/b"), f("a/b"), f("named.out"), ".xml").toString());
                // Unlike named.out, o.dir exists as a folder, which changes how getOutputFile
                // treats the dotted output name.
                Directory.CreateDirectory(dir.File("o.dir"));
                Assert.Equal(p("b.xml"), FileUtil.getOutputFile(f("a/b"), f("a/b"), f("o.dir"), ".xml").toString());
            }
        }
    }

    public class FileUtilReadWriteTests
    {
        [Fact]
        public void WriteStringThenReadBack()
        {
            using (TempDir dir = new TempDir())
            {
                JFile file = new JFile(dir.File("new/folder/t.txt"));
                // The folders new/folder do not exist yet; writeString creates them. The text
                // mixes a non-ASCII letter, CRLF and LF line ends, and spaces at line edges, so
                // the round trips below show that all of them survive.
                FileUtil.writeString("héllo\r\n  two \nthree", file);
                Assert.Equal("héllo\r\n  two \nthree", FileUtil.toString(file));
                Assert.Equal(Zips.B("héllo\r\n  two \nthree"), FileUtil.toBytes(file));
                Assert.Equal(Zips.B("héllo\r\n  two \nthree"), FileUtil.readBytes(file.toString()));
                // toStrings splits at both \r\n and \n and keeps leading and trailing spaces,
                // giving three lines.
                Assert.Equal(new[] { "héllo", "  two ", "three" }, FileUtil.toStrings(file.toString()));
                Assert.Equal(3, FileUtil.toStringList(file.toString()).size());
            }
        }

        [Fact]
        public void ReadingRules()
        {
            using (TempDir dir = new TempDir())
            {
                string path = dir.File("t.txt");
                File.WriteAllBytes(path, new byte[] { 0xEF, 0xBB, 0xBF, (byte)'a', (byte)'\n', (byte)' ', 1, (byte)'b', (byte)'\t', (byte)'\n' });
                // The BOM is kept, as Java's readers keep it; trimming drops control characters.
                Assert.Equal("\uFEFFa\n \u0001b\t\n", FileUtil.toString(new JFile(path)));
                // With trimming on, Java's trim removes the space, control character 1 and tab
                // around b. The BOM is above the trimmed range and stays. Only two entries come
                // back, so nothing is produced after the final newline.
                Assert.Equal(new object[] { "\uFEFFa", "b" }, FileUtil.toStringList(new JFile(path), true).toArray(new object[0]));
                // The stream overload gives back the encoded text, non-ASCII letter included.
                Assert.Equal("x\u00e9", FileUtil.toString(new java.io.ByteArrayInputStream(Zips.B("x\u00e9"))));
                // Null streams give null instead of throwing.
                Assert.Null(FileUtil.toString((java.io.InputStream)null));
                Assert.Null(FileUtil.toBytes((java.io.InputStream)null));
                // Overloads differ on a missing file: toString(File) returns null, while toBytes
                // and toStringList by path throw FileNotFoundException.
                Assert.Null(FileUtil.toString(new JFile(dir.File("missing.txt"))));
                Assert.Throws<java.io.FileNotFoundException>(() => FileUtil.toBytes(dir.File("missing.txt")));
                Assert.Throws<java.io.FileNotFoundException>(() => FileUtil.toStringList(dir.File("missing.txt")));
            }
        }

        [Fact]
        public void WriteBytesOverloads()
        {
            using (TempDir dir = new TempDir())
            {
                string path = dir.File("w.bin");
                // The two-argument form overwrites; the boolean form appends when true.
                FileUtil.writeBytes(Zips.B("one"), path);
                FileUtil.writeBytes(Zips.B("+two"), path, true);
                Assert.Equal("one+two", File.ReadAllText(path));
                // The File overload replaces the content.
                FileUtil.writeBytes(Zips.B("3"), new JFile(path));
                Assert.Equal("3", File.ReadAllText(path));
                // Appending null leaves the file unchanged.
                FileUtil.writeBytes(null, path, true);
                Assert.Equal("3", File.ReadAllText(path));
                // Writing null through the File overload deletes the file instead.
                FileUtil.writeBytes((byte[])null, new JFile(path));
                Assert.False(File.Exists(path));

                // The varargs form writes the chunks one after another, and an empty chunk adds
                // nothing.
                FileUtil.writeBytes(path, Zips.B("a"), Zips.B("bc"), new byte[0]);
                Assert.Equal("abc", File.ReadAllText(path));
                // With one chunk it still overwrites rather than appends.
                FileUtil.writeBytes(path, Zips.B("z"));
                Assert.Equal("z", File.ReadAllText(path));
                // Unlike writeString and the stream form, this overload does not create missing
                // folders; it throws FileNotFoundException.
                Assert.Throws<java.io.FileNotFoundException>(() => FileUtil.writeBytes(Path.Combine(dir.Path, "no", "such.bin"), Zips.B("a")));

                // The stream form copies the whole stream and creates the missing folder s.
                FileUtil.writeBytes(new java.io.ByteArrayInputStream(Zips.B("streamed")), new JFile(dir.File("s/s.bin")));
                Assert.Equal("streamed", File.ReadAllText(dir.File("s/s.bin")));
            }
        }

        [Fact]
        public void ResourcesNextToTheLibrary()
        {
            // A unique name keeps these resources from clashing with other files beside the test
            // binaries.
            string name = "t1-" + Guid.NewGuid().ToString("N") + ".txt";
            // Two copies with different contents, one under the FileUtil package path and one at
            // the base folder; the text read back shows which lookup was used.
            string packaged = Path.Combine(AppContext.BaseDirectory, "com", "intuit", "cg", "fs", "common", name);
            string rooted = Path.Combine(AppContext.BaseDirectory, name);
            Directory.CreateDirectory(Path.GetDirectoryName(packaged));
            File.WriteAllText(packaged, "in package");
            File.WriteAllText(rooted, "at root");
            try
            {
                // A bare name resolves relative to FileUtil's package and a leading slash resolves
                // from the root, as with java.lang.Class.getResource.
                Assert.Equal("in package", FileUtil.resourceToString(name));
                Assert.Equal("at root", FileUtil.resourceToString("/" + name));
                Assert.Equal(Zips.B("in package"), FileUtil.resourceToBytes(name));
                // With a name only, resourceToFile returns a File that can be read directly.
                Assert.Equal("at root", File.ReadAllText(FileUtil.resourceToFile("/" + name).toString()));
                using (TempDir dir = new TempDir())
                {
                    // With a target, the resource is copied there and the missing folder copy is
                    // created.
                    FileUtil.resourceToFile(name, new JFile(dir.File("copy/r.txt")));
                    Assert.Equal("in package", File.ReadAllText(dir.File("copy/r.txt")));
                    // A missing resource throws and leaves no empty target file behind.
                    Assert.Throws<java.io.FileNotFoundException>(() => FileUtil.resourceToFile("missing-" + name, new JFile(dir.File("m.txt"))));
                    Assert.False(File.Exists(dir.File("m.txt")));
                }
                // The name-only lookups return null for a missing resource.
                Assert.Null(FileUtil.resourceToString("missing-" + name));
                Assert.Null(FileUtil.resourceToBytes("missing-" + name));
                Assert.Null(FileUtil.resourceToFile("missing-" + name));
            }
            finally
            {
                // The resources sit outside any TempDir, so they are removed here even when an
                // assertion fails.
                File.Delete(packaged);
                File.Delete(rooted);
            }
        }
    }

    public class FileUtilNameTests
    {
        [Fact]
        public void NamesFromPaths()
        {
            // Both separators count, even mixed in one path.
            Assert.Equal("a.txt", FileUtil.getFileName("C:\\x\\y\\a.txt"));
            Assert.Equal("a.txt", FileUtil.getFileName("x/y\\a.txt"));
            // A lone leading separator is kept: "/a" comes back unchanged.
            Assert.Equal("/a", FileUtil.getFileName("/a"));
            // Only the last extension is removed, and dots in folder names are ignored.
            Assert.Equal("a.tar", FileUtil.getFileNameWithoutExtension("dir.v2/a.tar.gz"));
            // A name whose only dot is its first character has no extension, so .profile stays
            // whole and getExtension gives null for it.
            Assert.Equal(".profile", FileUtil.getFileNameWithoutExtension("/home/.profile"));
            Assert.Equal("gz", FileUtil.getExtension("dir\\a.tar.gz"));
            Assert.Null(FileUtil.getExtension("/home/.profile"));
            // A dot in a folder name is not taken for an extension.
            Assert.Null(FileUtil.getExtension("dir.v2/README"));
            Assert.Equal("a/b/c", FileUtil.toUnix("a\\b/c"));
        }

        [Fact]
        public void TaxFileNames()
        {
            // Case matters for some extensions and not others: x.TaX12 passes, x.att passes but
            // x.ATT fails, while isTaxFile does accept x.ATT.
            Assert.True(FileUtil.isPerTaxFile("x.TaX12"));
            Assert.True(FileUtil.isPerTaxFile("x.att"));
            Assert.False(FileUtil.isPerTaxFile("x.ATT"));
            Assert.True(FileUtil.isTaxFile("x.ATT"));
            Assert.True(FileUtil.isTaxFile(new JFile("/d/R.TEX")));
            // isProTaxFile needs ASCII digits before the trailing i; a bare i, or digits from
            // another script, is rejected.
            Assert.True(FileUtil.isProTaxFile("ret.12I"));
            Assert.False(FileUtil.isProTaxFile("ret.i"));
            Assert.False(FileUtil.isProTaxFile("ret.\u0661\u0662i"));
            Assert.False(FileUtil.isTaxFile("ret.txt"));
            // isProEfeDual rejects the lowercase form and the longer extension.
            Assert.True(FileUtil.isProEfeDual("x.IAB"));
            Assert.False(FileUtil.isProEfeDual("x.iab"));
            Assert.False(FileUtil.isProEfeDual("x.IABC"));
        }

        [Fact]
        public void FindFileType()
        {
            // Real zip and gzip output from ZipUtil, an XML declaration and a PGP armor header are
            // each recognized from their leading bytes.
            Assert.Same(FileUtil.FileType.ZIP, FileUtil.findFileType(ZipUtil.zip("a", Zips.B("a"))));
            Assert.Same(FileUtil.FileType.ZIP_CENTRAL_DIR, FileUtil.findFileType(new byte[] { 80, 75, 1, 2, 9 }));
            Assert.Same(FileUtil.FileType.GZIP, FileUtil.findFileType(ZipUtil.gzip(Zips.B("a"))));
            Assert.Same(FileUtil.FileType.XML, FileUtil.findFileType(Zips.B("<?xml version=\"1.0\"?><a/>")));
            Assert.Same(FileUtil.FileType.DOT_TAX, FileUtil.findFileType(new byte[] { 0xC0, 69, 1, 100, 13 }));
            Assert.Same(FileUtil.FileType.PGP, FileUtil.findFileType(Zips.B("-----BEGIN PGP MESSAGE-----\nxx")));
            // Input that only partly matches a signature, starts with a space, is empty or is null
            // falls back to TXT.
            Assert.Same(FileUtil.FileType.TXT, FileUtil.findFileType(Zips.B("PK")));
            Assert.Same(FileUtil.FileType.TXT, FileUtil.findFileType(Zips.B(" <?xml")));
            Assert.Same(FileUtil.FileType.TXT, FileUtil.findFileType(new byte[0]));
            Assert.Same(FileUtil.FileType.TXT, FileUtil.findFileType(null));
        }

        [Fact]
        public void RepackageZipKeepsEntries()
        {
            java.util.HashMap map = new java.util.HashMap();
            // A long run of one letter, an entry in a subfolder and an empty entry must all
            // survive repackaging unchanged.
            map.put("a.txt", Zips.B(new string('a', 3000)));
            map.put("d/b.txt", Zips.B("bee"));
            map.put("empty", new byte[0]);
            // The repackaged bytes are read back with ZipUtil.unzip to show they are still a valid
            // zip.
            java.util.Map back = ZipUtil.unzip(FileUtil.repackageZipToLoc(ZipUtil.zip(map)));
            Assert.Equal(3, back.size());
            Assert.Equal(new string('a', 3000), Zips.Text(back, "a.txt"));
            Assert.Equal("bee", Zips.Text(back, "d/b.txt"));
            Assert.Empty((byte[])back.get("empty"));
            // Input that is not a zip gives something unzip reads as empty, not an exception.
            Assert.Equal(0, ZipUtil.unzip(FileUtil.repackageZipToLoc(Zips.B("not a zip"))).size());
            // Deflated by another deflater (a faster level here), with an empty folder entry.
            string text = string.Join(",", Enumerable.Range(0, 2000));
            MemoryStream other = new MemoryStream();
            // leaveOpen true keeps the MemoryStream usable after the archive is disposed. Disposal
            // is what writes the central directory, so ToArray must come after the using block.
            using (System.IO.Compression.ZipArchive zip = new System.IO.Compression.ZipArchive(other, System.IO.Compression.ZipArchiveMode.Create, true))
            {
                // A name ending in / makes a folder entry with no data.
                zip.CreateEntry("e/", System.IO.Compression.CompressionLevel.Fastest);
                // NoCompression stores s.txt, and n.txt uses the Fastest level, so the input holds
                // both a stored entry and data from a different deflater.
                using (StreamWriter w = new StreamWriter(zip.CreateEntry("s.txt", System.IO.Compression.CompressionLevel.NoCompression).Open()))
                {
                    w.Write(text);
                }
                using (StreamWriter w = new StreamWriter(zip.CreateEntry("n.txt", System.IO.Compression.CompressionLevel.Fastest).Open()))
                {
                    w.Write(text);
                }
            }
            byte[] repackaged = FileUtil.repackageZipToLoc(other.ToArray());
            back = ZipUtil.unzip(repackaged);
            Assert.Equal(text, Zips.Text(back, "n.txt"));
            // A stored entry comes out deflated.
            System.IO.Compression.ZipArchiveEntry stored = new System.IO.Compression.ZipArchive(new MemoryStream(repackaged)).GetEntry("s.txt");
            // CompressedLength below Length shows the stored entry was deflated; the
            // comma-separated numbers compress well.
            Assert.True(stored.CompressedLength < stored.Length);
            // The folder entry keeps its trailing slash.
            Assert.True(back.containsKey("e/"));
        }
    }
}
