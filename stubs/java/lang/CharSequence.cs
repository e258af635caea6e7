// Stand-in for java.lang.CharSequence as IKVM's ghost struct: wraps a string, StringBuilder or StringBuffer.
namespace java.lang
{
    public struct CharSequence
    {
        private readonly object value;

        private CharSequence(object value)
        {
            this.value = value;
        }

        public static CharSequence Cast(object obj)
        {
            // Only these three types pass; any other object throws here, even one that implements
            // CharSequence in Java.
            if (obj != null && !(obj is string) && !(obj is StringBuilder) && !(obj is StringBuffer))
            {
                throw new ClassCastException(obj.GetType().FullName + " cannot be cast to java.lang.CharSequence");
            }
            return new CharSequence(obj);
        }

        public static implicit operator CharSequence(string s)
        {
            return new CharSequence(s);
        }

        public object ToObject()
        {
            return value;
        }
    }
}
