using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using java.io;
using java.util.zip;
using com.intuit.services.fs.common;
using ikvm.runtime;
using com.intuit.services.fs.common.logging;
using java.nio;

namespace com.intuit.cg.fs.common
{
    public sealed class FileUtil
    {
        private const int BUFFER_SIZE = 8192;

        internal static FSLogger log = FSLogger.getLogger(ikvm.runtime.Util.getClassFromTypeHandle(typeof(FileUtil).TypeHandle));
        public static FSLogger logger
        {
            get { return log; }
        }

        private FileUtil()
        {
        }

        /**
        * Copies a file or recursively copies the contents of a directory into another directory.  The
        * destination will be created if it doesn't exist.
        * @param fileSource the file to copy
        * @param fileDestination the directory to copy to
        * @return true if it had no problems
        * @throws IOException
        */
        public static bool copy(java.io.File fileSource, java.io.File fileDestination)
        {
            // Canonical paths are needed so the root check in the recursive copy compares equal
            // paths even when they were given in different forms.
            return copy(fileSource.getCanonicalFile(), fileDestination.getCanonicalFile(), fileDestination.getCanonicalFile());
        }

        /**
        * Copies a file or recursively copies the contents of a directory into another directory.
        * The root is skipped when it is found inside the source.
        * @param source the file to copy
        * @param destination the file or directory to copy to
        * @param root the top level destination
        * @return true if it had no problems
        * @throws FileNotFoundException
        */
        private static bool copy(java.io.File source, java.io.File destination, java.io.File root)
        {
            bool success = true;
            // A missing source throws rather than returning false; only read and write errors
            // inside a single file copy are logged and reported through the result.
            if (!source.exists())
            {
                throw new java.io.FileNotFoundException(source.toString());
            }
            if (source.isFile())
            {
                try
                {
                    copyFile(source, destination);
                }
                catch (java.io.IOException e)
                {
                    log.error(e);
                    success = false;
                }
            }
            else if (source.isDirectory())
            {
                destination.mkdirs();
                java.io.File[] children = source.listFiles();
                foreach (java.io.File child in children)
                {
                    // The top-level destination is skipped while walking the source, so copying a
                    // folder into one of its own subfolders does not recurse into the copy. This
                    // only works because both paths were made canonical by the public overload.
                    if (!child.equals(root))
                    {
                        // copy runs before the && so every child is attempted even after an
                        // earlier failure, and the result still ends up false.
                        success = copy(child, new java.io.File(destination, child.getName()), root) && success;
                    }
                }
            }
            return success;
        }

        private static void copyFile(java.io.File source, java.io.File destination)
        {
            // The parent folders are created so a file can be copied to a path whose folders do
            // not exist yet.
            destination.getParentFile().mkdirs();
            java.io.BufferedInputStream input = null;
            java.io.BufferedOutputStream output = null;
            byte[] buffer = new byte[BUFFER_SIZE];

            try
            {
                input = new java.io.BufferedInputStream(new java.io.FileInputStream(source));
                output = new java.io.BufferedOutputStream(new java.io.FileOutputStream(destination));

                int read;
                while ((read = input.read(buffer)) != -1)
                {
                    output.write(buffer, 0, read);
                }
            }
            finally
            {
                IOUtil.closeQuietly(input);
                IOUtil.closeQuietly(output);
            }
        }

        /**
        * Deletes a dir recursively.
        * @param dir
        * @return
        */
        public static bool deleteDir(java.io.File dir)
        {
            bool success = true;
            if (dir.isDirectory())
            {
                java.io.File[] children = dir.listFiles();
                // listFiles can return null, for instance on an I/O error, so that case is skipped
                // rather than iterated.
                if (children != null)
                {
                    foreach (java.io.File child in children)
                    {
                        // The recursive call comes first in the && so every child is attempted
                        // even after a failure; the directory itself can only be deleted once it
                        // is empty.
                        success = deleteDir(child) && success;
                    }
                }
                // A directory is removed only after its children, since delete fails on a
                // non-empty directory.
                success = dir.delete() && success;
            }
            else if (dir.isFile())
            {
                success = dir.delete();
            }
            return success;
        }

        /**
        * Discovers the directories inside a directory.
        * @param dir
        * @param list
        * @param recursive
        * @return
        */
        public static java.util.List discoverDirectories(java.io.File dir, java.util.List list, bool recursive)
        {
            return discoverDirectories(dir, list, null, recursive);
        }

