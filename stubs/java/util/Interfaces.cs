// Stand-in for the java.util collection interfaces that the code calls.
namespace java.util
{
    /// <summary>
    /// Only hasNext and next are declared; Java's Iterator also has remove and forEachRemaining.
    /// </summary>
    public interface Iterator
    {
        bool hasNext();

        object next();
    }

    public interface Enumeration
    {
        bool hasMoreElements();

        object nextElement();
    }

    public interface Collection
    {
        int size();

        bool isEmpty();

        bool contains(object o);

        bool add(object o);

        bool remove(object o);

        void clear();

        Iterator iterator();

        object[] toArray(object[] a);
    }

    public interface List : Collection
    {
        object get(int index);

        object remove(int index);
    }

    public interface Set : Collection
    {
    }

    public interface Map
    {
        int size();

        object get(object key);

        object put(object key, object value);

        bool containsKey(object key);

        Set entrySet();

        public interface Entry
        {
            object getKey();

            object getValue();
        }
    }
}
