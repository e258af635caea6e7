/*
 * Pins down the static string, byte, checksum, debug-dump, logging and formset-name helpers by
 * calling them with small literal inputs and comparing exact results. B encodes a string as UTF-8
 * and S decodes it, so every offset in the byte assertions counts UTF-8 bytes, not characters. No
 * test depends on another, and none share state beyond a local Checksum.
 */
using System;
using System.Text;
using com.intuit.cg.fs.common;
using Xunit;

namespace tests
{
    public class TextAndBytesTests
    {
        private static byte[] B(string s) => Encoding.UTF8.GetBytes(s);

        /// <summary>
        /// Passes null through so a test can assert that a helper found nothing.
        /// </summary>
        private static string S(byte[] b) => b == null ? null : Encoding.UTF8.GetString(b);

        [Fact]
        public void ParseArgsBuildsMapFromFlagsAndPairs()
        {
            // Any number of leading dashes is stripped ("---x" gives x). A bare flag maps to "".
            // Only the first = splits ("a=b=c" gives a → b=c). A value of null in any letter case
            // keeps the key with a null value. A null argument is skipped and a repeated key keeps
            // its last value, so k ends as w and six keys remain.
            java.util.Map map = ArgumentUtil.parseArgs(new[] { "--k=v", "-flag", "k2=null", "a=b=c", "---x", null, "n=NuLL", "--k=w" });
            Assert.Equal("w", map.get("k"));
            Assert.Equal("", map.get("flag"));
            Assert.Equal("b=c", map.get("a"));
            Assert.Equal("", map.get("x"));
            Assert.True(map.containsKey("k2"));
            Assert.Null(map.get("k2"));
            Assert.True(map.containsKey("n"));
            Assert.Null(map.get("n"));
            Assert.Equal(6, map.size());
        }

        [Fact]
        public void ByteDocumentTagsContentAndSplicing()
        {
            byte[] doc = B("<doc><a id=\"x1\" width=5>text</a><b/></doc>");
            int[] coords = new int[2];
            int[] content = new int[2];
            // The tag runs from "<a" up to its ">". coords receives its start and exclusive end:
            // "<doc>" is 5 bytes and the tag is 19, so 5 and 24.
            Assert.Equal("<a id=\"x1\" width=5>", S(ByteUtil.getTag(doc, 0, "<a", coords)));
            Assert.Equal(new[] { 5, 24 }, coords);
            // The content lies between the opening tag's ">" and the next "<", here bytes 24 to
            // 28.
            Assert.Equal("text", S(ByteUtil.getTagContent(doc, 0, "<a", content)));
            Assert.Equal(new[] { 24, 28 }, content);
            // coords may be null when only the bytes are wanted.
            byte[] tag = ByteUtil.getTag(doc, 0, "<a", null);
            Assert.Equal("x1", ByteUtil.getAttribute(tag, "id"));
            Assert.Equal("5", ByteUtil.getAttribute(tag, "width"));
            // Builds a new array: the bytes before content[0], then "new", then everything from
            // content[1].
            byte[] spliced = ByteUtil.replace(doc, content[0], content[1], B("new"));
            Assert.Equal("<doc><a id=\"x1\" width=5>new</a><b/></doc>", S(spliced));
            Assert.Equal("<x/><y/>", S(ByteUtil.concat(B("<x/>"), new byte[0], B("<y/>"))));
        }

        [Fact]
        public void GetTagFindsWholeTagsLaterMatchesAndMisses()
        {
            byte[] doc = B("<r><a>1</a><a>2</a><z");
            int[] coords = { -7, -7 };
            // A pattern that already ends in ">" still matches, giving the exact span 0 to 3.
            Assert.Equal("<r>", S(ByteUtil.getTag(doc, 0, "<r>", coords)));
            Assert.Equal(new[] { 0, 3 }, coords);
            // Searching from 4 skips the first "<a" at 3, so the second tag's content is returned.
            Assert.Equal("2", S(ByteUtil.getTagContent(doc, 4, "<a", null)));
            coords = new[] { -7, -7 };
            // On a miss, whether the name is absent or "<z" never reaches a ">", null comes back
            // and coords keeps its old values.
            Assert.Null(ByteUtil.getTag(doc, 0, "<q", coords));
            Assert.Null(ByteUtil.getTag(doc, 0, "<z", coords));
            Assert.Equal(new[] { -7, -7 }, coords);
            // Self-closing tag and a tag that is never closed have no content.
            Assert.Null(ByteUtil.getTagContent(B("<b/><b>x</c>"), 0, "<b", null));
            Assert.Null(ByteUtil.getTagContent(B("<b>x</c>"), 0, "<b", null));
        }