        /**
        * Discovers the directories that match a pattern.
        * @param dir
        * @param list
        * @param pattern
        * @param recursive
        * @return
        */
        private static java.util.List discoverDirectories(java.io.File dir, java.util.List list, java.util.regex.Pattern pattern, bool recursive)
        {
            if (!dir.exists())
            {
                log.error(new java.lang.StringBuilder().append("Discovering directory that does not exist ").append(dir).toString());
            }
            else if (dir.isDirectory())
            {
                // Children are sorted by name, so the order of the results is predictable across
                // runs.
                java.io.File[] children = listByName(dir);
                foreach (java.io.File child in children)
                {
                    if (child.isDirectory())
                    {
                        // Only a matching directory is added, but recursion goes on either way, so
                        // matches nested under non-matching folders are still found.
                        if (pattern == null || pattern.matcher(java.lang.CharSequence.Cast(child.getName())).matches())
                        {
                            list.add(child);
                        }
                        if (recursive)
                        {
                            discoverDirectories(child, list, pattern, recursive);
                        }
                    }
                }
            }
            return list;
        }

        /**
        * Retrives all the files in a directory sorted by name.
        * @param folder
        * @return
        */
        public static java.io.File[] listByName(java.io.File folder)
        {
            if (!folder.isDirectory())
            {
                return null;
            }
            java.io.File[] files = folder.listFiles();
            java.util.Arrays.sort(files, new FileCompare(FileCompare.SortType.BY_NAME));
            return files;
        }

        /**
        * Discovers the files that match a pattern.
        * @param dir
        * @param list
        * @param recursive
        * @param regex
        * @return
        */
        public static java.util.List discoverFiles(java.io.File dir, java.util.List list, bool recursive, java.util.regex.Pattern regex)
        {
            if (!dir.exists())
            {
                log.error(new java.lang.StringBuilder().append("Discovering directory that does not exist ").append(dir).toString());
            }
            else if (dir.isDirectory())
            {
                java.io.File[] children = listByName(dir);
                foreach (java.io.File child in children)
                {
                    // When recursion is off, subdirectories themselves are tested against the
                    // pattern and may be added like files.
                    if (child.isDirectory() && recursive)
                    {
                        discoverFiles(child, list, recursive, regex);
                    }
                    else if (regex == null || regex.matcher(java.lang.CharSequence.Cast(child.getName())).matches())
                    {
                        list.add(child);
                    }
                }
            }
            else if (dir.isFile())
            {
                list.add(dir);
            }
            return list;
        }

        /**
        * Determines if 2 files have the same size contents.
        * @param file1
        * @param file2
        * @return
        * @throws IOException
        */
        public static bool isSameSize(java.io.File file1, java.io.File file2)
        {
            // Only the lengths are compared; contents are not read.
            return file1.length() == file2.length();
        }

        /**
        * converts a File into a byte[].
        * @param file
        * @return
        * @throws IOException
        */
        public static byte[] toBytes(java.io.File @file)
        {
            java.io.FileInputStream fileIn = null;
            java.io.BufferedInputStream bufferedIn = null;
            try
            {
                fileIn = new java.io.FileInputStream(@file);
                bufferedIn = new java.io.BufferedInputStream(fileIn);
                return toBytes(bufferedIn);
            }
            finally
            {
                IOUtil.closeQuietly(bufferedIn);
                IOUtil.closeQuietly(fileIn);
            }
        }

        /**
        * Determines if 2 file objects have the same structure and content.
        * @param file1
        * @param file2
        * @return
        * @throws IOException
        */
        public static bool equals(java.io.File file1, java.io.File file2)
        {
            // Two missing paths count as equal, while a single missing path counts as different.
            if (!file1.exists() && !file2.exists())
            {
                return true;
            }
            if (!file1.exists() || !file2.exists())
            {
                return false;
            }
            if (file1.isFile() && file2.isFile())
            {
                // The cheap size check comes first, so both files are read fully into memory only
                // when their lengths match.
                if (!isSameSize(file1, file2))
                {
                    return false;
                }
                byte[] bytes1 = toBytes(file1);
                byte[] bytes2 = toBytes(file2);
                return java.util.Arrays.equals(bytes1, bytes2);
            }
            if (file1.isDirectory() && file2.isDirectory())
            {
                bool same = true;
                java.util.HashSet remaining = new java.util.HashSet();
                foreach (java.io.File child in file2.listFiles())
                {
                    remaining.add(child);
                }
                foreach (java.io.File child in file1.listFiles())
                {
                    java.io.File other = new java.io.File(file2, child.getName());
                    // Each name found in file1 is removed from the set of file2's children;
                    // anything left over is present only in file2 and makes the folders differ.
                    remaining.remove(other);
                    // Once same is false, the && skips the rest of the comparisons, but the loop
                    // still runs so remaining is emptied correctly.
                    same = same && equals(child, other);
                }
                if (remaining.size() != 0)
                {
                    return false;
                }
                return same;
            }
            return false;
        }

