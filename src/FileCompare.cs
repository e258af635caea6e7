/*
 * Orders File objects in one of three ways, chosen by the SortType given to the constructor. By
 * name, directories go after plain files and names compare ignoring case. By date, files compare
 * by last-modified time, oldest first or newest first. The raw Comparator overload casts both
 * arguments to File and forwards to the typed compare, and the other Comparator methods pass this
 * instance on to the interface's shared defaults.
 */
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using java.util.function;

namespace com.intuit.cg.fs.common
{
	public class FileCompare : Object, Comparator
	{
		public sealed class SortType : Enum
		{
			public static readonly SortType BY_NAME;

			public static readonly SortType BY_ASENDING_DATE;

			public static readonly SortType BY_DESCENDING_DATE;

			private static readonly SortType[] allValues;

			private SortType(string name, int ordinal)
				: base(name, ordinal)
			{
			}

			static SortType()
			{
				FileCompare.SortType.BY_NAME = new FileCompare.SortType("BY_NAME", 0);
				FileCompare.SortType.BY_ASENDING_DATE = new FileCompare.SortType("BY_ASENDING_DATE", 1);
				FileCompare.SortType.BY_DESCENDING_DATE = new FileCompare.SortType("BY_DESCENDING_DATE", 2);
				FileCompare.SortType.allValues = new FileCompare.SortType[]
				{
					FileCompare.SortType.BY_NAME,
					FileCompare.SortType.BY_ASENDING_DATE,
					FileCompare.SortType.BY_DESCENDING_DATE
				};
			}

			public static SortType[] values()
			{
				// Returns a copy so callers can't change the array that values() relies on.
				return (SortType[])FileCompare.SortType.allValues.Clone();
			}

			public static SortType valueOf(string name)
			{
				return (FileCompare.SortType)Enum.valueOf(ClassLiteral<FileCompare.SortType>.Value, name);
			}
		}

		/// <summary>
		/// Fixed at construction and read on every compare call.
		/// </summary>
		private FileCompare.SortType type;

		public virtual int compare(File filea, File fileb)
		{
			if (this.type.equals(FileCompare.SortType.BY_NAME))
			{
				// A directory against a plain file gives 1, so directories sort after files
				// whatever their names.
				if (filea.isDirectory() && !fileb.isDirectory())
				{
					return 1;
				}
				if (!filea.isDirectory() && fileb.isDirectory())
				{
					return -1;
				}
				// For two files or two directories, "b.txt" sorts before "C.txt" because case is
				// ignored.
				return String.instancehelper_compareToIgnoreCase(filea.getName(), fileb.getName());
			}
			if (this.type.equals(FileCompare.SortType.BY_ASENDING_DATE))
			{
				// Boxing both times lets Long.compareTo return -1, 0 or 1 without the overflow a
				// subtraction of two longs could cause.
				return new Long(filea.lastModified()).compareTo(Long.valueOf(fileb.lastModified()));
			}
			if (this.type.equals(FileCompare.SortType.BY_DESCENDING_DATE))
			{
				// Operands are swapped from the ascending case, so newer files come first.
				return new Long(fileb.lastModified()).compareTo(Long.valueOf(filea.lastModified()));
			}
			return 0;
		}

		public FileCompare(FileCompare.SortType type)
		{
			this.type = null;
			this.type = type;
		}

		public virtual int compare(object obj1, object obj2)
		{
			// Arguments that are not File objects make the cast throw.
			return this.compare((File)obj1, (File)obj2);
		}

		public virtual Comparator thenComparing(Comparator other)
		{
			return Comparator.__DefaultMethods.thenComparing(this, other);
		}

		public virtual Comparator reversed()
		{
			return Comparator.__DefaultMethods.reversed(this);
		}

		public virtual Comparator thenComparing(Function keyExtractor, Comparator keyComparator)
		{
			return Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
		}

		public virtual Comparator thenComparing(Function keyExtractor)
		{
			return Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
		}

		public virtual Comparator thenComparingInt(ToIntFunction keyExtractor)
		{
			return Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
		}

		public virtual Comparator thenComparingLong(ToLongFunction keyExtractor)
		{
			return Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
		}

		public virtual Comparator thenComparingDouble(ToDoubleFunction keyExtractor)
		{
			return Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
		}

		/// <summary>
		/// Equality is plain object identity.
		/// </summary>
		bool Comparator.equals(object obj)
		{
			return Object.instancehelper_equals(this, obj);
		}
	}
}
