// Stand-in for java.util.regex.Pattern, Matcher and PatternSyntaxException: Java's regex dialect translated to .NET Regex.
using System.Text.RegularExpressions;
using java.lang;

namespace java.util.regex
{
    public sealed class Pattern : Object
    {
        private const RegexOptions Options = RegexOptions.CultureInvariant;

        private readonly string source;

        internal readonly Regex regex;

        private Regex whole;

        private Pattern(string source)
        {
            this.source = source;
            string translated = translate(source);
            try
            {
                regex = new Regex(translated, Options);
            }
            catch (System.ArgumentException e)
            {
                throw new PatternSyntaxException(e.Message, source, -1);
            }
        }

        public static Pattern compile(string regex)
        {
            if (regex == null)
            {
                throw new NullPointerException();
            }
            return new Pattern(regex);
        }

        /// <summary>Java's literal form \Q...\E; an "\E" inside s is closed, emitted as \\E and reopened.</summary>
        public static string quote(string s)
        {
            return "\\Q" + s.Replace("\\E", "\\E\\\\E\\Q") + "\\E";
        }

        public Matcher matcher(CharSequence input)
        {
            return new Matcher(this, Object.instancehelper_toString(input.ToObject()));
        }

        public override string toString()
        {
            return source;
        }

        /// <summary>The same regex anchored at both ends, for matches().</summary>
        internal Regex wholeRegex()
        {
            if (whole == null)
            {
                whole = new Regex("\\A(?:" + regex + ")\\z", Options);
            }
            return whole;
        }

        /// <summary>
        /// Rewrites the Java-only parts of the dialect: \Q...\E quoting, and the ASCII-only \w \d \s
        /// (and their negations), outside and inside character classes.
        /// </summary>
        private static string translate(string regex)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            bool inClass = false;
            for (int i = 0; i < regex.Length; i++)
            {
                char c = regex[i];
                if (c == '\\' && i + 1 < regex.Length)
                {
                    char n = regex[++i];
                    if (n == 'Q')
                    {
                        int end = regex.IndexOf("\\E", i + 1, System.StringComparison.Ordinal);
                        string literal = end < 0 ? regex.Substring(i + 1) : regex.Substring(i + 1, end - i - 1);
                        // Each quoted char becomes a \uXXXX escape, which reads as that char inside or outside a class.
                        foreach (char q in literal)
                        {
                            sb.Append("\\u").Append(((int)q).ToString("X4"));
                        }
                        i = end < 0 ? regex.Length : end + 1;
                        continue;
                    }
                    sb.Append(shorthand(n, inClass) ?? "\\" + n);
                    continue;
                }
                sb.Append(c);
                if (c == '[' && !inClass)
                {
                    inClass = true;
                    // A "]" right after "[" or "[^" is a literal member, not the end of the class.
                    if (i + 1 < regex.Length && regex[i + 1] == '^')
                    {
                        sb.Append(regex[++i]);
                    }
                    if (i + 1 < regex.Length && regex[i + 1] == ']')
                    {
                        sb.Append("\\]");
                        i++;
                    }
                }
                else if (c == ']' && inClass)
                {
                    inClass = false;
                }
            }
            return sb.ToString();
        }

        private static string shorthand(char n, bool inClass)
        {
            string members;
            switch (n)
            {
                case 'w':
                    members = "a-zA-Z_0-9";
                    break;
                case 'd':
                    members = "0-9";
                    break;
                case 's':
                    members = " \\t\\n\\x0B\\f\\r";
                    break;
                case 'W':
                    return inClass ? "\\u0000-\\u002F\\u003A-\\u0040\\u005B-\\u005E\\u0060\\u007B-\\uFFFF" : "[^a-zA-Z_0-9]";
                case 'D':
                    return inClass ? "\\u0000-\\u002F\\u003A-\\uFFFF" : "[^0-9]";
                case 'S':
                    return inClass ? "\\u0000-\\u0008\\u000E-\\u001F\\u0021-\\uFFFF" : "[^ \\t\\n\\x0B\\f\\r]";
                default:
                    return null;
            }
            return inClass ? members : "[" + members + "]";
        }
    }

    public sealed class Matcher : Object
    {
        private readonly Pattern pattern;

        private readonly string text;

        private Match match;

        internal Matcher(Pattern pattern, string text)
        {
            this.pattern = pattern;
            this.text = text;
        }

        /// <summary>True when the whole input matches.</summary>
        public bool matches()
        {
            match = pattern.wholeRegex().Match(text);
            return match.Success;
        }

        /// <summary>The next match after the previous one (an empty match moves on by one char).</summary>
        public bool find()
        {
            match = match == null ? pattern.regex.Match(text) : match.NextMatch();
            return match.Success;
        }

        public int start()
        {
            return current().Index;
        }

        public int end()
        {
            Match m = current();
            return m.Index + m.Length;
        }

        /// <summary>The text of group n, or null when the group took no part in the match.</summary>
        public string group(int n)
        {
            Match m = current();
            if (n < 0 || n >= m.Groups.Count)
            {
                throw new IndexOutOfBoundsException("No group " + n);
            }
            return m.Groups[n].Success ? m.Groups[n].Value : null;
        }

        private Match current()
        {
            if (match == null || !match.Success)
            {
                throw new IllegalStateException("No match available");
            }
            return match;
        }

        /// <summary>The input with its first match replaced; the replacement is inserted as given (the one caller passes "").</summary>
        internal string replaceFirst(string replacement)
        {
            if (replacement == null)
            {
                throw new NullPointerException("replacement");
            }
            if (!find())
            {
                return text;
            }
            return new System.Text.StringBuilder(text, 0, match.Index, text.Length).Append(replacement)
                .Append(text, match.Index + match.Length, text.Length - match.Index - match.Length).ToString();
        }
    }

    public class PatternSyntaxException : IllegalArgumentException
    {
        public PatternSyntaxException(string desc, string regex, int index)
            : base(desc + (index >= 0 ? " near index " + index : "") + "\n" + regex)
        {
        }
    }
}
