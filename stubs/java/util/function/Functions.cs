// Stand-in for the java.util.function interfaces FileCompare names (empty markers: nothing calls through them).
namespace java.util.function
{
    public interface Function
    {
    }

    public interface ToIntFunction
    {
    }

    public interface ToLongFunction
    {
    }

    public interface ToDoubleFunction
    {
    }
}