        [Fact]
        public void GetAttributeQuotingTerminatorsAndPrefixMatches()
        {
            // "idx" is not taken for "id" because the name must be followed by =. Single quotes
            // are accepted.
            Assert.Equal("2", ByteUtil.getAttribute(B("<a idx=1 id='2'>"), "id"));
            Assert.Equal("v", ByteUtil.getAttribute(B("<c k=v/>"), "k"));
            // Spaces around = are allowed. An unquoted value stops at whitespace, and in the line
            // before it stops at "/".
            Assert.Equal("v", ByteUtil.getAttribute(B("<c k = v m=1>"), "k"));
            Assert.Equal("it's", ByteUtil.getAttribute(B("<c k=\"it's\">"), "k"));
            Assert.Equal("été", ByteUtil.getAttribute(B("<c k=\"été\">"), "k"));
            // A quote with no closing partner yields null, not the rest of the bytes.
            Assert.Null(ByteUtil.getAttribute(B("<c k=\"open"), "k"));
            Assert.Null(ByteUtil.getAttribute(B("<c m=1>"), "k"));
            Assert.Null(ByteUtil.getAttribute(null, "k"));
            Assert.Null(ByteUtil.getAttribute(B("<c k=1>"), null));
        }

        [Fact]
        public void IsEndTagIndexOfReplaceAndConcatEdges()
        {
            // True when the last non-whitespace byte before ">" is "/". Tabs and spaces may come
            // between them.
            Assert.True(ByteUtil.isEndTag(B("<b/>")));
            Assert.True(ByteUtil.isEndTag(B("<b /\t>")));
            Assert.False(ByteUtil.isEndTag(B("<b>")));
            Assert.False(ByteUtil.isEndTag(B("</b>")));
            Assert.False(ByteUtil.isEndTag(B(">")));
            // Byte 0xA0 between "/" and ">" is not counted as whitespace.
            Assert.False(ByteUtil.isEndTag(new byte[] { 47, 0xA0, 62 }));

            // After partial matches at 0 and 3, the search resumes correctly and finds the pattern
            // at 6.
            Assert.Equal(6, ByteUtil.indexOf(B("aabaabaaab"), B("aaab"), 0));
            Assert.Equal(2, ByteUtil.indexOf(B("xaaaab"), B("aaab"), 0));
            Assert.Equal(3, ByteUtil.indexOf(B("abcabc"), B("abc"), 1));
            Assert.Equal(-1, ByteUtil.indexOf(new byte[0], B("a"), 0));
            // High bytes such as 0xFF and 0x80 are compared by value.
            Assert.Equal(1, ByteUtil.indexOf(new byte[] { 1, 0xFF, 0x80 }, new byte[] { 0xFF, 0x80 }, 0));

            byte[] src = B("0123456789");
            // The end may equal the length, which replaces the whole tail.
            Assert.Equal("01234X", S(ByteUtil.replace(src, 5, src.Length, B("X"))));
            // A start equal to the end inserts without removing anything.
            Assert.Equal("01ab23456789", S(ByteUtil.replace(src, 2, 2, B("ab"))));
            Assert.Null(ByteUtil.replace(src, 5, 4, B("X")));
            Assert.Null(ByteUtil.replace(src, -1, 4, B("X")));
            // The start must be below the length even for an empty range, so (10,10) on 10 bytes
            // returns null.
            Assert.Null(ByteUtil.replace(src, 10, 10, B("X")));
            Assert.Null(ByteUtil.replace(src, 5, 11, B("X")));

            Assert.Empty(ByteUtil.concat());
            // A null part makes concat throw rather than being skipped.
            Assert.ThrowsAny<Exception>(() => ByteUtil.concat(B("a"), null));
        }

