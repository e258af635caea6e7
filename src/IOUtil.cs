/*
 * Closes an input stream, an output stream or a reader without letting the close fail the caller.
 * Each overload ignores a null argument and swallows any exception that maps to
 * java.lang.Exception, such as an IOException from close. Anything that does not map, such as a
 * java.lang.Error, is rethrown unchanged. The class holds no state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.intuit.cg.fs.common
{
    public class IOUtil
        : System.Object
    {
        [LineNumberTable(new byte[] { 159, 169, 131, 251, 70, 226, 61, 193 })]
        public static void closeQuietly(global::java.io.InputStream @is)
        {
            try
            {
                if (@is != null)
                {
                    @is.close();
                }
            }
            catch (global::System.Exception exception)
            {
                // MapException returns null when the caught object is not a java.lang.Exception,
                // so only those failures are rethrown.
                if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(exception, ByteCodeHelper.MapFlags.Unused) == null)
                {
                    throw;
                }
            }
        }
        
        [LineNumberTable(new byte[] { 15, 131, 251, 70, 226, 61, 193 })]
        public static void closeQuietly(global::java.io.OutputStream os)
        {
            try
            {
                if (os != null)
                {
                    os.close();
                }
            }
            catch (global::System.Exception exception)
            {
                // Same rule as the InputStream overload: only throwables outside
                // java.lang.Exception escape.
                if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(exception, ByteCodeHelper.MapFlags.Unused) == null)
                {
                    throw;
                }
            }
        }
        
        [LineNumberTable(new byte[] { 159, 188, 131, 251, 70, 226, 61, 193 })]
        public static void closeQuietly(global::java.io.Reader reader)
        {
            try
            {
                if (reader != null)
                {
                    reader.close();
                }
            }
            catch (global::System.Exception exception)
            {
                // Same rule as the InputStream overload: only throwables outside
                // java.lang.Exception escape.
                if (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(exception, ByteCodeHelper.MapFlags.Unused) == null)
                {
                    throw;
                }
            }
        }
        
        [LineNumberTable(16)]
        public IOUtil()
        {
        }
    }
}
