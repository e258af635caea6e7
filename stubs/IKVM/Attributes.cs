// Stand-in for IKVM.Attributes: the metadata attributes IKVM puts on translated code; the stubs only accept them.
using System;

namespace IKVM.Attributes
{
    /// <summary>
    /// Only some of Java's flag bits appear here, unlike IKVM's Modifiers, which also defines
    /// Protected, Abstract, Interface and others; the values that are defined match Java's.
    /// </summary>
    [Flags]
    public enum Modifiers : ushort
    {
        Public = 0x0001,
        Private = 0x0002,
        Static = 0x0008,
        Final = 0x0010,
        Super = 0x0020,
        Synthetic = 0x1000,
        Enum = 0x4000
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class LineNumberTableAttribute : Attribute
    {
        public LineNumberTableAttribute(ushort lineNumber)
        {
        }

        public LineNumberTableAttribute(byte[] table)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Constructor)]
    public sealed class SignatureAttribute : Attribute
    {
        public SignatureAttribute(string signature)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
    public sealed class ModifiersAttribute : Attribute
    {
        public ModifiersAttribute(Modifiers modifiers)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class InnerClassAttribute : Attribute
    {
        public InnerClassAttribute(string innerClass, Modifiers modifiers)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Enum)]
    public sealed class HideFromJavaAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ThrowsAttribute : Attribute
    {
        public ThrowsAttribute(string[] classes)
        {
        }
    }
}