        /**
        * Writes an inputstream to a file.
        * @param is
        * @param file
        * @throws IOException
        */
        public static void writeBytes(java.io.InputStream @is, java.io.File @file)
        {
            byte[] bytes = toBytes(@is);
            writeBytes(bytes, @file);
        }

        /**
        * Determines if one byte[] starts with another. This is the same as String.startsWith, but is for
        * byte[].  If haystack is null or has length zero, false is returned.
        * @param haystack
        * @param needle
        * @return
        */
        private static bool startsWith(byte[] haystack, byte[] needle)
        {
            if ((haystack == null) || (haystack.Length == 0))
            {
                return false;
            }
            // A haystack shorter than the needle cannot start with it; checking first keeps the
            // loop below inside the haystack's bounds.
            if (haystack.Length < needle.Length)
            {
                return false;
            }
            for (int i = 0; i < needle.Length; i++)
            {
                if (haystack[i] != needle[i])
                {
                    return false;
                }
            }
            return true;
        }

        /**
        * Extracts out the file name from a file path, can handle windows or unix file paths.
        * @param filePath
        * @return
        */
        public static string getFileName(string filePath)
        {
            int separatorIndex = filePath.LastIndexOf(java.io.File.separatorChar);
            int backslashIndex = filePath.LastIndexOf('\\');
            int slashIndex = filePath.LastIndexOf('/');
            // Both separators are checked as well as the platform one, so Windows and Unix paths
            // split the same way on either platform.
            int index = System.Math.Max(separatorIndex, System.Math.Max(backslashIndex, slashIndex));
            // A separator at index 0 is kept. For example, "/a" is returned unchanged, while
            // "x/a.txt" gives "a.txt".
            if (index > 0)
            {
                filePath = filePath.Substring(index + 1);
            }
            return filePath;
        }

        /**
        * Gets teh relative path between 2 java.io.File objects.
        * @param from
        * @param to
        * @return
        */
        public static string getRelativePath(java.io.File from, java.io.File to)
        {
            // When from is a file, its folder is used instead, so the path is worked out relative
            // to the file's location.
            if (from.isFile())
            {
                from = from.getParentFile();
            }
            java.io.File[] fromPath = getPath(from);
            java.io.File[] toPath = getPath(to);
            int common = 0;
            // Both paths come from canonical element lists, so the shared leading elements can be
            // compared one by one.
            while (common < System.Math.Min(fromPath.Length, toPath.Length) && fromPath[common].equals(toPath[common]))
            {
                common++;
            }
            java.lang.StringBuilder builder = new java.lang.StringBuilder();
            // One "../" is added for each element of from below the common prefix. For example,
            // from /a/b to /a/c/d gives "../c/d".
            for (int i = 0; i < fromPath.Length - common; i++)
            {
                builder.append("../");
            }
            for (int i = common; i < toPath.Length; i++)
            {
                builder.append(toPath[i].getName()).append("/");
            }
            string result = builder.toString();
            // The trailing slash added after the last name is removed. When both paths are the
            // same the result is an empty string.
            if (result.EndsWith("/", StringComparison.Ordinal))
            {
                result = result.Substring(0, result.Length - 1);
            }
            return result;
        }

        /**
        * Extracts out the file name without extension from a file path, can handle windows or unix file paths.
        * @param filePath
        * @return
        */
        public static string getFileNameWithoutExtension(string fileName)
        {
            fileName = getFileName(fileName);
            int index = fileName.LastIndexOf('.');
            // A name whose only dot comes first, such as ".profile", keeps its full name as it is
            // and is not treated as an extension.
            if (index > 0)
            {
                fileName = fileName.Substring(0, index);
            }
            return fileName;
        }

        /**
        * Given a file path, create an array of File objects that represent each element of the path.
        *
        * @param file the File to evaluate
        * @return an array of File objects that make up the path
        */
        public static java.io.File[] getPath(java.io.File @file)
        {
            java.util.LinkedList path = new java.util.LinkedList();
            try
            {
                // A path that cannot be made canonical gives null, which getRelativePath does not
                // guard against.
                @file = @file.getCanonicalFile();
            }
            catch (java.io.IOException)
            {
                return null;
            }
            while (@file != null)
            {
                // Each element is inserted at the front, so the array runs from the filesystem
                // root down to the file itself.
                path.add(0, @file);
                @file = @file.getParentFile();
            }
            return (java.io.File[])path.toArray(new java.io.File[path.size()]);
        }