        [Fact]
        public void Md5HexAndChecksumAgree()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", ByteUtil.md5HexString(B("abc")));
            Checksum sum = Checksum.getInstance();
            // The sum accumulates across overloads. "a", then "b", then one byte at offset 1 of
            // "xcx" adds up to "abc" and gives the same hex as md5HexString.
            string result = sum.update("a").update(B("b")).update(B("xcx"), 1, 1).getResult();
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", result);
            Assert.Equal(result, Checksum.getInstance().update(java.nio.ByteBuffer.wrap(B("abc"))).getResult());
        }

        [Fact]
        public void ChecksumResetsSkipsNullsAndUsesUtf8ForStrings()
        {
            // The result when nothing has been added since the last getResult.
            string empty = "d41d8cd98f00b204e9800998ecf8427e";
            Checksum sum = Checksum.getInstance();
            // The result is discarded; the call matters only because getResult starts a new sum.
            sum.update(B("abc")).getResult();
            // getResult resets, and null inputs of every overload are skipped.
            Assert.Equal(empty, sum.update((byte[])null).update((string)null).update(null, 0, 3).update((java.nio.ByteBuffer)null).getResult());
            // Non-ASCII text checks that string updates hash the UTF-8 bytes, as B produces.
            string text = "é\u00ff\u4e2d";
            string hex = sum.update(text).getResult();
            Assert.Equal(32, hex.Length);
            Assert.Equal(ByteUtil.md5HexString(B(text)), hex);
            // A buffer that was already consumed adds nothing.
            java.nio.ByteBuffer buffer = java.nio.ByteBuffer.wrap(B("abc"));
            // Reading the buffer moves its position to the end, so the second update finds no
            // bytes left.
            sum.update(buffer).getResult();
            Assert.Equal(empty, sum.update(buffer).getResult());
        }

        [Fact]
        public void DebugUtilDumpsBytesFormMLAndStackTraces()
        {
            // Reports the compatibilityVersion attribute and the first 4 body bytes followed by
            // "...". A tail length of 0 adds no newline or tail.
            Assert.Equal("compatibilityVersion=3.1; body=body...",
                DebugUtil.dumpFormML(B("<FormML compatibilityVersion=\"3.1\" x='y'>body-text</FormML>"), 4, 0));
            Assert.Equal("no <FormML present", DebugUtil.dumpFormML(B("<Other/>"), 4, 4));
            // Input shorter than head or tail is shown in both parts. A missing attribute prints
            // as null.
            Assert.Equal("compatibilityVersion=null; body=ab\n...\nab", DebugUtil.dumpFormML(B("<FormML>ab"), 5, 5));
            Assert.Equal("null", DebugUtil.dumpBytes(null, 1, 1));
            // Head and tail are joined with "\n...\n", giving 3 leading and 2 trailing bytes.
            Assert.Equal("012\n...\n89", DebugUtil.dumpBytes(B("0123456789"), 3, 2));
            Assert.Equal("...", DebugUtil.dumpBytes(new byte[0], 3, 2));

            Exception caught = null;
            try
            {
                Thrower(null);
            }
            catch (Exception e)
            {
                caught = e;
            }
            // The trace follows the Java layout: class and message, tab-prefixed "at" frames with
            // simple parameter type names, then a "Caused by:" section for the inner exception.
            string trace = DebugUtil.formatStackTrace(caught);
            Assert.StartsWith("java.lang.RuntimeException: outer", trace);
            Assert.Contains("\tat ", trace);
            Assert.Contains(nameof(Thrower) + "(SimpleDateFormat format)", trace);
            Assert.Contains("Caused by: java.io.IOException: inner", trace);
        }

        /// <summary>
        /// The parameter exists so the frame text shows a parameter type.
        /// </summary>
        private static void Thrower(java.text.SimpleDateFormat format)
        {
            throw new java.lang.RuntimeException("outer", new java.io.IOException("inner"));
        }

