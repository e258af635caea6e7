// Stand-in for the java.util.function interfaces FileCompare names: the one method each that Comparator's key defaults call.
namespace java.util.function
{
    public interface Function
    {
        object apply(object t);
    }

    public interface ToIntFunction
    {
        int applyAsInt(object value);
    }

    public interface ToLongFunction
    {
        long applyAsLong(object value);
    }

    public interface ToDoubleFunction
    {
        double applyAsDouble(object value);
    }
}