        /**
        * Tests wheter it's a per or pro file.
        * @param fileName
        * @return
        */
        public static bool isTaxFile(string fileName)
        {
            // The name is lower-cased first, so the ".att" and ".tex" checks that follow are not
            // sensitive to case.
            fileName = fileName.ToLower();
            return isPerTaxFile(fileName) || fileName.EndsWith(".tex", StringComparison.Ordinal) || isProTaxFile(fileName);
        }

        /**
        * Tests for a per tax file.
        * @param fileName
        * @return
        */
        public static bool isPerTaxFile(string fileName)
        {
            // matches must cover the whole name. ".tax" may be followed by digits, as in
            // "x.tax12"; ".att" is only matched in lower case here.
            return java.lang.String.instancehelper_matches(fileName, ".*\\.[tT][aA][xX]\\d*") || java.lang.String.instancehelper_matches(fileName, ".*\\.att");
        }

        /**
        * Tests for a pro tax file.
        * @param fileName
        * @return
        */
        public static bool isProTaxFile(string fileName)
        {
            // Matches a dot, then one or more digits, then "i" or "f", at the end of the name. For
            // example, "ret.12i" matches.
            return java.lang.String.instancehelper_matches(fileName.ToLower(), ".*\\.\\d+[if]");
        }

        /**
        * Discovers the directories that match a pattern.  The expression will be compiled for you.
        * @param dir
        * @param regex
        * @param recursive
        * @return
        */
        public static java.util.List discoverDirectories(java.io.File dir, string regex, bool recursive)
        {
            return discoverDirectories(dir, new java.util.LinkedList(), regex != null ? java.util.regex.Pattern.compile(regex) : null, recursive);
        }

        /**
        * converts a File into a List<String>.
        * @param file
        * @return
        * @throws IOException
        */
        public static java.util.List toStringList(java.io.File @file)
        {
            return toStringList(@file, false);
        }

        /**
        * converts a File into a String[] of its lines.
        * @param file
        * @return
        * @throws IOException
        */
        public static string[] toStrings(java.io.File @file)
        {
            java.util.List lines = toStringList(@file);
            if (lines == null)
            {
                return null;
            }
            return (string[])lines.toArray(new string[lines.size()]);
        }

        /**
        * converts an InputStream into a byte[].
        * @param in
        * @return
        * @throws IOException
        */
        public static byte[] toBytes(java.io.InputStream @in)
        {
            // A null stream, as getResourceAsStream returns for a missing resource, gives null;
            // this is what resourceToBytes relies on.
            if (@in == null)
            {
                return null;
            }
            java.io.ByteArrayOutputStream output = new java.io.ByteArrayOutputStream();
            byte[] buffer = new byte[BUFFER_SIZE];
            int read;
            while ((read = @in.read(buffer)) != -1)
            {
                output.write(buffer, 0, read);
            }
            return output.toByteArray();
        }

        /**
        * converts a file to a byte[], given a path.
        * @param fileName
        * @return
        * @throws IOException
        */
        public static byte[] toBytes(string fileName)
        {
            return toBytes(new java.io.File(fileName));
        }

        /**
        * converts a File into a List<String>.
        * @param file
        * @param trimString
        * @return
        * @throws IOException
        */
        public static java.util.List toStringList(java.io.File @file, bool trimString)
        {
            java.io.BufferedReader reader = null;
            try
            {
                // FileReader uses the platform's default encoding, and line terminators are
                // dropped from each line.
                reader = new java.io.BufferedReader(new java.io.FileReader(@file));
                java.util.LinkedList lines = new java.util.LinkedList();
                string line;
                while ((line = reader.readLine()) != null)
                {
                    line = trimString ? java.lang.String.instancehelper_trim(line) : line;
                    lines.add(line);
                }
                return lines;
            }
            finally
            {
                IOUtil.closeQuietly(reader);
            }
        }

        /**
        * converts a InputStream into a String.
        * @param in
        * @return
        * @throws IOException
        */
        public static string toString(java.io.InputStream @in)
        {
            // A null stream gives null, so resourceToString returns null for a missing resource.
            if (@in == null)
            {
                return null;
            }
            java.io.BufferedReader reader = null;

            try
            {
                java.lang.StringBuilder builder = new java.lang.StringBuilder();
                reader = new java.io.BufferedReader(new java.io.InputStreamReader(@in));
                char[] buffer = new char[BUFFER_SIZE];

                int read;
                while ((read = reader.read(buffer)) != -1)
                {
                    builder.append(buffer, 0, read);
                }
                return builder.toString();
            }
            finally
            {
                IOUtil.closeQuietly(reader);
            }
        }

        /**
        * Writes a byte[] to a File.  It'll overwrite any existing file contents.
        * @param bytes
        * @param file
        * @throws IOException
        */
        public static void writeBytes(byte[] bytes, java.io.File @file)
        {
            writeBytes(bytes, @file, false);
        }