        [Fact]
        public void FormsetNamesConvertBetweenLegacyInternalAndEfile()
        {
            Assert.Equal("CAIndividual", FormsetInfo.getNewFormset("S2023ZCA"));
            // The boolean picks between variants for federal formsets (PRO or PER); for
            // NYIndividual both give the same result. Names with no mapping come back unchanged
            // and null gives null.
            Assert.Equal("S2023ZCA", FormsetInfo.getOldFormset("CAIndividual", "2023", false));
            Assert.Equal("CA-SCORP-FILING", FormsetInfo.cidFormsetToEfeFilingType("CAScorporation"));
            Assert.Equal("CACorporation", FormsetInfo.efeFilingTypeToCidFormset("CA-CORP-FILING"));
            // With true the extension filing type is returned instead of the plain filing one.
            Assert.Equal("CA-IIT-EXTENSION", FormsetInfo.tpsFormsetToEfeFilingType("S2023ZCA", true));
            Assert.True(FormsetInfo.isIndependentState("CA-IIT-FILING"));
        }

        [Fact]
        public void FormsetLegacyLookupsAndFallbacks()
        {
            Assert.Null(FormsetInfo.getNewFormset(null));
            // Legacy names that match no known pattern are returned as given.
            Assert.Equal("S2023", FormsetInfo.getNewFormset("S2023"));
            Assert.Equal("S2023QQQ", FormsetInfo.getNewFormset("S2023QQQ"));
            Assert.Equal("USIndividual", FormsetInfo.getNewFormset("S2023US1040PRO"));
            Assert.Equal("S2024US1040PRO", FormsetInfo.getOldFormset("USIndividual", "2024", true));
            Assert.Equal("S2024US1040PER", FormsetInfo.getOldFormset("USIndividual", "2024", false));
            Assert.Equal("S2024ZNY", FormsetInfo.getOldFormset("NYIndividual", "2024", true));
            Assert.Equal("Nowhere", FormsetInfo.getOldFormset("Nowhere", "2024", false));
            Assert.Null(FormsetInfo.getOldFormset(null, "2024", false));
            Assert.Equal("S2023QQQ", FormsetInfo.tpsFormsetToEfeFilingType("S2023QQQ"));
            Assert.Null(FormsetInfo.tpsFormsetToEfeFilingType(null));
        }

        [Fact]
        public void FormsetCidToEfeRules()
        {
            // For the federal individual the flag chooses extension. EXIndividual always maps to
            // extension, and USDIndividual and USEstate map to the plain filing.
            Assert.Equal("IRS-IIT-EXTENSION", FormsetInfo.cidFormsetToEfeFilingType("USIndividual", true));
            Assert.Equal("IRS-IIT-FILING", FormsetInfo.cidFormsetToEfeFilingType("USDIndividual"));
            Assert.Equal("IRS-IIT-EXTENSION", FormsetInfo.cidFormsetToEfeFilingType("EXIndividual", false));
            Assert.Equal("IRS-IIT-FILING", FormsetInfo.cidFormsetToEfeFilingType("USEstate"));
            // The state prefix is matched regardless of case.
            Assert.Equal("NY-PARTNER-FILING", FormsetInfo.cidFormsetToEfeFilingType("nyPartnership"));
            Assert.Equal("NYC-CORP-FILING", FormsetInfo.cidFormsetToEfeFilingType(FormsetInfo.efeFilingTypeToCidFormset("NYC-CORP-FILING", false)));
            // Extra trailing letters or a non-ASCII first letter prevent a match, so the input is
            // echoed.
            Assert.Equal("CAIndividualX", FormsetInfo.cidFormsetToEfeFilingType("CAIndividualX"));
            Assert.Equal("\u00c7AIndividual", FormsetInfo.cidFormsetToEfeFilingType("\u00c7AIndividual"));
        }

