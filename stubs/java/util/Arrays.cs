// Stand-in for java.util.Arrays (asList, a stable sort with a Comparator, equals of byte arrays).
using System.Collections.Generic;
using System.Linq;
using java.lang;

namespace java.util
{
    public class Arrays : Object
    {
        private Arrays()
        {
        }

        /// <summary>A list holding the given elements (a copy, not Java's fixed-size view).</summary>
        public static List asList(params object[] a)
        {
            if (a == null)
            {
                throw new NullPointerException();
            }
            ArrayList list = new ArrayList(a.Length);
            list.list.AddRange(a);
            return list;
        }

        /// <summary>Stable like Java's merge sort: LINQ OrderBy keeps the order of equal elements.</summary>
        public static void sort(object[] a, Comparator c)
        {
            object[] sorted = a.OrderBy(o => o, Comparer<object>.Create(c.compare)).ToArray();
            for (int i = 0; i < sorted.Length; i++)
            {
                a[i] = sorted[i];
            }
        }

        public static bool equals(byte[] a, byte[] a2)
        {
            if (a == null || a2 == null)
            {
                return a == a2;
            }
            return a.SequenceEqual(a2);
        }
    }
}