        /**
        * Writes a byte[] to a File.
        * @param bytes
        * @param file
        * @param append
        * @throws IOException
        */
        public static void writeBytes(byte[] bytes, java.io.File @file, bool append)
        {
            // With null bytes, an overwrite deletes the target and an append does nothing at all.
            if (bytes == null)
            {
                if (!append)
                {
                    @file.delete();
                }
                return;
            }
            if (@file.getParentFile() != null)
            {
                @file.getParentFile().mkdirs();
            }
            // createNewFile has no effect when the file already exists; the stream below then
            // truncates it or appends to it according to append.
            @file.createNewFile();
            java.io.FileOutputStream fileOut = null;
            java.io.BufferedOutputStream bufferedOut = null;
            try
            {
                // The bytes are written in a single call, and closing the buffered stream is what
                // flushes them to disk.
                fileOut = new java.io.FileOutputStream(@file, append);
                bufferedOut = new java.io.BufferedOutputStream(fileOut);
                bufferedOut.write(bytes);
            }
            finally
            {
                IOUtil.closeQuietly(bufferedOut);
                IOUtil.closeQuietly(fileOut);
            }
        }

        /**
        * Writes a byte[] to a File.
        * @param bytes
        * @param fileName
        * @param append
        * @throws IOException
        */
        public static void writeBytes(byte[] bytes, string fileName, bool append)
        {
            writeBytes(bytes, new java.io.File(fileName), append);
        }

        /**
        * Copies a file or recursively copies the contents of a directory into another directory.  The
        * destination will be created if it doesn't exist.
        * @param fileFrom the file to copy
        * @param fileTo the directory to copy to
        * @return true if it had no problems
        * @throws IOException
        */
        public static bool copy(string fileFrom, string fileTo)
        {
            return copy(new java.io.File(fileFrom), new java.io.File(fileTo));
        }

        /**
        * Deletes the dir contents of a dir
        * @param dir
        * @return
        */
        public static bool deleteDirContents(java.io.File dir)
        {
            bool success = true;
            if (dir.isDirectory())
            {
                java.io.File[] children = dir.listFiles();
                // Unlike deleteDir, a null result from listFiles is not checked here.
                foreach (java.io.File child in children)
                {
                    success = deleteDir(child) && success;
                }
            }
            return success;
        }

        /**
        * Discovers the directories inside a directory.
        * @param dir
        * @param recursive
        * @return
        */
        public static java.util.List discoverDirectories(java.io.File dir, bool recursive)
        {
            return discoverDirectories(dir, new java.util.LinkedList(), recursive);
        }

        /**
        * Discovers the files that match a pattern.  The expression will be compiled for you.
        * @param dir
        * @param recursive
        * @param regex
        * @return
        */
        public static java.util.List discoverFiles(java.io.File dir, bool recursive, string regex)
        {
            return discoverFiles(dir, new java.util.LinkedList(), recursive, regex != null ? java.util.regex.Pattern.compile(regex) : null);
        }

        /**
        * Discovers the files inside a directory.
        * @param dir
        * @param list
        * @param recursive
        * @return
        */
        public static java.util.List discoverFiles(java.io.File dir, java.util.List list, bool recursive)
        {
            return discoverFiles(dir, list, recursive, null);
        }

