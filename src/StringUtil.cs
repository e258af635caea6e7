/*
 * Static string helpers for joining, splitting, cutting substrings and padding with spaces. The
 * substring helpers return null when the marker is missing, and substringBetween chains two of
 * them. The space helpers take a slice of a fixed string of spaces and fall back to a loop for
 * longer runs.
 */
using java.lang;
using java.util;
using java.util.regex;

namespace com.intuit.cg.fs.common
{
	public class StringUtil : Object
	{
		/// <summary>
		/// Source for the spaces helper, which slices it to save building short runs one character
		/// at a time.
		/// </summary>
		private const string SPACES = "                                                                                                                        ";

		private static int MAX_SPACES;

		/// <summary>
		/// Blanks each match but keeps the length, so positions in the result line up with the
		/// input; "a12b" with pattern "\d+" gives "a  b".
		/// </summary>
		public static string replaceWithSpaces(string input, Pattern pattern)
		{
			Matcher matcher = pattern.matcher(input);
			StringBuffer stringBuffer = new StringBuffer();
			int num = 0;
			while (matcher.find())
			{
				// Copies the unmatched text between the previous match and this one.
				stringBuffer.append(String.instancehelper_substring(input, num, matcher.start()));
				stringBuffer.append(spaces(matcher.end() - matcher.start()));
				num = matcher.end();
			}
			// Appends whatever follows the last match, or the whole input when nothing matched.
			stringBuffer.append(String.instancehelper_substring(input, num, String.instancehelper_length(input)));
			return stringBuffer.toString();
		}

		public StringUtil()
		{
		}

		public static string replaceWithSpaces(string input, string regex)
		{
			return replaceWithSpaces(input, Pattern.compile(regex));
		}

		public static string join(List strings, string delimiter)
		{
			// A null or empty list gives "", not null.
			if (strings == null || strings.size() == 0)
			{
				return "";
			}
			StringBuffer stringBuffer = new StringBuffer((string)strings.get(0));
			for (int i = 1; i < strings.size(); i++)
			{
				stringBuffer.append(delimiter).append((string)strings.get(i));
			}
			return stringBuffer.toString();
		}

		public static string join(string[] strings, string delimiter)
		{
			if (strings == null || strings.Length == 0)
			{
				return "";
			}
			StringBuffer stringBuffer = new StringBuffer(strings[0]);
			for (int i = 1; i < strings.Length; i++)
			{
				stringBuffer.append(delimiter).append(strings[i]);
			}
			return stringBuffer.toString();
		}

		/// <summary>
		/// Text with any comma is split on commas and the spaces around them, so "a , b c" gives
		/// "a" and "b c". Otherwise it splits on runs of whitespace, so "a  b" gives "a" and "b".
		/// </summary>
		public static List split(string @string)
		{
			if (@string == null)
			{
				return null;
			}
			ArrayList arrayList = new ArrayList();
			if (String.instancehelper_contains(@string, ","))
			{
				string[] array = String.instancehelper_split(@string, "\\s*,\\s*");
				int i = 0;
				int num = array.Length;
				while (i < num)
				{
					string item = array[i];
					arrayList.add(item);
					i++;
				}
			}
			else
			{
				// Java's split keeps a leading empty string but drops trailing ones, so " a b"
				// gives "", "a" and "b".
				string[] array = String.instancehelper_split(@string, "\\s+");
				int i = 0;
				int num = array.Length;
				while (i < num)
				{
					string item = array[i];
					arrayList.add(item);
					i++;
				}
			}
			return arrayList;
		}

		public static string concat(string[] strings, string appender)
		{
			// Unlike join, a null array gives null while an empty one gives "".
			if (strings == null)
			{
				return null;
			}
			if (strings.Length == 0)
			{
				return "";
			}
			StringBuffer stringBuffer = new StringBuffer();
			// Puts the separator after every element but the last, which is appended alone below.
			for (int i = 0; i < strings.Length - 1; i++)
			{
				stringBuffer.append(strings[i]).append(appender);
			}
			stringBuffer.append(strings[strings.Length - 1]);
			return stringBuffer.toString();
		}

