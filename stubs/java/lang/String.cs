// Stand-in for java.lang.String's instance methods (IKVM's static instancehelper_* over System.String): ordinal, invariant, UTF-8.
using System.Text;

namespace java.lang
{
    public static partial class String
    {
        /// <summary>The default charset: UTF-8; unencodable chars become '?', invalid bytes U+FFFD.</summary>
        private static readonly Encoding DefaultCharset = Encoding.GetEncoding(
            "utf-8", new EncoderReplacementFallback("?"), new DecoderReplacementFallback("\uFFFD"));

        private static string check(string s)
        {
            if (s == null)
            {
                throw new NullPointerException();
            }
            return s;
        }

        public static string newhelper(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new NullPointerException();
            }
            return DefaultCharset.GetString(bytes);
        }

        public static byte[] instancehelper_getBytes(string self)
        {
            return DefaultCharset.GetBytes(check(self));
        }

        public static int instancehelper_length(string self)
        {
            return check(self).Length;
        }

        public static bool instancehelper_isEmpty(string self)
        {
            return check(self).Length == 0;
        }

        public static char instancehelper_charAt(string self, int index)
        {
            if (index < 0 || index >= check(self).Length)
            {
                throw new StringIndexOutOfBoundsException("index " + index + ", length " + self.Length);
            }
            return self[index];
        }

        public static bool instancehelper_equals(string self, object obj)
        {
            return string.Equals(check(self), obj as string, global::System.StringComparison.Ordinal);
        }

        public static bool instancehelper_equalsIgnoreCase(string self, string other)
        {
            if (other == null || check(self).Length != other.Length)
            {
                return false;
            }
            for (int i = 0; i < self.Length; i++)
            {
                if (compareIgnoreCase(self[i], other[i]) != 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Java's rule: char by char, first through upper case, then through lower case.</summary>
        public static int instancehelper_compareToIgnoreCase(string self, string other)
        {
            int n = global::System.Math.Min(check(self).Length, check(other).Length);
            for (int i = 0; i < n; i++)
            {
                int c = compareIgnoreCase(self[i], other[i]);
                if (c != 0)
                {
                    return c;
                }
            }
            return self.Length - other.Length;
        }

        private static int compareIgnoreCase(char a, char b)
        {
            if (a == b)
            {
                return 0;
            }
            a = char.ToUpperInvariant(a);
            b = char.ToUpperInvariant(b);
            return a == b ? 0 : char.ToLowerInvariant(a) - char.ToLowerInvariant(b);
        }

        public static bool instancehelper_startsWith(string self, string prefix)
        {
            return check(self).StartsWith(check(prefix), global::System.StringComparison.Ordinal);
        }

        public static bool instancehelper_endsWith(string self, string suffix)
        {
            return check(self).EndsWith(check(suffix), global::System.StringComparison.Ordinal);
        }

        public static int instancehelper_indexOf(string self, string str)
        {
            return check(self).IndexOf(check(str), global::System.StringComparison.Ordinal);
        }

        public static int instancehelper_indexOf(string self, int ch)
        {
            string s = check(self);
            // A negative ch is cast to a char and searched for, and one above U+10FFFF makes
            // ConvertFromUtf32 throw, where Java's indexOf returns -1 in both cases.
            return ch <= 0xFFFF ? s.IndexOf((char)ch) : s.IndexOf(char.ConvertFromUtf32(ch), global::System.StringComparison.Ordinal);
        }

        public static int instancehelper_lastIndexOf(string self, string str)
        {
            return check(self).LastIndexOf(check(str), global::System.StringComparison.Ordinal);
        }

        public static string instancehelper_substring(string self, int beginIndex)
        {
            return instancehelper_substring(self, beginIndex, check(self).Length);
        }

        /// <summary>Java's substring: the second argument is an end index, not a length.</summary>
        public static string instancehelper_substring(string self, int beginIndex, int endIndex)
        {
            if (beginIndex < 0 || beginIndex > endIndex || endIndex > check(self).Length)
            {
                throw new StringIndexOutOfBoundsException(
                    "begin " + beginIndex + ", end " + endIndex + ", length " + self.Length);
            }
            return self.Substring(beginIndex, endIndex - beginIndex);
        }

        public static bool instancehelper_contains(string self, CharSequence s)
        {
            object text = s.ToObject();
            if (text == null)
            {
                throw new NullPointerException();
            }
            return check(self).Contains(Object.instancehelper_toString(text), global::System.StringComparison.Ordinal);
        }

        public static string instancehelper_replace(string self, char oldChar, char newChar)
        {
            return check(self).Replace(oldChar, newChar);
        }

        /// <summary>Removes the chars &lt;= U+0020 at both ends, and nothing else.</summary>
        public static string instancehelper_trim(string self)
        {
            int start = 0;
            int end = check(self).Length;
            while (start < end && self[start] <= ' ')
            {
                start++;
            }
            while (end > start && self[end - 1] <= ' ')
            {
                end--;
            }
            return self.Substring(start, end - start);
        }

        public static string instancehelper_toLowerCase(string self)
        {
            // Lower-casing here is char by char and invariant, so Greek final sigma is never
            // produced and the default locale is ignored, unlike Java's toLowerCase.
            return check(self).ToLowerInvariant();
        }

        public static string instancehelper_toUpperCase(string self)
        {
            // Upper-casing here is char by char, so "ß" stays as it is where Java's toUpperCase
            // gives "SS".
            return check(self).ToUpperInvariant();
        }
    }
}