        /**
        * Resolves a resource path in the classpath and returns a File Object.
        * This assums that the resource is not in a jar archive and is rooted somewhere in the filesytem.
        *
        * @param resourcePath The resource path to resolve
        * @return a File object referencing the resource
        */
        public static java.io.File resourceToFile(string resourcePath)
        {
            try
            {
                // getResource().getFile() only names a real file when the resource is not inside
                // an archive; a missing resource throws, and that is turned into null.
                return new java.io.File(ikvm.runtime.Util.getClassFromTypeHandle(typeof(FileUtil).TypeHandle).getResource(resourcePath).getFile());
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /**
        * Resolves a resource path in the classpath and writes its contents to the given file.
        *
        * @param resourcePath The resource path to resolve
        * @param outFile the file to write to
        * @throws IOException
        */
        public static void resourceToFile(string resourcePath, java.io.File outFile)
        {
            java.io.InputStream input = ikvm.runtime.Util.getClassFromTypeHandle(typeof(FileUtil).TypeHandle).getResourceAsStream(resourcePath);
            // A missing resource throws here, whereas resourceToString and resourceToBytes return
            // null.
            if (input == null)
            {
                throw new java.io.FileNotFoundException(resourcePath);
            }
            try
            {
                input = new java.io.BufferedInputStream(input);
                writeBytes(input, outFile);
            }
            finally
            {
                IOUtil.closeQuietly(input);
            }
        }

        /**
        * Searches the known list of FileTypes to determine the appropriate enum element to return.
        * @param payload the payload
        * @return the enum element
        */
        public static FileUtil.FileType findFileType(byte[] payload)
        {
            // The first matching signature wins, so the order of FileType.values() decides the
            // result when signatures overlap.
            foreach (FileUtil.FileType type in FileUtil.FileType.values())
            {
                if (type.getSignature() != null && startsWith(payload, type.getSignature()))
                {
                    return type;
                }
            }
            // An empty, null or unrecognised payload falls through to TXT, because startsWith
            // returns false for a null or empty haystack.
            return FileUtil.FileType.TXT;
        }

        /**
        * Extracts the extension from a file path, can handle windows or unix file paths
        * @param fileName
        * @return
        */
        public static string getExtension(string fileName)
        {
            fileName = getFileName(fileName);
            int index = fileName.LastIndexOf('.');
            // A leading dot does not count as an extension, so ".profile" returns null, and
            // "a.tar.gz" returns "gz".
            if (index > 0)
            {
                return fileName.Substring(index + 1);
            }
            return null;
        }

        /**
        * Takes the input file and preserved the structure when saving it to the output.
        * @param inputDir the original input directory
        * @param file the file that needs to move
        * @param outputDir the output directory
        * @param extension the file extension
        * @return
        */
        public static java.io.File getOutputFile(java.io.File originalInputDir, java.io.File @file, java.io.File outputDir, string extension)
        {
            string relativePath = getRelativePath(originalInputDir, @file);
            // When the input is the original input itself, so the relative path is empty, and the
            // output path does not exist as a folder but has a dot in its name, it is taken as the
            // exact output file name.
            if (relativePath == "" && !outputDir.isDirectory())
            {
                string outputName = outputDir.getName();
                if (outputName.Contains("."))
                {
                    return outputDir;
                }
            }
            // The input's folder structure relative to originalInputDir is rebuilt under
            // outputDir; only the file's base name is changed.
            java.io.File parent = new java.io.File(outputDir, relativePath).getParentFile();

            // The extension is appended exactly as given, so it needs to include its own leading
            // dot.
            return new java.io.File(parent, new java.lang.StringBuilder().append(getFileNameWithoutExtension(@file.getName())).append(extension).toString());
        }

        public static bool isProEfeDual(string fileName)
        {
            // Case-sensitive: matches "I" followed by exactly two capital letters at the end, such
            // as "x.IAB".
            return java.lang.String.instancehelper_matches(fileName, ".*\\.I[A-Z]{2}");
        }

        public static bool isTaxFile(java.io.File @file)
        {
            return isTaxFile(@file.getName());
        }

        /**
        * Main entry point.
        *
        * @param args
        * @throws Exception
        */
        public static void main(string[] args)
        {
            java.lang.System.@out.println(discoverDirectories(new java.io.File("C:/perforce/fps/trunk/fs-tools/unicorn/ty12/target"), "fps-production-content.*", true));
            // args[0] is read without a length check, so calling with no arguments throws.
            if (args[0] == "-unzip")
            {
                java.io.File target = new java.io.File(args[1]).getCanonicalFile();
                log.info(new java.lang.StringBuilder().append("Unzipping: ").append(target).toString());
                // With two arguments the target is unzipped in place, or each .zip file directly
                // inside a folder is; with three, the third is the output location.
                if (args.Length == 2)
                {
                    if (target.isFile())
                    {
                        ZipUtil.unzipToDisk(target);
                    }
                    else if (target.isDirectory())
                    {
                        java.io.File[] children = target.listFiles();
                        foreach (java.io.File child in children)
                        {
                            if (child.isFile() && child.getName().ToLower().EndsWith(".zip", StringComparison.Ordinal))
                            {
                                log.info(new java.lang.StringBuilder().append("Unzipping: ").append(child).toString());
                                ZipUtil.unzipToDisk(child);
                            }
                        }
                    }
                }
                else if (args.Length == 3)
                {
                    ZipUtil.unzipToDisk(target, new java.io.File(args[2]));
                }
            }
        }

        /**
        * Performs a move of the file, usually pretty quicklyt.
        * @param fileFrom
        * @param fileTo
        * @return
        */
        public static bool move(java.io.File fileFrom, java.io.File fileTo)
        {
            // renameTo returns false on failure instead of throwing, and it may fail across file
            // systems.
            return fileFrom.renameTo(fileTo);
        }

        /**
        * converts a file with the given filename into a String[] of its lines.
        * @param fileName
        * @return
        * @throws IOException
        */
        public static string[] toStrings(string fileName)
        {
            return toStrings(new java.io.File(fileName));
        }

        /**
        * converts a File into a String.
        * @param file
        * @return
        */
        public static string toString(java.io.File @file)
        {
            string contents = null;
            java.io.BufferedReader reader = null;
            try
            {
                // The builder is sized by byte length, which is only an estimate of the character
                // count, and the cast needs the file to be smaller than 2 GB.
                java.lang.StringBuilder builder = new java.lang.StringBuilder((int)@file.length());
                reader = new java.io.BufferedReader(new java.io.FileReader(@file));
                char[] buffer = new char[BUFFER_SIZE];
                int read;
                while ((read = reader.read(buffer)) != -1)
                {
                    builder.append(buffer, 0, read);
                }
                contents = builder.toString();
            }
            catch (java.io.IOException e)
            {
                log.error(e);
            }
            finally
            {
                IOUtil.closeQuietly(reader);
            }
            return contents;
        }

        /**
        * converts a file with the given filename into a byte[].
        * @param fileName
        * @return
        * @throws IOException
        */
        public static byte[] readBytes(string fileName)
        {
            return toBytes(fileName);
        }

        /**
        * converts a file with the given filename into a List<String>.
        * @param file
        * @return
        * @throws IOException
        */
        public static java.util.List toStringList(string @file)
        {
            return toStringList(new java.io.File(@file));
        }

        /**
        * Attempts to load a file from the classpath as a string.  Returns null if the file isn't found.
        * @param filePath
        * @return
        * @throws IOException
        */
        public static string resourceToString(string filePath)
        {
            java.io.InputStream input = ikvm.runtime.Util.getClassFromTypeHandle(typeof(FileUtil).TypeHandle).getResourceAsStream(filePath);
            string contents = toString(input);
            IOUtil.closeQuietly(input);
            return contents;
        }

        /**
        * Attempts to load a file from the classpath as a byte[].  Returns null if the file isn't found.
        * @param filePath
        * @return
        * @throws IOException
        */
        public static byte[] resourceToBytes(string filePath)
        {
            java.io.InputStream input = ikvm.runtime.Util.getClassFromTypeHandle(typeof(FileUtil).TypeHandle).getResourceAsStream(filePath);
            byte[] contents = toBytes(input);
            IOUtil.closeQuietly(input);
            return contents;
        }

        /**
        * Repackages a zip file at the source level, using no compression at source, but does at destination.
        * @param zipped will be the original zipped payload
        * @return a byte array containing the zipped output.
        */
        public static byte[] repackageZipToLoc(byte[] zipped)
        {
            java.util.zip.ZipInputStream zipIn = null;
            java.io.ByteArrayInputStream bytesIn = null;
            java.io.ByteArrayOutputStream bytesOut = null;
            java.util.zip.ZipOutputStream zipOut = null;
            try
            {
                bytesIn = new java.io.ByteArrayInputStream(zipped);
                zipIn = new java.util.zip.ZipInputStream(bytesIn);
                bytesOut = new java.io.ByteArrayOutputStream();
                zipOut = new java.util.zip.ZipOutputStream(bytesOut);
                java.util.zip.ZipEntry entry = zipIn.getNextEntry();
                byte[] buffer = new byte[BUFFER_SIZE];

                while (entry != null)
                {
                    java.io.ByteArrayOutputStream entryBytes = new java.io.ByteArrayOutputStream();
                    int read;

                    // Reading stops at the first non-positive count, which marks the end of the
                    // current entry.
                    while ((read = zipIn.read(buffer)) > 0)
                    {
                        entryBytes.write(buffer, 0, read);
                    }
                    entryBytes.flush();
                    // The next entry header is read before the current entry is written, because
                    // getNextEntry closes the current entry in the input stream.
                    java.util.zip.ZipEntry next = zipIn.getNextEntry();
                    // The original ZipEntry is reused, so its name, time and other header fields
                    // carry over to the output entry. It is deflated anew, so the method is set and
                    // the compressed size read from the source is cleared.
                    entry.setMethod(java.util.zip.ZipEntry.DEFLATED);
                    entry.setCompressedSize(-1);
                    zipOut.putNextEntry(entry);
                    zipOut.write(entryBytes.toByteArray());
                    entryBytes.close();
                    entry = next;
                }
                // finish writes the central directory; without it the bytes taken from bytesOut
                // would not form a complete archive.
                zipOut.finish();
                zipOut.flush();
                return bytesOut.toByteArray();
            }
            finally
            {
                // Streams are closed outermost first, and each close is quiet so one failure does
                // not stop the others.
                IOUtil.closeQuietly(zipOut);
                IOUtil.closeQuietly(bytesOut);
                IOUtil.closeQuietly(zipIn);
                IOUtil.closeQuietly(bytesIn);
            }
        }

        /**
        * Converts windows-based path separators into unix-base separators.
        * Ex: ABC\XYZ\HAZ -> ABC/XYZ/HAZ
        * @param path the base path to convert
        * @return the converted path with proper separators.
        */
        public static string toUnix(string path)
        {
            return path.Replace("\\", "/");
        }

        /**
        * Writes a string to a file.
        * @param input
        * @param file
        */
        public static void writeString(string input, java.io.File @file)
        {
            // getBytes without arguments uses the platform's default encoding.
            writeBytes(java.lang.String.instancehelper_getBytes(input), @file);
        }

        /**
        * Writes a byte[] to a file, overwriting it.
        * @param bytes
        * @param fileName
        */
        public static void writeBytes(byte[] bytes, string fileName)
        {
            writeBytes(bytes, fileName, false);
        }

        /**
        * Writes a byte[]s to a File.
        * @param fileName
        * @param bytesArray
        * @throws IOException
        */
        public static void writeBytes(string fileName, params byte[][] bytesArray)
        {
            java.io.File target = new java.io.File(fileName);
            java.io.FileOutputStream fileOut = null;
            java.io.BufferedOutputStream bufferedOut = null;
            try
            {
                // Any existing file is truncated, and its parent folders are not created, unlike
                // the other writeBytes overloads.
                fileOut = new java.io.FileOutputStream(target);
                bufferedOut = new java.io.BufferedOutputStream(fileOut);
                foreach (byte[] bytes in bytesArray)
                {
                    bufferedOut.write(bytes);
                }
            }
            finally
            {
                IOUtil.closeQuietly(bufferedOut);
                IOUtil.closeQuietly(fileOut);
            }
        }

        /**
        * Renames a file or directory technically this is a move operation.
        * @param fileOrDir File or directory to rename
        * @param newName name to set
        * @return new File object or null if an error occurred
        */
        public static java.io.File rename(java.io.File fileOrDir, string newName)
        {
            // The new name is resolved within the same parent folder, so this renames the file in
            // place rather than moving it elsewhere.
            java.io.File renamed = new java.io.File(fileOrDir.getParentFile(), newName);
            if (fileOrDir.renameTo(renamed))
            {
                return renamed;
            }
            return null;
        }

        /**
        * Known file types, recognised by the leading bytes of their contents.
        */
        public sealed class FileType : java.lang.Enum
        {
            /// <summary>
            /// Constants are tested in declaration order by findFileType, so a type whose signature
            /// is a prefix of another's must come after it; TXT has no signature and acts as the
            /// fallback.
            /// </summary>
            public static readonly FileType ZIP = new FileType("ZIP", 0, "zip", new byte[] { 80, 75, 3, 4 });
            public static readonly FileType ZIP_CENTRAL_DIR = new FileType("ZIP_CENTRAL_DIR", 1, "zip", new byte[] { 80, 75, 1, 2 });
            public static readonly FileType GZIP = new FileType("GZIP", 2, "gzip", new byte[] { 31, 0x8B, 8, 0 });
            public static readonly FileType XML = new FileType("XML", 3, "xml", java.lang.String.instancehelper_getBytes("<?xml"));
            public static readonly FileType DOT_TAX = new FileType("DOT_TAX", 4, "tax", new byte[] { 0xC0, 69, 1, 100, 13 });
            public static readonly FileType PGP = new FileType("PGP", 5, "pgp", java.lang.String.instancehelper_getBytes("-----BEGIN PGP MESSAGE-----"));
            public static readonly FileType TXT = new FileType("TXT", 6, "txt", null);

            /// <summary>
            /// values() and valueOf() read this array, so a new constant must be added here as well
            /// as declared above, or lookups will not see it.
            /// </summary>
            private static readonly FileType[] all = { ZIP, ZIP_CENTRAL_DIR, GZIP, XML, DOT_TAX, PGP, TXT };

            private readonly string extension;
            private readonly byte[] signature;

            private FileType(string name, int ordinal, string extension, byte[] signature) : base(name, ordinal)
            {
                this.extension = extension;
                this.signature = signature;
            }

            public static FileType[] values()
            {
                // A copy is handed out so callers cannot reorder or replace the shared array that
                // decides detection order.
                return (FileType[])all.Clone();
            }

            public static FileType valueOf(string name)
            {
                foreach (FileType type in all)
                {
                    if (type.name() == name)
                    {
                        return type;
                    }
                }
                throw new java.lang.IllegalArgumentException("No enum constant FileUtil.FileType." + name);
            }

            public string getExtension()
            {
                return extension;
            }

            public byte[] getSignature()
            {
                return signature;
            }
        }
    }
}
