// Stand-in for java.io.Serializable as IKVM's ghost struct: wraps any object.
namespace java.io
{
    public struct Serializable
    {
        private readonly object value;

        private Serializable(object value)
        {
            this.value = value;
        }

        public static Serializable Cast(object obj)
        {
            return new Serializable(obj);
        }

        public object ToObject()
        {
            return value;
        }
    }
}
