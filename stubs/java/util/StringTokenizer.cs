// Stand-in for java.util.StringTokenizer and java.util.NoSuchElementException.
using System.Collections.Generic;
using java.lang;

namespace java.util
{
    /// <summary>Splits on any of the delimiter chars, skipping empty tokens; with returnDelims each delimiter is a token too.</summary>
    public class StringTokenizer : Object
    {
        private readonly List<string> tokens = new List<string>();

        private int position;

        public StringTokenizer(string str, string delim) : this(str, delim, false)
        {
        }

        public StringTokenizer(string str, string delim, bool returnDelims)
        {
            if (str == null)
            {
                throw new NullPointerException();
            }
            int start = 0;
            // All tokens are cut here, so a null delim throws in the constructor when str is not
            // empty; Java's constructor accepts it.
            for (int i = 0; i <= str.Length; i++)
            {
                if (i == str.Length || delim.IndexOf(str[i]) >= 0)
                {
                    if (i > start)
                    {
                        tokens.Add(str.Substring(start, i - start));
                    }
                    if (i < str.Length && returnDelims)
                    {
                        tokens.Add(str.Substring(i, 1));
                    }
                    start = i + 1;
                }
            }
        }

        public virtual string nextToken()
        {
            if (position >= tokens.Count)
            {
                throw new NoSuchElementException();
            }
            return tokens[position++];
        }

        public virtual int countTokens()
        {
            return tokens.Count - position;
        }
    }

    public class NoSuchElementException : RuntimeException
    {
        public NoSuchElementException()
        {
        }
    }
}
