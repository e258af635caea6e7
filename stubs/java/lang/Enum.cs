// Stand-in for java.lang.Enum: named constants found through the enum's values().
using System.Reflection;

namespace java.lang
{
    [global::System.Serializable]
    public abstract class Enum : Object
    {
        private readonly string enumName;

        /// <summary>
        /// The ordinal is dropped here, while Java's Enum keeps it for ordinal() and compareTo.
        /// </summary>
        protected Enum(string name, int ordinal)
        {
            enumName = name;
        }

        public string name()
        {
            return enumName;
        }

        public override string toString()
        {
            return enumName;
        }

        public sealed override bool equals(object obj)
        {
            return ReferenceEquals(this, obj);
        }

        public sealed override int hashCode()
        {
            return base.hashCode();
        }

        public static Enum valueOf(Class enumType, string name)
        {
            if (name == null)
            {
                throw new NullPointerException("Name is null");
            }
            MethodInfo values = enumType.Type.GetMethod("values", BindingFlags.Public | BindingFlags.Static, global::System.Type.EmptyTypes);
            foreach (Enum constant in (global::System.Array)values.Invoke(null, null))
            {
                if (constant.enumName == name)
                {
                    return constant;
                }
            }
            throw new IllegalArgumentException("No enum constant " + enumType.getName().Replace('$', '.') + "." + name);
        }
    }
}
