// Stand-in for java.util.Comparator and its default methods (IKVM puts them in a nested __DefaultMethods class).
using java.lang;
using java.util.function;

namespace java.util
{
    public interface Comparator
    {
        int compare(object o1, object o2);

        bool equals(object obj);

        public static class __DefaultMethods
        {
            public static Comparator reversed(Comparator self)
            {
                return new Combined(self, null, true);
            }

            public static Comparator thenComparing(Comparator self, Comparator other)
            {
                if (other == null)
                {
                    throw new NullPointerException();
                }
                return new Combined(self, other, false);
            }

            public static Comparator thenComparing(Comparator self, Function keyExtractor, Comparator keyComparator)
            {
                if (keyComparator == null)
                {
                    throw new NullPointerException();
                }
                return byKey(self, keyExtractor, (a, b) => keyComparator.compare(keyExtractor.apply(a), keyExtractor.apply(b)));
            }

            public static Comparator thenComparing(Comparator self, Function keyExtractor)
            {
                return byKey(self, keyExtractor, (a, b) => compareComparables(keyExtractor.apply(a), keyExtractor.apply(b)));
            }

            public static Comparator thenComparingInt(Comparator self, ToIntFunction keyExtractor)
            {
                return byKey(self, keyExtractor, (a, b) => keyExtractor.applyAsInt(a).CompareTo(keyExtractor.applyAsInt(b)));
            }

            public static Comparator thenComparingLong(Comparator self, ToLongFunction keyExtractor)
            {
                return byKey(self, keyExtractor, (a, b) => keyExtractor.applyAsLong(a).CompareTo(keyExtractor.applyAsLong(b)));
            }

            /// <summary>As Java's Double.compare: -0.0 before 0.0, NaN after everything.</summary>
            public static Comparator thenComparingDouble(Comparator self, ToDoubleFunction keyExtractor)
            {
                global::System.Func<double, long> bits = d => double.IsNaN(d) ? 0x7ff8000000000000L : global::System.BitConverter.DoubleToInt64Bits(d);
                return byKey(self, keyExtractor, (a, b) =>
                {
                    double x = keyExtractor.applyAsDouble(a), y = keyExtractor.applyAsDouble(b);
                    return x < y ? -1 : x > y ? 1 : bits(x).CompareTo(bits(y));
                });
            }

            private static Comparator byKey(Comparator self, object keyExtractor, global::System.Func<object, object, int> compare)
            {
                if (keyExtractor == null)
                {
                    throw new NullPointerException();
                }
                return new Combined(self, new Keys(compare), false);
            }

            /// <summary>Comparable keys as Java compares them: strings char by char, numbers by value.</summary>
            private static int compareComparables(object a, object b)
            {
                if (a == null || b == null)
                {
                    throw new NullPointerException();
                }
                if (a is string s)
                {
                    return string.CompareOrdinal(s, (string)b);
                }
                // A key that is not IComparable, or a b of another type than a string or Long a,
                // fails a cast with InvalidCastException, where Java throws ClassCastException.
                return a is Long l ? l.compareTo((Long)b) : ((global::System.IComparable)a).CompareTo(b);
            }

            private sealed class Keys : Object, Comparator
            {
                private readonly global::System.Func<object, object, int> compareKeys;

                internal Keys(global::System.Func<object, object, int> compareKeys)
                {
                    this.compareKeys = compareKeys;
                }

                public int compare(object o1, object o2)
                {
                    return compareKeys(o1, o2);
                }
            }

            /// <summary>first, reversed when asked, then next on ties.</summary>
            private sealed class Combined : Object, Comparator
            {
                private readonly Comparator first;

                private readonly Comparator next;

                private readonly bool reverse;

                internal Combined(Comparator first, Comparator next, bool reverse)
                {
                    this.first = first;
                    this.next = next;
                    this.reverse = reverse;
                }

                public int compare(object o1, object o2)
                {
                    int r = reverse ? first.compare(o2, o1) : first.compare(o1, o2);
                    return r != 0 || next == null ? r : next.compare(o1, o2);
                }
            }
        }
    }
}
