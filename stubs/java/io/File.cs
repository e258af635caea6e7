// Stand-in for java.io.File over System.IO: a normalized path string, equal by path, false instead of exceptions.
using System;
using System.IO;
using System.Text;
using NetFile = System.IO.File;

namespace java.io
{
    public class File : java.lang.Object
    {
        public static readonly char separatorChar = Path.DirectorySeparatorChar;

        public static readonly string separator = separatorChar.ToString();

        internal readonly string path;

        public File(string pathname)
        {
            if (pathname == null)
            {
                throw new java.lang.NullPointerException();
            }
            path = normalize(pathname);
        }

        /// <summary>The child is appended to the parent even when it starts with a separator, as in Java.</summary>
        public File(File parent, string child)
        {
            if (child == null)
            {
                throw new java.lang.NullPointerException();
            }
            path = normalize(parent == null ? child : parent.path + separator + child);
        }

        /// <summary>Java's form: '/' taken as the separator, duplicate and trailing separators removed.</summary>
        private static string normalize(string p)
        {
            if (separatorChar != '/')
            {
                p = p.Replace('/', separatorChar);
            }
            StringBuilder sb = new StringBuilder(p.Length);
            foreach (char c in p)
            {
                // Runs of separators collapse everywhere, a leading pair included, so a Windows
                // UNC path such as \\server\share keeps one backslash in front, unlike Java, which
                // keeps the UNC prefix.
                if (c != separatorChar || sb.Length == 0 || sb[sb.Length - 1] != separatorChar)
                {
                    sb.Append(c);
                }
            }
            if (sb.Length > rootLength(sb.ToString()) && sb[sb.Length - 1] == separatorChar)
            {
                sb.Length--;
            }
            return sb.ToString();
        }

        private static int rootLength(string p)
        {
            return Path.GetPathRoot(p)?.Length ?? 0;
        }

        private static bool isIOError(Exception e)
        {
            return IOErrors.IsIO(e) || e is ArgumentException || e is NotSupportedException;
        }

        public string getName()
        {
            return path.Substring(path.LastIndexOf(separatorChar) + 1);
        }

        public File getParentFile()
        {
            int root = rootLength(path);
            int index = path.LastIndexOf(separatorChar);
            if (index < root)
            {
                return root > 0 && path.Length > root ? new File(path.Substring(0, root)) : null;
            }
            return new File(path.Substring(0, index));
        }

        public string getAbsolutePath()
        {
            // On Windows a drive-relative path such as \foo is not fully qualified, so it is
            // appended to the current directory, unlike Java, which resolves it against the
            // current drive's root.
            return Path.IsPathFullyQualified(path) ? path : normalize(Directory.GetCurrentDirectory() + separator + path);
        }

        /// <summary>The absolute path with "." and ".." resolved and symbolic links followed.</summary>
        public string getCanonicalPath()
        {
            try
            {
                return canonical(Path.GetFullPath(getAbsolutePath()), 0);
            }
            catch (Exception e) when (isIOError(e))
            {
                throw IOErrors.Map(e);
            }
        }

        private static string canonical(string full, int depth)
        {
            string result = Path.GetPathRoot(full);
            string[] parts = full.Substring(result.Length).Split(separatorChar, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                string next = Path.Combine(result, parts[i]);
                string target = new FileInfo(next).LinkTarget;
                if (target != null && depth < 40)
                {
                    string rest = string.Join(separator, parts, i + 1, parts.Length - i - 1);
                    return canonical(Path.GetFullPath(Path.Combine(Path.GetFullPath(target, result), rest)), depth + 1);
                }
                result = next;
            }
            return normalize(result);
        }

        public File getCanonicalFile()
        {
            return new File(getCanonicalPath());
        }

        public bool exists()
        {
            return NetFile.Exists(path) || Directory.Exists(path);
        }

        public bool isFile()
        {
            return NetFile.Exists(path);
        }

        public bool isDirectory()
        {
            return Directory.Exists(path);
        }

        public long length()
        {
            try
            {
                return NetFile.Exists(path) ? new FileInfo(path).Length : 0L;
            }
            catch (Exception e) when (isIOError(e))
            {
                return 0L;
            }
        }

        public long lastModified()
        {
            try
            {
                return exists() ? new DateTimeOffset(NetFile.GetLastWriteTimeUtc(path)).ToUnixTimeMilliseconds() : 0L;
            }
            catch (Exception e) when (isIOError(e))
            {
                return 0L;
            }
        }

        /// <summary>Each child is new File(this, name), so it equals the File a caller builds the same way.</summary>
        public File[] listFiles()
        {
            try
            {
                if (!Directory.Exists(path))
                {
                    return null;
                }
                string[] entries = Directory.GetFileSystemEntries(path);
                File[] files = new File[entries.Length];
                for (int i = 0; i < entries.Length; i++)
                {
                    files[i] = new File(this, Path.GetFileName(entries[i]));
                }
                return files;
            }
            catch (Exception e) when (isIOError(e))
            {
                return null;
            }
        }

        public bool mkdir()
        {
            try
            {
                if (exists() || !Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(path))))
                {
                    return false;
                }
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception e) when (isIOError(e))
            {
                return false;
            }
        }

        public bool mkdirs()
        {
            try
            {
                if (exists())
                {
                    return false;
                }
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception e) when (isIOError(e))
            {
                return false;
            }
        }

        /// <summary>False if the file exists; IOException if it cannot be made, as when its folder is missing.</summary>
        public bool createNewFile()
        {
            if (exists())
            {
                return false;
            }
            try
            {
                new FileStream(path, FileMode.CreateNew, FileAccess.Write).Dispose();
                return true;
            }
            catch (Exception e) when (isIOError(e))
            {
                if (exists())
                {
                    return false;
                }
                // Other failures keep the .NET exception's message text rather than the wording
                // Java gives for the same error.
                throw e is DirectoryNotFoundException || e is ArgumentException
                    ? new IOException("No such file or directory")
                    : IOErrors.Map(e);
            }
        }

        /// <summary>False for a missing file, a folder that is not empty, or any failure.</summary>
        public bool delete()
        {
            try
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, false);
                    return true;
                }
                if (NetFile.Exists(path))
                {
                    NetFile.Delete(path);
                    return true;
                }
                return false;
            }
            catch (Exception e) when (isIOError(e))
            {
                return false;
            }
        }

        public bool renameTo(File dest)
        {
            if (dest == null)
            {
                throw new java.lang.NullPointerException();
            }
            try
            {
                if (Directory.Exists(path))
                {
                    Directory.Move(path, dest.path);
                    return true;
                }
                if (NetFile.Exists(path))
                {
                    NetFile.Move(path, dest.path, true);
                    return true;
                }
                return false;
            }
            catch (Exception e) when (isIOError(e))
            {
                return false;
            }
        }

        public override string toString()
        {
            return path;
        }

        public override bool equals(object obj)
        {
            // Paths compare case-sensitively on every platform, and hashCode hashes the path as
            // written, unlike Java on Windows, which ignores case in both.
            return obj is File other && other.path == path;
        }

        /// <summary>Java's: the path's String.hashCode xor 1234321.</summary>
        public override int hashCode()
        {
            int h = 0;
            foreach (char c in path)
            {
                h = unchecked(31 * h + c);
            }
            return h ^ 1234321;
        }
    }
}
