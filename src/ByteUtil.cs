/*
 * Finds markup-style tags in raw byte documents and pulls out a whole tag, one of its attribute
 * values, or the bytes between an opening tag and its closing tag; it also splices and joins byte
 * arrays and produces MD5 hex strings. getTagContent calls getTag for the opening tag, rejects it
 * through isEndTag when it self-closes, then calls getTag again for the matching closing tag.
 * getTag locates text through indexOf, a Knuth-Morris-Pratt search built on computeFailure's
 * prefix table. getAttribute decodes the tag bytes to a string and tries getAttrValue at each
 * occurrence of the attribute name. Coordinates handed back through returnCoords are
 * start-inclusive, end-exclusive offsets into doc, and the class keeps no state between calls.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using ikvm.@internal;
using IKVM.Attributes;

namespace com.intuit.cg.fs.common
{
    public class ByteUtil
        : System.Object
    {
        
        /// <summary>
        /// Used by md5HexString to split each digest byte into two hex digits: a shift of 4 and
        /// masks for the low and high nibble.
        /// </summary>
        private const int NIBBLE_SIZE = 4;
        
        private const int LOW_NIBBLE_MASK = 15;
        
        private const int HIGH_NIBBLE_MASK = 240;
        
        private const string HEX_CHARS = "0123456789abcdef";
        
        [LineNumberTable(new byte[] { 43, 98, 110, 135, 111, 112, 115, 132, 100, 105, 108, 131, 
            100, 196 })]
        public static byte[] getTag(byte[] doc, int startIndex, string tagStart, int[] returnCoords)
        {
            // Stays null when tagStart or the tag's closing '>' is not found.
            byte[] result = null;
            // Match position of tagStart in doc, or -1 when absent.
            int tagStartIndex = global::com.intuit.cg.fs.common.ByteUtil.indexOf(doc, global::java.lang.String.instancehelper_getBytes(tagStart), startIndex);
            if (tagStartIndex >= 0)
            {
                // If tagStart already ends in '>', the index of that '>' is known without
                // searching; otherwise the first '>' after tagStart ends the tag. For doc "<a
                // href='x'>" and tagStart "<a", the '>' is found at 11 and the tag spans [0, 12).
                int tagEndIndex = global::java.lang.String.instancehelper_endsWith(tagStart, ">") ? tagStartIndex + global::java.lang.String.instancehelper_length(tagStart) - 1 : global::com.intuit.cg.fs.common.ByteUtil.indexOf(doc, global::java.lang.String.instancehelper_getBytes(">"), tagStartIndex + global::java.lang.String.instancehelper_length(tagStart));
                if (tagEndIndex >= 0)
                {
                    // Moves the end one past the '>' so that the copied range and returnCoords[1]
                    // are end-exclusive.
                    tagEndIndex += 1;
                    result = new byte[tagEndIndex - tagStartIndex];
                    global::System.Array.Copy(doc, tagStartIndex, result, 0, tagEndIndex - tagStartIndex);
                    // When given, returnCoords needs at least two slots, which receive the tag's
                    // start and exclusive end.
                    if (returnCoords != null)
                    {
                        returnCoords[0] = tagStartIndex;
                        returnCoords[1] = tagEndIndex;
                    }
                }
            }
            return result;
        }
        
        [LineNumberTable(new byte[] { 74, 98, 140, 103, 104, 132, 105, 131, 130, 117, 114, 130 })]
        public static string getAttribute(byte[] tagBytes, string attrName)
        {
            string result = null;
            // A null tag or name yields null rather than an exception.
            if (tagBytes != null && attrName != null)
            {
                string tag = global::java.lang.@String.newhelper(tagBytes);
                int attrIndex = global::java.lang.String.instancehelper_indexOf(tag, attrName);
                // A match of the name may sit inside another word, so on a null value the search
                // moves on to the next occurrence. In "<a hidden id='3'>" searching "id", the hit
                // inside "hidden" fails because 'd' follows before any '='; the next hit gives
                // "3".
                while (attrIndex >= 0)
                {
                    result = global::com.intuit.cg.fs.common.ByteUtil.getAttrValue(tag, attrName, attrIndex);
                    if (result != null)
                    {
                        break;
                    }
                    // Searching the substring after the current match gives a relative index,
                    // which is converted back to an index in tag.
                    int nextAttrIndex = global::java.lang.String.instancehelper_indexOf(global::java.lang.String.instancehelper_substring(tag, attrIndex + global::java.lang.String.instancehelper_length(attrName)), attrName);
                    attrIndex = nextAttrIndex >= 0 ? attrIndex + global::java.lang.String.instancehelper_length(attrName) + nextAttrIndex : -1;
                }
            }
            return result;
        }
        
        [LineNumberTable(new byte[] { 14, 136, 98, 135, 140, 136, 136, 132, 228, 54, 230, 77 })]
        private static int[] computeFailure(byte[] pattern)
        {
            // failure[i] is the length of the longest proper prefix of pattern[0..i] that is also
            // its suffix; for "abab" the table is [0, 0, 1, 2].
            int[] failure = new int[pattern.Length];
            int j = 0;
            for (int i = 1; i < pattern.Length; i++)
            {
                // On a mismatch, falls back to the next shorter matching prefix instead of
                // restarting at zero.
                while (j > 0 && pattern[j] != pattern[i])
                {
                    j = failure[j - 1];
                }
                if (pattern[j] == pattern[i])
                {
                    j++;
                }
                failure[i] = j;
            }
            return failure;
        }
        
        [LineNumberTable(new byte[] { 159, 174, 135, 98, 132, 162, 135, 140, 136, 136, 132, 133, 
            231, 52, 230, 79 })]
        public static int indexOf(byte[] data, byte[] pattern, int start)
        {
            // j counts how many leading pattern bytes currently match the data ending at position
            // i.
            int[] failure = global::com.intuit.cg.fs.common.ByteUtil.computeFailure(pattern);
            int j = 0;
            if (data.Length == 0)
            {
                return -1;
            }
            // A start at or past data.Length skips the loop and returns -1.
            for (int i = start; i < data.Length; i++)
            {
                while (j > 0 && pattern[j] != data[i])
                {
                    j = failure[j - 1];
                }
                if (pattern[j] == data[i])
                {
                    j++;
                }
                if (j == pattern.Length)
                {
                    // i is the last matched byte, so the match began pattern.Length - 1 bytes
                    // earlier; "ab" found ending at i = 5 starts at 4.
                    return i - pattern.Length + 1;
                }
            }
            return -1;
        }
        
        [LineNumberTable(new byte[] { 
            99, 111, 98, 98, 99, 99, 151, 106, 134, 136, 140, 133, 132, 99, 200, 168, 
            136, 168, 159, 7, 133, 137, 137, 229, 69, 132, 130, 132, 229, 19, 235, 113
         })]
        private static string getAttrValue(string tag, string attrName, int attrIndex)
        {
            // term is the text right after the attribute name. quoteType 32 (a space) means no
            // quote has opened yet. startIndex holds the position just before the value's first
            // character and endIndex its exclusive end.
            string term = global::java.lang.String.instancehelper_substring(tag, attrIndex + global::java.lang.String.instancehelper_length(attrName));
            int startIndex = -1;
            int endIndex = -1;
            int quoteType = 32;
            int equalsSeen = 0;
            for (int i = 0; i < global::java.lang.String.instancehelper_length(term) && endIndex == -1; i++)
            {
                char c = global::java.lang.String.instancehelper_charAt(term, i);
                if (c == '=')
                {
                    equalsSeen = 1;
                }
                else if (c == '\'' || c == '"')
                {
                    // The first quote opens a quoted value. A quote that follows an unquoted value
                    // which has already begun ends that value.
                    if (quoteType == 32)
                    {
                        if (startIndex == -1)
                        {
                            quoteType = c;
                            startIndex = i;
                        }
                        else
                        {
                            endIndex = i;
                        }
                    }
                    else if (quoteType == c)
                    {
                        endIndex = i;
                    }
                }
                else if (c == '>')
                {
                    endIndex = i;
                }
                else if (c == '/' && i < global::java.lang.String.instancehelper_length(term) - 1 && global::java.lang.String.instancehelper_charAt(term, i + 1) == '>')
                {
                    endIndex = i;
                }
                else if (global::java.lang.Character.isWhitespace(c))
                {
                    // Whitespace ends only an unquoted value that has started; inside quotes it
                    // belongs to the value.
                    if (startIndex > -1 && quoteType == 32)
                    {
                        endIndex = i;
                    }
                }
                else
                {
                    // Any other character before an '=' means the name matched only the front of a
                    // longer word, so the scan stops and null is returned.
                    if (equalsSeen == 0)
                    {
                        break;
                    }
                    if (startIndex == -1)
                    {
                        // Set one before the character so that substring(startIndex + 1) starts on
                        // it, the same as with a quote.
                        startIndex = i - 1;
                    }
                }
            }
            // For term "=\"x y\">" the open quote is at 1 and the close quote at 5, giving "x y";
            // for "=abc def" the value is "abc". A value that reaches the end of term with no
            // terminator gives null.
            return startIndex >= 0 && endIndex >= 0 ? global::java.lang.String.instancehelper_substring(term, startIndex + 1, endIndex) : null;
        }
        
        [LineNumberTable(new byte[] { 160, 132, 137, 135, 130, 139, 226, 56, 230, 75 })]
        public static bool isEndTag(byte[] tag)
        {
            // Starts at the next-to-last byte, skipping the final byte, and walks back over
            // whitespace. "<br />" gives true, "<a href='x'>" gives false, and tags shorter than
            // two bytes give false.
            for (int i = tag.Length - 2; i >= 0; i--)
            {
                if (tag[i] == 47)
                {
                    return true;
                }
                if (!global::java.lang.Character.isWhitespace((char)(sbyte)tag[i]))
                {
                    return false;
                }
            }
            return false;
        }
        
        [LineNumberTable(15)]
        public ByteUtil()
        {
        }
        
        [LineNumberTable(new byte[] { 160, 106, 98, 103, 106, 134, 139, 103, 127, 13, 132, 109, 
            114, 131, 102, 230, 69 })]
        public static byte[] getTagContent(byte[] doc, int startIndex, string tagStart, int[] returnCoords)
        {
            byte[] result = null;
            // Receives the opening tag's coordinates, whose exclusive end is where the content
            // begins.
            int[] tagCoords = new int[2];
            byte[] startTag = global::com.intuit.cg.fs.common.ByteUtil.getTag(doc, startIndex, tagStart, tagCoords);
            if (startTag != null && !global::com.intuit.cg.fs.common.ByteUtil.isEndTag(startTag))
            {
                int[] termTagCoords = new int[2];
                // The closing tag is "</" plus tagStart without its first character, so "<item"
                // searches for "</item". The first such tag after the opening tag ends the
                // content, so nested elements of the same name are not balanced.
                byte[] endTag = global::com.intuit.cg.fs.common.ByteUtil.getTag(doc, tagCoords[1], new global::java.lang.StringBuilder().append("</").append(global::java.lang.String.instancehelper_substring(tagStart, 1)).toString(), termTagCoords);
                if (endTag != null)
                {
                    // For doc "<b>hi</b>" and tagStart "<b>", the content starts at 3, the closing
                    // tag at 5, and the result is "hi".
                    result = new byte[termTagCoords[0] - tagCoords[1]];
                    global::System.Array.Copy(doc, tagCoords[1], result, 0, termTagCoords[0] - tagCoords[1]);
                    if (returnCoords != null)
                    {
                        returnCoords[0] = tagCoords[1];
                        returnCoords[1] = termTagCoords[0];
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Replaces src[srcStart, srcEnd) with replace. It returns null when the range is reversed,
        /// starts out of bounds, or srcEnd is past src.Length.
        /// </summary>
        [LineNumberTable(new byte[] { 160, 156, 146, 130, 111, 106, 107, 112 })]
        public static byte[] replace(byte[] src, int srcStart, int srcEnd, byte[] replace)
        {
            // Because srcStart must be below src.Length, an empty src or an insert at the very end
            // is rejected; srcStart == srcEnd inside the array inserts without removing anything.
            if (srcEnd < srcStart || srcStart < 0 || srcStart >= src.Length)
            {
                return null;
            }
            if (srcEnd > src.Length)
            {
                return null;
            }
            // Length example: a 10-byte src with [2, 5) replaced by 1 byte gives 10 - 3 + 1 = 8
            // bytes.
            byte[] modified = new byte[src.Length - (srcEnd - srcStart) + replace.Length];
            global::System.Array.Copy(src, 0, modified, 0, srcStart);
            global::System.Array.Copy(replace, 0, modified, srcStart, replace.Length);
            global::System.Array.Copy(src, srcEnd, modified, srcStart + replace.Length, src.Length - srcEnd);
            return modified;
        }
        
        [LineNumberTable(new byte[] { 160, 178, 162, 113, 134, 135, 127, 7, 235, 61, 230, 69, 242, 69, 226, 61, 
            129, 130 })]
        public static string md5HexString(byte[] input)
        {
            try
            {
                byte[] md5Digest = global::java.security.MessageDigest.getInstance("MD5").digest(input);
                global::java.lang.StringBuilder hexString = new global::java.lang.StringBuilder();
                for (int i = 0; i < md5Digest.Length; i++)
                {
                    // The high nibble is masked and shifted down, and the low nibble is masked,
                    // each indexing HEX_CHARS. Byte 0xA3 gives 10 and 3, so "a3"; a 16-byte digest
                    // becomes 32 lowercase characters.
                    hexString.append(global::java.lang.String.instancehelper_charAt(HEX_CHARS, ((sbyte)md5Digest[i] & HIGH_NIBBLE_MASK) >> NIBBLE_SIZE)).append(global::java.lang.String.instancehelper_charAt(HEX_CHARS, (sbyte)md5Digest[i] & LOW_NIBBLE_MASK));
                }
                return hexString.toString();
            }
            catch (global::java.security.NoSuchAlgorithmException)
            {
                // Null signals that the runtime offers no MD5 digest.
                return null;
            }
        }
        
        [LineNumberTable(new byte[] { 160, 207, 98, 144, 6, 198, 168, 98, 152, 110, 230, 61, 232, 69 })]
        public static byte[] concat(params byte[][] byteArrayArray)
        {
            // The first pass sizes the result and the second copies each array back to back in
            // argument order; no arrays give an empty result.
            int totalArrayLen = 0;
            foreach (byte[] byteArray in byteArrayArray)
            {
                totalArrayLen += byteArray.Length;
            }
            byte[] result = new byte[totalArrayLen];
            int copyLocation = 0;
            foreach (byte[] byteArray in byteArrayArray)
            {
                global::System.Array.Copy(byteArray, 0, result, copyLocation, byteArray.Length);
                copyLocation += byteArray.Length;
            }
            return result;
        }
    }
}
