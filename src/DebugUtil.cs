/*
 * Turns byte buffers and exceptions into text for diagnostics. dumpBytes decodes a leading and a
 * trailing slice of an array with the platform default charset. dumpFormML finds a "<FormML" tag
 * through ByteUtil, reports its compatibilityVersion attribute and passes the bytes after the tag
 * to dumpBytes. formatStackTrace captures a printed stack trace in memory. The methods are static
 * and share no state.
 */
using System;
using IKVM.Runtime;
using java.io;
using Math = java.lang.Math;
using String = java.lang.String;
using StringBuilder = java.lang.StringBuilder;

namespace com.intuit.cg.fs.common
{
    public class DebugUtil
    {
        /// <summary>
        /// Returns up to first bytes from the start, then "\n...\n" and up to last bytes from the
        /// end. When the tail slice is empty, because last is zero or the array is empty, it
        /// appends just "...". For a 10-byte array with first 3 and last 2, it shows bytes 0–2 and
        /// then 8–9. The slices overlap when first plus last exceeds the length. Negative counts
        /// fail when the arrays are allocated.
        /// </summary>
        public static string dumpBytes(byte[] bytes, int first, int last)
        {
            if (bytes == null)
            {
                return "null";
            }
            byte[] head = new byte[Math.min(first, bytes.Length)];
            byte[] tail = new byte[Math.min(last, bytes.Length)];
            ByteCodeHelper.arraycopy_primitive_1(bytes, 0, head, 0, head.Length);
            ByteCodeHelper.arraycopy_primitive_1(bytes, bytes.Length - tail.Length, tail, 0, tail.Length);
            return new StringBuilder().append(String.newhelper(head)).append((tail.Length != 0) ? new StringBuilder().append("\n...\n").append(String.newhelper(tail)).toString() : "...").toString();
        }

        public DebugUtil()
        {
        }

        /// <summary>
        /// Prints t's stack trace, handled as a Java Throwable, into an in-memory byte stream and
        /// decodes those bytes with the platform default charset.
        /// </summary>
        public static string formatStackTrace(Exception t)
        {
            ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
            PrintStream printStream = new PrintStream(byteArrayOutputStream);
            java.lang.Throwable.instancehelper_printStackTrace(t, printStream);
            string @string = String.newhelper(byteArrayOutputStream.toByteArray());
            printStream.close();
            return @string;
        }

        public static string dumpFormML(byte[] bytes, int first, int last)
        {
            StringBuilder stringBuilder = new StringBuilder();
            int[] offsets = new int[2];
            // offsets receives positions from getTag; offsets[1] is used below as the offset where the
            // body starts, just after the tag.
            byte[] tag = ByteUtil.getTag(bytes, 0, "<FormML", offsets);
            if (tag != null && tag.Length > 0)
            {
                string attribute = ByteUtil.getAttribute(tag, "compatibilityVersion");
                stringBuilder.append(new StringBuilder().append("compatibilityVersion=").append(attribute).append("; ").toString());
                // The body is everything from offsets[1] to the end of the input. Null input is not
                // checked here and fails at getTag or bytes.Length.
                byte[] body = new byte[bytes.Length - offsets[1]];
                ByteCodeHelper.arraycopy_primitive_1(bytes, offsets[1], body, 0, body.Length);
                stringBuilder.append(new StringBuilder().append("body=").append(dumpBytes(body, first, last)).toString());
            }
            else
            {
                stringBuilder.append("no <FormML present");
            }
            return stringBuilder.toString();
        }
    }
}