        [Fact]
        public void FormsetEfeToCidRulesAndNullable()
        {
            Assert.Equal("USIndividual", FormsetInfo.efeFilingTypeToCidFormset("IRS-IIT-EXTENSION"));
            // With false a NYC filing maps to its own YC prefix, and with true it folds into NY.
            // Lowercase input is accepted. The MN property-tax filing behaves the same way, giving
            // MNO or MN.
            Assert.Equal("YCIndividual", FormsetInfo.efeFilingTypeToCidFormset("NYC-IIT-FILING", false));
            Assert.Equal("NYIndividual", FormsetInfo.efeFilingTypeToCidFormset("nyc-iit-filing", true));
            Assert.Equal("MNOIndividual", FormsetInfo.efeFilingTypeToCidFormset("MN-PROPTAX-FILING", false));
            Assert.Equal("MNIndividual", FormsetInfo.efeFilingTypeToCidFormset("MN-PROPTAX-FILING", true));
            // Four dash-separated parts still map by the first two, but five parts are echoed
            // unchanged.
            Assert.Equal("CAScorporation", FormsetInfo.efeFilingTypeToCidFormset("CA-SCORP-A-B"));
            Assert.Equal("CA-PARTNER-FILING", FormsetInfo.cidFormsetToEfeFilingType(FormsetInfo.efeFilingTypeToCidFormset("CA-PARTNER-FILING")));
            Assert.Equal("CA-FID-FILING", FormsetInfo.cidFormsetToEfeFilingType(FormsetInfo.efeFilingTypeToCidFormset("CA-FID-FILING")));
            Assert.Equal("CA-EXEMPT-FILING", FormsetInfo.cidFormsetToEfeFilingType(FormsetInfo.efeFilingTypeToCidFormset("CA-EXEMPT-FILING")));
            Assert.Equal("CA-XYZ-FILING", FormsetInfo.efeFilingTypeToCidFormset("CA-XYZ-FILING"));
            Assert.Equal("CA-IIT-A-B-C", FormsetInfo.efeFilingTypeToCidFormset("CA-IIT-A-B-C"));

            // The Nullable variant returns null instead of echoing unmapped input. This includes a
            // state prefix longer than two letters.
            Assert.Equal("CAIndividual", FormsetInfo.efeFilingTypeToCidFormsetNullable("ca-iit-filing", false));
            Assert.Null(FormsetInfo.efeFilingTypeToCidFormsetNullable("CA-XYZ-FILING", false));
            Assert.Null(FormsetInfo.efeFilingTypeToCidFormsetNullable("CA-IIT-A-B-C", false));
            Assert.Null(FormsetInfo.efeFilingTypeToCidFormsetNullable("CALONG-IIT-FILING", true));
        }

        [Fact]
        public void IndependentStateAcceptsBothSpellingsAndAnyExtension()
        {
            // Both the formset and the filing-type spelling are accepted, and the extension suffix
            // may be in any case. The state prefix must be uppercase, NY is not in the set, and
            // null throws.
            Assert.True(FormsetInfo.isIndependentState("MNIndividual"));
            Assert.True(FormsetInfo.isIndependentState("NY-IIT-extension"));
            Assert.False(FormsetInfo.isIndependentState("caindividual"));
            Assert.False(FormsetInfo.isIndependentState("NYIndividual"));
            Assert.ThrowsAny<Exception>(() => FormsetInfo.isIndependentState(null));
        }

        [Fact]
        public void LogUtilEncodesAndRemovesPii()
        {
            // encodePii wraps the value in pipes. removePii deletes each pipe pair with its
            // contents and treats regex metacharacters inside as plain text.
            string msg = "user " + LogUtil.encodePii("a.b*c") + " paid " + LogUtil.encodePii("$1\\E(") + ".";
            Assert.Equal("|a.b*c|", LogUtil.encodePii("a.b*c"));
            Assert.Equal("user  paid .", LogUtil.removePii(msg));
            Assert.Equal("|null|", LogUtil.encodePii(null));
            // Pipes pair from the left, so "|b|" is removed and the unpaired last pipe stays.
            Assert.Equal("ac|d", LogUtil.removePii("a|b|c|d"));
            Assert.Equal("-", LogUtil.removePii("|x|-|x|"));
        }

        [Fact]
        public void StringUtilJoinsSplitsAndSlices()
        {
            // Commas separate items and the spaces around them are dropped, so "b c" stays one
            // item.
            java.util.List parts = StringUtil.split("a, b c,d");
            Assert.Equal("a|b c|d", StringUtil.join(parts, "|"));
            Assert.Equal("x-y", StringUtil.concat(new[] { "x", "y" }, "-"));
            Assert.Equal("b.c", StringUtil.substringAfter("a.b.c", "."));
            Assert.Equal("a", StringUtil.substringBetween("x[a]b]", "[", "]"));
            // Each regex match becomes as many spaces as its length, so "12" gives two spaces and
            // "3" gives one.
            Assert.Equal("a  b ", StringUtil.replaceWithSpaces("a12b3", "\\d+"));
            Assert.Equal("\"a b\"", StringUtil.quoteIfHasSpaces("a b"));
        }

