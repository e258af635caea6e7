// Stand-in for java.lang.StringBuilder and StringBuffer over System.Text.StringBuilder, with Java's text for each appended value.
using System.Globalization;

namespace java.lang
{
    public sealed class StringBuilder : Object
    {
        private readonly global::System.Text.StringBuilder sb;

        public StringBuilder()
        {
            sb = new global::System.Text.StringBuilder();
        }

        public StringBuilder(int capacity)
        {
            // A negative capacity throws .NET's ArgumentOutOfRangeException here, where Java
            // throws NegativeArraySizeException.
            sb = new global::System.Text.StringBuilder(capacity);
        }

        public StringBuilder(string str)
        {
            if (str == null)
            {
                throw new NullPointerException();
            }
            sb = new global::System.Text.StringBuilder(str);
        }

        public StringBuilder append(string str)
        {
            sb.Append(str ?? "null");
            return this;
        }

        public StringBuilder append(object obj)
        {
            sb.Append(obj == null ? "null" : Object.instancehelper_toString(obj));
            return this;
        }

        public StringBuilder append(char c)
        {
            sb.Append(c);
            return this;
        }

        public StringBuilder append(int i)
        {
            sb.Append(i.ToString(CultureInfo.InvariantCulture));
            return this;
        }

        public StringBuilder append(long l)
        {
            sb.Append(l.ToString(CultureInfo.InvariantCulture));
            return this;
        }

        public StringBuilder append(double d)
        {
            sb.Append(Double.toString(d));
            return this;
        }

        public StringBuilder append(char[] str, int offset, int len)
        {
            if (str == null)
            {
                throw new NullPointerException();
            }
            if (offset < 0 || len < 0 || offset > str.Length - len)
            {
                throw new IndexOutOfBoundsException("offset " + offset + ", count " + len + ", length " + str.Length);
            }
            sb.Append(str, offset, len);
            return this;
        }

        public StringBuilder insert(int offset, string str)
        {
            if (offset < 0 || offset > sb.Length)
            {
                throw new StringIndexOutOfBoundsException("offset " + offset + ", length " + sb.Length);
            }
            sb.Insert(offset, str ?? "null");
            return this;
        }

        /// <summary>Removes start to end (exclusive); an end past the length is cut to the length.</summary>
        public StringBuilder delete(int start, int end)
        {
            end = global::System.Math.Min(end, sb.Length);
            if (start < 0 || start > end)
            {
                throw new StringIndexOutOfBoundsException("start " + start + ", end " + end + ", length " + sb.Length);
            }
            sb.Remove(start, end - start);
            return this;
        }

        public override string toString()
        {
            return sb.ToString();
        }
    }

    /// <summary>
    /// No method here takes a lock, unlike Java's StringBuffer, whose methods are synchronized, so
    /// an instance shared across threads needs outside locking.
    /// </summary>
    public sealed class StringBuffer : Object
    {
        private readonly global::System.Text.StringBuilder sb;

        public StringBuffer()
        {
            sb = new global::System.Text.StringBuilder();
        }

        public StringBuffer(string str)
        {
            if (str == null)
            {
                throw new NullPointerException();
            }
            sb = new global::System.Text.StringBuilder(str);
        }

        public StringBuffer append(string str)
        {
            sb.Append(str ?? "null");
            return this;
        }

        public StringBuffer append(char c)
        {
            sb.Append(c);
            return this;
        }

        public override string toString()
        {
            return sb.ToString();
        }
    }
}
