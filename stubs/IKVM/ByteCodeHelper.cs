// Stand-in for IKVM.Runtime.ByteCodeHelper: maps a caught .NET exception to its Java form, and System.arraycopy.
using System;

namespace IKVM.Runtime
{
    public static class ByteCodeHelper
    {
        [Flags]
        public enum MapFlags
        {
            NoRemapping = 1,
            Unused = 2
        }

        /// <summary>The exception as a Java T: a Java exception as is, the usual .NET ones remapped; null (so the caller rethrows) for the rest.</summary>
        public static T MapException<T>(Exception x, MapFlags mode) where T : Exception
        {
            if (x is java.lang.Throwable || (mode & MapFlags.NoRemapping) != 0)
            {
                return x as T;
            }
            Exception mapped;
            switch (x)
            {
                case NullReferenceException:
                case ArgumentNullException:
                    mapped = new java.lang.NullPointerException();
                    break;
                case InvalidCastException:
                    mapped = new java.lang.ClassCastException(x.Message);
                    break;
                case IndexOutOfRangeException:
                    mapped = new java.lang.ArrayIndexOutOfBoundsException(x.Message);
                    break;
                case ArgumentOutOfRangeException:
                    mapped = new java.lang.StringIndexOutOfBoundsException(x.Message);
                    break;
                case System.Threading.ThreadInterruptedException:
                    mapped = new java.lang.InterruptedException();
                    break;
                default:
                    mapped = null;
                    break;
            }
            return mapped as T;
        }

        /// <summary>System.arraycopy for arrays of one-byte elements, with Java's bounds checks.</summary>
        public static void arraycopy_primitive_1(Array src, int srcStart, Array dest, int destStart, int len)
        {
            if (src == null || dest == null)
            {
                throw new java.lang.NullPointerException();
            }
            if (srcStart < 0 || destStart < 0 || len < 0 || srcStart > src.Length - len || destStart > dest.Length - len)
            {
                throw new java.lang.ArrayIndexOutOfBoundsException("arraycopy: source index " + srcStart + ", destination index "
                    + destStart + ", length " + len + " out of bounds for " + src.Length + " and " + dest.Length);
            }
            Array.Copy(src, srcStart, dest, destStart, len);
        }
    }
}
