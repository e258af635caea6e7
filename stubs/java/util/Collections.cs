// Stand-in for java.util.ArrayList, LinkedList, HashSet, HashMap and LinkedHashMap, backed by .NET collections.
using System.Collections.Generic;
using java.lang;

namespace java.util
{
    /// <summary>Shared plumbing for the collections below; elements compare with Java equals/hashCode (.NET Equals/GetHashCode).</summary>
    public abstract class AbstractCollection : Object, Collection
    {
        internal readonly ICollection<object> items;

        internal AbstractCollection(ICollection<object> items)
        {
            this.items = items;
        }

        internal void addAll(Collection c)
        {
            if (c == null)
            {
                throw new NullPointerException();
            }
            for (Iterator it = c.iterator(); it.hasNext();)
            {
                add(it.next());
            }
        }

        public virtual int size()
        {
            return items.Count;
        }

        public virtual bool isEmpty()
        {
            return items.Count == 0;
        }

        public virtual bool contains(object o)
        {
            return items.Contains(o);
        }

        public virtual bool add(object o)
        {
            items.Add(o);
            return true;
        }

        public virtual bool remove(object o)
        {
            return items.Remove(o);
        }

        public virtual void clear()
        {
            items.Clear();
        }

        public virtual Iterator iterator()
        {
            return new EnumeratorIterator(items.GetEnumerator());
        }

        /// <summary>Fills a when it is big enough, else returns a new array of a's runtime element type.</summary>
        public virtual object[] toArray(object[] a)
        {
            object[] result = a.Length >= items.Count ? a : (object[])System.Array.CreateInstance(a.GetType().GetElementType(), items.Count);
            int i = 0;
            foreach (object o in items)
            {
                result[i++] = o;
            }
            if (i < result.Length)
            {
                result[i] = null;
            }
            return result;
        }

        public override string toString()
        {
            return "[" + string.Join(", ", System.Linq.Enumerable.Select(items, o => str(o, this))) + "]";
        }

        /// <summary>Java's rendering of an element: null as "null", the rest by Java toString.</summary>
        internal static string str(object o, object self)
        {
            if (o == null)
            {
                return "null";
            }
            return ReferenceEquals(o, self) ? (self is Map ? "(this Map)" : "(this Collection)") : Object.instancehelper_toString(o);
        }
    }

    public abstract class AbstractList : AbstractCollection, List
    {
        internal readonly List<object> list;

        internal AbstractList(List<object> list) : base(list)
        {
            this.list = list;
        }

        private void check(int index, int size)
        {
            if (index < 0 || index >= size)
            {
                throw new IndexOutOfBoundsException("Index: " + index + ", Size: " + list.Count);
            }
        }

        public virtual object get(int index)
        {
            check(index, list.Count);
            return list[index];
        }

        public virtual void add(int index, object element)
        {
            check(index, list.Count + 1);
            list.Insert(index, element);
        }

        public virtual object remove(int index)
        {
            check(index, list.Count);
            object old = list[index];
            list.RemoveAt(index);
            return old;
        }
    }

    public class ArrayList : AbstractList
    {
        public ArrayList() : base(new List<object>())
        {
        }

        public ArrayList(int initialCapacity) : base(new List<object>(System.Math.Max(initialCapacity, 0)))
        {
            if (initialCapacity < 0)
            {
                throw new IllegalArgumentException("Illegal Capacity: " + initialCapacity);
            }
        }

        public ArrayList(Collection c) : this()
        {
            addAll(c);
        }
    }

    public class LinkedList : AbstractList
    {
        public LinkedList() : base(new List<object>())
        {
        }
    }

    public class HashSet : AbstractCollection, Set
    {
        public HashSet() : base(new HashSet<object>())
        {
        }

        public HashSet(Collection c) : this()
        {
            addAll(c);
        }

        public override bool add(object o)
        {
            return ((HashSet<object>)items).Add(o);
        }
    }

    /// <summary>Insertion-ordered map allowing null keys and values; a second put keeps the entry's slot.</summary>
    public class HashMap : Object, Map
    {
        private static readonly object NullKey = new object();

        private readonly Dictionary<object, MapEntry> index = new Dictionary<object, MapEntry>();

        /// <summary>
        /// Iteration follows insertion order, as in Java's LinkedHashMap; Java's HashMap promises
        /// no order.
        /// </summary>
        private readonly List<object> entries = new List<object>();

        public HashMap()
        {
        }

        public virtual int size()
        {
            return entries.Count;
        }

        public virtual object get(object key)
        {
            MapEntry e;
            return index.TryGetValue(key ?? NullKey, out e) ? e.value : null;
        }

        public virtual object put(object key, object value)
        {
            MapEntry e;
            if (index.TryGetValue(key ?? NullKey, out e))
            {
                object old = e.value;
                e.value = value;
                return old;
            }
            e = new MapEntry(key, value);
            index.Add(key ?? NullKey, e);
            entries.Add(e);
            return null;
        }

        public virtual bool containsKey(object key)
        {
            return index.ContainsKey(key ?? NullKey);
        }

        /// <summary>A live, read-only view of the entries in iteration order.</summary>
        public virtual Set entrySet()
        {
            // remove and clear on this view throw NotSupportedException from the read-only list,
            // where in Java they take entries out of the map.
            return new EntrySet(entries.AsReadOnly());
        }

        public override string toString()
        {
            return "{" + string.Join(", ", System.Linq.Enumerable.Select(entries, o => ((MapEntry)o).toString(this))) + "}";
        }

        private sealed class EntrySet : AbstractCollection, Set
        {
            internal EntrySet(ICollection<object> items) : base(items)
            {
            }
        }

        private sealed class MapEntry : Object, Map.Entry
        {
            private readonly object key;

            internal object value;

            internal MapEntry(object key, object value)
            {
                this.key = key;
                this.value = value;
            }

            public object getKey()
            {
                return key;
            }

            public object getValue()
            {
                return value;
            }

            internal string toString(object map)
            {
                return AbstractCollection.str(key, map) + "=" + AbstractCollection.str(value, map);
            }

            public override string toString()
            {
                return toString(null);
            }
        }
    }

    public class LinkedHashMap : HashMap
    {
        public LinkedHashMap()
        {
        }
    }

    /// <summary>Adapts a .NET enumerator to Java's hasNext/next.</summary>
    internal sealed class EnumeratorIterator : Object, Iterator
    {
        private readonly IEnumerator<object> e;

        private bool ahead;

        private bool more;

        internal EnumeratorIterator(IEnumerator<object> e)
        {
            this.e = e;
        }

        public bool hasNext()
        {
            if (!ahead)
            {
                // Changing a List or HashSet during iteration makes MoveNext throw
                // InvalidOperationException, where Java throws ConcurrentModificationException.
                more = e.MoveNext();
                ahead = true;
            }
            return more;
        }

        public object next()
        {
            if (!hasNext())
            {
                throw new NoSuchElementException();
            }
            ahead = false;
            return e.Current;
        }
    }
}
