/*
 * Turns command-line style arguments into a map of key to value. One or two leading dashes are
 * stripped, and text before the first "=" becomes the key while the rest becomes the value. A
 * value of "null" in any letter case is stored as a real null, and an argument without "=" gets an
 * empty value.
 */
using java.lang;
using java.util;

namespace com.intuit.cg.fs.common
{
	public class ArgumentUtil : Object
	{
		public ArgumentUtil()
		{
		}

		public static Map parseArgs(string[] args)
		{
			HashMap hashMap = new HashMap();
			string[] array = args;
			int num = array.Length;
			int i = 0;
			while (i < num)
			{
				string text = array[i];
				// Null entries are skipped rather than added as keys.
				if (text != null)
				{
					if (String.instancehelper_startsWith(text, "--"))
					{
						text = String.instancehelper_substring(text, 2);
					}
					if (String.instancehelper_startsWith(text, "-"))
					{
						text = String.instancehelper_substring(text, 1);
					}
					if (String.instancehelper_contains(text, "="))
					{
						// Splits at the first "=", so "a=b=c" gives key "a" and value "b=c".
						string key = StringUtil.substringBefore(text, "=");
						string value = StringUtil.substringAfter(text, "=");
						if (String.instancehelper_equalsIgnoreCase(value, "null"))
						{
							value = null;
						}
						// A repeated key overwrites the earlier value.
						hashMap.put(key, value);
					}
					else
					{
						hashMap.put(text, "");
					}
				}
				i++;
			}
			return hashMap;
		}
	}
}
