// Stand-in for the regex-based java.lang.String methods (matches, split, replaceFirst), via java.util.regex.Pattern.
using java.util.regex;

namespace java.lang
{
    public static partial class String
    {
        public static bool instancehelper_matches(string self, string regex)
        {
            return Pattern.compile(regex).matcher(regexReceiver(self)).matches();
        }

        /// <summary>
        /// Java's split: trailing empty strings are dropped, leading ones kept, except that a
        /// zero-width match at the very start gives no leading empty string.
        /// </summary>
        public static string[] instancehelper_split(string self, string regex)
        {
            Matcher m = Pattern.compile(regex).matcher(regexReceiver(self));
            global::System.Collections.Generic.List<string> parts = new global::System.Collections.Generic.List<string>();
            int index = 0;
            while (m.find())
            {
                if (m.end() == 0)
                {
                    continue;
                }
                parts.Add(self.Substring(index, m.start() - index));
                index = m.end();
            }
            if (index == 0)
            {
                return new string[] { self };
            }
            parts.Add(self.Substring(index));
            int size = parts.Count;
            while (size > 0 && parts[size - 1].Length == 0)
            {
                size--;
            }
            return parts.GetRange(0, size).ToArray();
        }

        public static string instancehelper_replaceFirst(string self, string regex, string replacement)
        {
            return Pattern.compile(regex).matcher(regexReceiver(self)).replaceFirst(replacement);
        }

        private static string regexReceiver(string self)
        {
            if (self == null)
            {
                throw new NullPointerException();
            }
            return self;
        }
    }
}