		public static string toString(object[] array, string separator)
		{
			StringBuilder stringBuilder = new StringBuilder();
			if (array.Length > 0)
			{
				// The array must not be null, and there is no separator before the first element.
				stringBuilder.append(Object.instancehelper_toString(array[0]));
				for (int i = 1; i < array.Length; i++)
				{
					stringBuilder.append(separator).append(array[i]);
				}
			}
			return stringBuilder.toString();
		}

		/// <summary>
		/// Cuts at the last match: "a.b.c" with "." gives "c".
		/// </summary>
		public static string substringAfterLast(string myString, string afterThis)
		{
			int num = String.instancehelper_lastIndexOf(myString, afterThis);
			if (num < 0)
			{
				return null;
			}
			return String.instancehelper_substring(myString, num + String.instancehelper_length(afterThis));
		}

		/// <summary>
		/// Cuts at the first match: "a=b=c" with "=" gives "b=c".
		/// </summary>
		public static string substringAfter(string myString, string afterThis)
		{
			int num = String.instancehelper_indexOf(myString, afterThis);
			if (num < 0)
			{
				return null;
			}
			return String.instancehelper_substring(myString, num + String.instancehelper_length(afterThis));
		}

		public static string substringBeforeLast(string myString, string beforeThis)
		{
			int num = String.instancehelper_lastIndexOf(myString, beforeThis);
			if (num < 0)
			{
				return null;
			}
			return String.instancehelper_substring(myString, 0, num);
		}

		/// <summary>
		/// "x[y]z" with "[" and "]" gives "y", and it gives null if either marker is missing after
		/// the cut.
		/// </summary>
		public static string substringBetween(string myString, string afterThis, string beforeThis)
		{
			myString = substringAfter(myString, afterThis);
			if (myString == null)
			{
				return null;
			}
			return substringBefore(myString, beforeThis);
		}

		public static string substringBefore(string myString, string beforeThis)
		{
			int num = String.instancehelper_indexOf(myString, beforeThis);
			if (num < 0)
			{
				return null;
			}
			return String.instancehelper_substring(myString, 0, num);
		}

		public static string quoteIfHasSpaces(string s)
		{
			// Only the space character triggers quoting; tabs don't.
			return !String.instancehelper_contains(s, " ") ? s : new StringBuilder().append("\"").append(s).append("\"").toString();
		}

		/// <summary>
		/// Entries come out in the map's iteration order; {a=1, b=2} with "=" and ", " gives "a=1,
		/// b=2".
		/// </summary>
		public static string mapToString(Map map, string keyValueSep, string entrySep)
		{
			if (map == null || map.size() == 0)
			{
				return "";
			}
			StringBuilder stringBuilder = new StringBuilder();
			Iterator iterator = map.entrySet().iterator();
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				stringBuilder.append(entrySep).append(entry.getKey()).append(keyValueSep).append(entry.getValue());
			}
			// Every entry was written with a leading separator, so removing the first one leaves
			// separators only between entries.
			stringBuilder.delete(0, String.instancehelper_length(entrySep));
			return stringBuilder.toString();
		}

		static StringUtil()
		{
			MAX_SPACES = String.instancehelper_length(SPACES);
		}

		public static string spaces(int length)
		{
			// Longer runs are built one character at a time, while a negative length makes the
			// substring call throw.
			if (length > MAX_SPACES)
			{
				return repeatingCharacter(' ', length);
			}
			return String.instancehelper_substring(SPACES, 0, length);
		}

		public static string repeatingCharacter(char c, int length)
		{
			StringBuffer stringBuffer = new StringBuffer();
			for (int i = 0; i < length; i++)
			{
				stringBuffer.append(c);
			}
			return stringBuffer.toString();
		}
	}
}
