/*
 * Resolves filesystem locations and reads JVM system properties. A static initializer
 * canonicalizes the root directory and chooses a temp directory, which is "temp" under root on
 * Windows and java.io.tmpdir elsewhere. Both are published through read-only properties, and an
 * IOException leaves whichever was not yet resolved null. Property getters trim values and treat
 * blank or "NULL" values as absent; the multi-value getters split the result into a set. The class
 * also reports the local host name as an auth id and looks for a "target" folder up to two parent
 * levels above the working directory.
 */
using System;

namespace com.intuit.cg.fs.common
{
	using System.Runtime.CompilerServices;

	using HideFromJava = IKVM.Attributes.HideFromJavaAttribute;

	using InetAddress = java.net.InetAddress;
	using UnknownHostException = java.net.UnknownHostException;

	using File = java.io.File;
	using IOException = java.io.IOException;

	using Set = java.util.Set;
	using HashSet = java.util.HashSet;

	public class SystemUtil : Object
	{

		public const string FORMSET = "formset";
		public const string AGENCY = "agency";
		public const string FILE = "file";

		public static File ROOT_DIR
		{
			[HideFromJava]
			get
			{
				return rootDir;
			}
		}

		public static File TEMP_DIR
		{
			[HideFromJava]
			get
			{
				return tempDir;
			}
		}

		internal static File rootDir;
		internal static File tempDir;
		static SystemUtil()
		{
			// These locals shadow the properties and are copied to the fields after the try, so a
			// failure in the temp lookup still keeps a resolved root.
			File ROOT_DIR = null;
			File TEMP_DIR = null;
			try
			{
				ROOT_DIR = (new File("/")).getCanonicalFile();
				if (OSUtil.isWindows())
				{
					TEMP_DIR = (new File(ROOT_DIR, "temp")).getCanonicalFile();
				}
				else
				{
					TEMP_DIR = (new File(java.lang.System.getProperty("java.io.tmpdir"))).getCanonicalFile();
				}
			}
			catch (IOException e)
			{
				e.printStackTrace();
			}

			rootDir = ROOT_DIR;
			tempDir = TEMP_DIR;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Set getMultiValueProperty(string propName, bool makeUpperCase)
		{
			string value = getProperty(propName);
			// getProperty has already mapped unset, blank and "NULL" values to null.
			if (value == null)
			{
				return null;
			}

			if (makeUpperCase)
			{
				value = value.ToUpper();
			}

			return split(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getProperty(string prop)
		{
			string value = java.lang.System.getProperty(prop);
			if (value != null && !value.Trim().Equals("") && !value.ToUpper().Equals("NULL"))
			{
				return value.Trim();
			}

			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Set split(string a)
		{
			HashSet properties = new HashSet();
			if (a == null)
			{
				return null;
			}

			string[] substrings;
			// A comma takes priority over whitespace, so "a, b c" gives {"a", "b c"}, while "a  b"
			// gives {"a", "b"}; the HashSet drops duplicates.
			if (a.Contains(","))
			{
				substrings = java.lang.String.instancehelper_split(a, "\\s*,\\s*");

				foreach (string s in substrings)
				{
					properties.add(s);
				}
			}
			else
			{
				substrings = java.lang.String.instancehelper_split(a, "\\s+");

				foreach (string s in substrings)
				{
					properties.add(s);
				}
			}

			return properties;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Set getAgencyProperty()
		{
			return getMultiValueProperty(AGENCY, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Set getFormsetProperty()
		{
			return getMultiValueProperty(FORMSET, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Set getFileProperty()
		{
			return getMultiValueProperty(FILE, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getAuthId()
		{
			try
			{
				return InetAddress.getLocalHost().getHostName();
			}
			catch (UnknownHostException)
			{
			}

			// On failure this returns the literal text "null", so getAuthIdUrlParam produces
			// "&authid=null".
			return "null";
			}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getAuthIdUrlParam()
		{
			return "&authid=" + getAuthId();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static File getTargetFolder()
		{
			File folder = null;
			try
			{
				folder = (new File("./target")).getCanonicalFile();
			}
			catch (IOException)
			{
			}
			// A lookup that throws IOException leaves folder null, which moves on to the next one.
			if (folder == null || !folder.exists() || !folder.isDirectory())
			{
				try
				{
					folder = (new File("../target")).getCanonicalFile();
				}
				catch (IOException)
				{
				}
			}
			// The last candidate has no catch, so its IOException reaches the caller; it is also
			// returned without checking that it exists.
			if (folder == null || !folder.exists() || !folder.isDirectory())
			{
				folder = (new File("../../target")).getCanonicalFile();
			}
			return folder;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void main(string[] args)
		{
			// Prints only a fixed line to stderr.
			java.lang.System.err.println("foo");
		}
	}
}
