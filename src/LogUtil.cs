/*
 * Marks text by wrapping it in "|" delimiters and later strips every marked span from a message.
 * removePii pairs the delimiters from left to right and deletes each pair together with the text
 * between them.
 */
using java.util;
using String = java.lang.String;
using StringBuilder = java.lang.StringBuilder;

namespace com.intuit.cg.fs.common
{
    public class LogUtil
    {
        private const string PII_DELIM = "|";

        private const string ESCAPE_DELIM = "\\";

        public LogUtil()
        {
        }

        public static string encodePii(string message)
        {
            return new StringBuilder().append("|").append(message).append("|").toString();
        }

        /// <summary>
        /// Removes each span with its delimiters, so "a|x|b|y|c" becomes "abc". An unpaired final
        /// "|" stays. Spans are regex-quoted before replaceFirst because "|" is a regex operator.
        /// </summary>
        public static string removePii(string message)
        {
            ArrayList arrayList = new ArrayList();
            int num = -1;
            for (int i = 0; i < String.instancehelper_length(message); i++)
            {
                if (String.instancehelper_charAt(message, i) == String.instancehelper_charAt("|", 0))
                {
                    if (num == -1)
                    {
                        num = i;
                        continue;
                    }
                    arrayList.add(java.util.regex.Pattern.quote(String.instancehelper_substring(message, num, i + 1)));
                    num = -1;
                }
            }
            Iterator it = arrayList.iterator();
            while (it.hasNext())
            {
                string text = (string) it.next();
                message = String.instancehelper_replaceFirst(message, text, "");
            }
            return message;
        }
    }
}
