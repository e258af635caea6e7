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
                throw new UnsupportedOperationException("thenComparing(Function, Comparator)");
            }

            public static Comparator thenComparing(Comparator self, Function keyExtractor)
            {
                throw new UnsupportedOperationException("thenComparing(Function)");
            }

            public static Comparator thenComparingInt(Comparator self, ToIntFunction keyExtractor)
            {
                throw new UnsupportedOperationException("thenComparingInt");
            }

            public static Comparator thenComparingLong(Comparator self, ToLongFunction keyExtractor)
            {
                throw new UnsupportedOperationException("thenComparingLong");
            }

            public static Comparator thenComparingDouble(Comparator self, ToDoubleFunction keyExtractor)
            {
                throw new UnsupportedOperationException("thenComparingDouble");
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