        [Fact]
        public void StringUtilSplitRules()
        {
            // A trailing comma adds no empty item.
            Assert.Equal(new object[] { "a", "b" }, StringUtil.split("a,b,").toArray(new object[0]));
            // Without commas, runs of spaces and tabs separate items, and a leading blank produces
            // an empty first item.
            Assert.Equal(new object[] { "", "a", "b" }, StringUtil.split(" a \t b").toArray(new object[0]));
            Assert.Equal(new object[] { "a", "", "b" }, StringUtil.split("a , ,b").toArray(new object[0]));
            // A non-breaking space is not treated as a separator.
            Assert.Equal(new object[] { "caf\u00e9\u00a0x" }, StringUtil.split("caf\u00e9\u00a0x").toArray(new object[0]));
            Assert.Null(StringUtil.split(null));
        }

        [Fact]
        public void StringUtilJoinConcatAndToStringNulls()
        {
            Assert.Equal("", StringUtil.join((java.util.List)null, ","));
            Assert.Equal("", StringUtil.join((string[])null, ","));
            Assert.Equal("a,null", StringUtil.join(new[] { "a", null }, ","));
            // A null in the first slot throws, while a later null prints as "null".
            Assert.ThrowsAny<Exception>(() => StringUtil.join(new string[] { null, "a" }, ","));
            Assert.Null(StringUtil.concat(null, ","));
            Assert.Equal("", StringUtil.concat(new string[0], ","));
            Assert.Equal("a,null", StringUtil.concat(new[] { "a", null }, ","));
            Assert.Equal("1;null;x", StringUtil.toString(new object[] { 1, null, "x" }, ";"));
            Assert.Equal("", StringUtil.toString(new object[0], ";"));
            // toString fails the same way when the first element is null.
            Assert.Throws<java.lang.NullPointerException>(() => StringUtil.toString(new object[] { null, "x" }, ";"));
        }

        [Fact]
        public void StringUtilSubstringHelpersAndMissingMarkers()
        {
            Assert.Equal("c", StringUtil.substringAfterLast("a.b.c", "."));
            Assert.Equal("a.b", StringUtil.substringBeforeLast("a.b.c", "."));
            Assert.Equal("a", StringUtil.substringBefore("a.b.c", "."));
            // Strings are compared by code unit, so a decomposed Å does not match the precomposed
            // one.
            Assert.Null(StringUtil.substringAfter("A\u030A.b", "\u00C5."));
            Assert.Null(StringUtil.substringAfter("abc", "."));
            Assert.Null(StringUtil.substringAfterLast("abc", "."));
            Assert.Null(StringUtil.substringBefore("abc", "."));
            Assert.Null(StringUtil.substringBeforeLast("abc", "."));
            Assert.Null(StringUtil.substringBetween("abc", "[", "]"));
            // An end marker found only before the start marker counts as missing.
            Assert.Null(StringUtil.substringBetween("a]b[c", "[", "]"));
            Assert.Equal("a\tb", StringUtil.quoteIfHasSpaces("a\tb"));
            Assert.Equal("none", StringUtil.replaceWithSpaces("none", java.util.regex.Pattern.compile("\\d")));
        }

        [Fact]
        public void StringUtilMapToStringSpacesAndRepeats()
        {
            java.util.LinkedHashMap map = new java.util.LinkedHashMap();
            map.put("a", 1);
            map.put("b", null);
            // Entries appear in the map's iteration order, which for LinkedHashMap is insertion
            // order. A null value prints as null.
            Assert.Equal("a=1, b=null", StringUtil.mapToString(map, "=", ", "));
            Assert.Equal("", StringUtil.mapToString(new java.util.HashMap(), "=", ","));
            Assert.Equal("", StringUtil.mapToString(null, "=", ","));
            Assert.Equal("   ", StringUtil.spaces(3));
            // Counts well beyond a few spaces are supported; a negative count throws.
            Assert.Equal(new string(' ', 500), StringUtil.spaces(500));
            Assert.ThrowsAny<Exception>(() => StringUtil.spaces(-1));
            Assert.Equal("xxx", StringUtil.repeatingCharacter('x', 3));
        }
    }
}
