/*
 * xUnit tests of DomUtil covering parsing from strings, streams and files, expansion of include
 * elements, XPath selection on documents parsed with and without a schema, lookups of child
 * elements by id, name and type, node removal, and serialization. The Xsd and NsDoc constants and
 * the In helper are shared with DomUtilLogTests, which validates documents through
 * ParseErrorHandler and checks the captured console text. Names and ChildNames turn a node list
 * into one comma-joined string of node names, so that a whole child order can be compared in a
 * single assertion.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using com.intuit.cg.fs.common;
using com.intuit.services.fs.common.exception;
using org.w3c.dom;
using Xunit;
using SystemException = com.intuit.services.fs.common.exception.SystemException;

namespace tests
{
    public class DomUtilTests
    {
        /// <summary>
        /// Declares root in namespace urn:t, holding one or more item elements whose content must
        /// be an xs:int, each with an optional string id. elementFormDefault='qualified' puts the
        /// nested item elements in urn:t too, which is what lets NsDoc match.
        /// </summary>
        internal const string Xsd = "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:t' xmlns='urn:t' elementFormDefault='qualified'>"
            + "<xs:element name='root'><xs:complexType><xs:sequence><xs:element name='item' maxOccurs='unbounded'><xs:complexType><xs:simpleContent>"
            + "<xs:extension base='xs:int'><xs:attribute name='id' type='xs:string'/></xs:extension></xs:simpleContent></xs:complexType></xs:element>"
            + "</xs:sequence></xs:complexType></xs:element></xs:schema>";

        /// <summary>
        /// Valid against Xsd, because the default xmlns puts root and both items in urn:t. The
        /// newlines leave whitespace text between the elements, so the two items sit on the second
        /// and third lines of the XML.
        /// </summary>
        internal const string NsDoc = "<root xmlns='urn:t'>\n<item id='1'>5</item>\n<item id='2'>7</item></root>";

        /// <summary>
        /// Encodes the text as UTF-8 bytes in a Java-style in-memory stream, the form taken by the
        /// stream overloads of getDocument, getSchema and getDocumentAndExpandInclude.
        /// </summary>
        internal static java.io.InputStream In(string s)
        {
            return new java.io.ByteArrayInputStream(Encoding.UTF8.GetBytes(s));
        }

        /// <summary>
        /// Reads items in index order from 0 to getLength() - 1. An empty list gives "", which
        /// RemovesNodesAtAnyDepth relies on.
        /// </summary>
        private static string Names(NodeList list)
        {
            return string.Join(",", Enumerable.Range(0, list.getLength()).Select(i => list.item(i).getNodeName()));
        }

        private static string ChildNames(Node node)
        {
            return Names(node.getChildNodes());
        }

        [Fact]
        public void ParsesStringsStreamsAndBuilders()
        {
            Document doc = DomUtil.getDocument("<root><a>x</a></root>");
            Assert.Equal("x", DomUtil.selectStringValue(doc, "/root/a"));
            Assert.Equal("a", DomUtil.getDocument(In("<a/>")).getDocumentElement().getNodeName());
            Assert.Equal("b", DomUtil.parseDocumentFromString(DomUtil.createBuilder(), "<b><c/></b>").getDocumentElement().getNodeName());
            // A fresh document has no root element yet, so getDocumentElement must give null
            // rather than throw.
            Assert.Null(DomUtil.newDocument().getDocumentElement());
            // The cast selects the string overload; a null string is expected to give a null
            // document, not an exception.
            Assert.Null(DomUtil.getDocument((string)null));

            // The inner b is never closed. That malformed XML must surface as a ServiceException
            // whose message includes the SAX exception's class name.
            ServiceException e = Assert.Throws<ServiceException>(() => DomUtil.getDocument("<a><b></a>"));
            Assert.Contains("SAXParseException", e.getMessage());
            Assert.Throws<ServiceException>(() => DomUtil.parseDocumentFromString(DomUtil.createBuilder(), "not xml"));
            // A schema with errors fails without a handler too; no schema means no validation.
            Assert.Null(DomUtil.getSchema(null, null));
            // The type 'nope' is declared nowhere, which makes the schema itself invalid.
            Assert.Throws<ServiceException>(() => DomUtil.getSchema(In("<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='a' type='nope'/></xs:schema>"), null));
        }

        [Fact]
        public void IncludesAreExpandedInPlaceAndNested()
        {
            using TempDir dir = new TempDir();
            // The include's ref is resolved against the folder of main.xml, and rootName requires
            // the included root to be part. The part element itself is not kept; its content takes
            // the include's place, between a and z.
            string main = dir.File("main.xml", "<root><a/><include ref='sub/part.xml' rootName='part'/><z/></root>");
            // Besides b, part.xml holds a comment and a text node, which the expected names show
            // are not carried over. Its own include names leaf.xml, which resolves against sub,
            // the folder of part.xml, not against the folder of main.xml.
            dir.File("sub/part.xml", "<part><b/><!--c-->text<include ref='leaf.xml'/></part>");
            dir.File("sub/leaf.xml", "<leaf><c/><d/></leaf>");

            Document doc = DomUtil.getDocumentAndExpandInclude(new java.io.File(main), null, null);
            // Traced: a, then b from part.xml, then c and d from leaf.xml through the nested
            // include, then z.
            Assert.Equal("a,b,c,d,z", ChildNames(doc.getDocumentElement()));
        }

        [Fact]
        public void IncludeErrorsAndContexts()
        {
            using TempDir dir = new TempDir();
            dir.File("part.xml", "<part><p/></part>");
            string wrongRoot = dir.File("wrong.xml", "<r><include ref='part.xml' rootName='other'/></r>");
            string missing = dir.File("missing.xml", "<r><include ref='nope.xml'/></r>");
            java.io.File folder = new java.io.File(dir.Path);

            // rootName 'other' does not match the root 'part' of part.xml. The message names the
            // included file by its path joined to the including file's folder.
            ServiceException e = Assert.Throws<ServiceException>(() => DomUtil.getDocumentAndExpandInclude(new java.io.File(wrongRoot), null, null));
            Assert.Equal("Expected root name (other) not found in Include file: " + Path.Combine(dir.Path, "part.xml"), e.getMessage());
            // An include without rootName still needs its file to exist; the message again carries
            // the path resolved against the including file's folder.
            e = Assert.Throws<ServiceException>(() => DomUtil.getDocumentAndExpandInclude(new java.io.File(missing), null, null));
            Assert.Equal("Include file not found: " + Path.Combine(dir.Path, "nope.xml"), e.getMessage());
            // A top-level file that does not exist also fails as ServiceException, not as a Java
            // or .NET I/O exception.
            Assert.Throws<ServiceException>(() => DomUtil.getDocumentAndExpandInclude(new java.io.File(Path.Combine(dir.Path, "absent.xml")), null, null));

            // A folder as context resolves refs inside it; an empty rootName skips the check; no stream gives an empty document.
            Document doc = DomUtil.getDocumentAndExpandInclude(folder, In("<r><include ref='part.xml' rootName=''/><x/></r>"), null, null);
            // The stream is the document itself, and the folder serves only to resolve refs; the p
            // from part.xml lands before x.
            Assert.Equal("p,x", ChildNames(doc.getDocumentElement()));
            Assert.Null(DomUtil.getDocumentAndExpandInclude(folder, null, null, null).getDocumentElement());
        }

        [Fact]
        public void SelectsOnDocumentWithoutNamespaceAwareness()
        {
            // Parsed without a schema, a default xmlns does not hide elements from plain paths.
            Document doc = DomUtil.getDocument("<root xmlns='urn:t'><item id='1'>a</item><item id='2'>b</item><other/></root>");
            // Although root declares a default namespace, the unprefixed //item still finds both
            // items and skips other.
            Assert.Equal("item,item", Names(DomUtil.select(doc, "//item")));
            Assert.Equal("b", DomUtil.selectStringValue(doc, "/root/item[@id='2']"));
            Assert.Equal("a", DomUtil.selectSingleNode(doc, "/root/item").getTextContent());
            // Only element children named item count, so the sibling other is left out of the
            // length of 2.
            Assert.Equal(2, DomUtil.getChildElementsByTagName(doc.getDocumentElement(), "item").getLength());
            // A path that matches nothing must give null, not an empty node.
            Assert.Null(DomUtil.selectSingleNode(doc, "/root/none"));
            // A null document gives null from both select and selectSingleNode, without an
            // exception.
            Assert.Null(DomUtil.select(null, "//item"));
            Assert.Null(DomUtil.selectSingleNode(null, "//item"));

            // A path that cannot be parsed must raise the project's SystemException, aliased at
            // the top so that it is not .NET's System.SystemException, with the expression quoted
            // in the message.
            SystemException e = Assert.Throws<SystemException>(() => DomUtil.select(doc, "/root/["));
            Assert.Equal("Invalid XPath expression: /root/[", e.getMessage());
        }

        [Fact]
        public void SelectsOnNamespaceAwareDocumentByRewritingNames()
        {
            // Parsed against Xsd, root and item are in urn:t. The assertions below require that
            // plain unprefixed paths still find them.
            Document doc = DomUtil.getDocument(In(NsDoc), DomUtil.getSchema(In(Xsd), null), null);
            Assert.Equal("7", DomUtil.selectStringValue(doc, "/root/item[@id='2']"));
            Assert.Equal(2, DomUtil.select(doc, "//item").getLength());
            Assert.Equal(2, DomUtil.getChildElementsByTagName(doc.getDocumentElement(), "item").getLength());
            // A path that was already passed through makeNamespaceAgnostic is accepted as well and
            // selects the first item, whose text is 5.
            Assert.Equal("5", DomUtil.selectSingleNode(doc, DomUtil.makeNamespaceAgnostic("/root/item[1]")).getTextContent());
            // Name steps get the default prefix, function names do not.
            Assert.Equal("2", DomUtil.selectStringValue(doc, "count(/root/item)"));
            // text() is a node test, not a name step, and must be left alone; the first item's
            // text is 5.
            Assert.Equal("5", DomUtil.selectStringValue(doc, "/root/item[1]/text()"));
        }

        [Fact]
        public void MakesPathsNamespaceAgnostic()
        {
            // Each element name step becomes *[local-name()='name'], with its own predicate [2]
            // kept after it. The attribute step @id is not rewritten.
            Assert.Equal("/*[local-name()='a']/*[local-name()='b'][2]/@id", DomUtil.makeNamespaceAgnostic("/a/b[2]/@id"));
            // The wildcard steps and text() pass through unchanged; only a is rewritten.
            Assert.Equal("*/*[local-name()='a']/*/text()", DomUtil.makeNamespaceAgnostic("*/a/*/text()"));
            // The relative path's leading name x stays as written, unlike the later step y, and
            // the trailing slash is dropped.
            Assert.Equal("x/*[local-name()='y']", DomUtil.makeNamespaceAgnostic("x/y/"));
            // Both // descendant steps are kept, and @id after // is still left as is.
            Assert.Equal("//*[local-name()='a']//@id", DomUtil.makeNamespaceAgnostic("//a//@id"));
        }

        [Fact]
        public void EvaluatesExpressionsOnFile()
        {
            using TempDir dir = new TempDir();
            java.io.File file = new java.io.File(dir.File("n.xml", "<root xmlns='urn:t'><item>2</item><item>3.5</item></root>"));
            // The file has a default namespace, yet count(//item) must still find both items,
            // giving 2.0.
            Assert.Equal(2.0, DomUtil.evaluateNumber("count(//item)", file));
            // sum converts each item's text to a number: 2 + 3.5 = 5.5.
            Assert.Equal(5.5, DomUtil.evaluateNumber("sum(/root/item)", file));
            // A path that matches nothing converts to NaN as a number, not to zero and not to an
            // exception.
            Assert.True(double.IsNaN(DomUtil.evaluateNumber("/root/none", file)));
            Assert.Equal("3.5", DomUtil.evaluateString("/root/item[2]", file));
            // One string per matched node, in document order; when nothing matches, the collection
            // is empty rather than null.
            Assert.Equal(new[] { "2", "3.5" }, DomUtil.evaluateAsStrings("//item", file));
            Assert.Empty(DomUtil.evaluateAsStrings("//none", file));
            // The invalid path surfaces as SystemException from the string evaluation too.
            Assert.Throws<SystemException>(() => DomUtil.evaluateString("//[", file));
        }

        [Fact]
        public void FindsChildrenIdsAttributesAndTypes()
        {
            // The children of r are f with id 1, a comment, f with id 2, g with id 1 and f with id
            // 3. The prefixes xsi and z are never declared, yet the parse is expected to succeed.
            Document doc = DomUtil.getDocument("<r><f id='1' type='Money' xsi:type='Int'/><!--c--><f id='2' z:type='Date' type='X'/><g id='1'/><f id='3'/></r>");
            Element root = doc.getDocumentElement();
            Assert.Equal("1", DomUtil.getId(DomUtil.getChildElementByID(root, "f", "1")));
            // A match needs both the element name and the id. g also has id 1 but is not an f, and
            // no f has id 9.
            Assert.Null(DomUtil.getChildElementByID(root, "f", "9"));
            // The ids are asked for as 3 then 1, but found.get(0) has id 1, so results come in
            // document order, not in the order of the requested ids.
            java.util.List found = DomUtil.getChildElementsByID(root, "f", java.util.Arrays.asList("3", "1"));
            Assert.Equal(2, found.size());
            Assert.Equal("1", DomUtil.getId((Element)found.get(0)));
            // A null id list gives null, not an empty list.
            Assert.Null(DomUtil.getChildElementsByID(root, "f", null));
            Assert.Null(DomUtil.getId(null));

            Element f2 = DomUtil.getChildElementByID(root, "f", "2");
            // getAttributeText looks attributes up by their full prefixed name. A missing
            // attribute gives null from it, while getAttribute gives "".
            Assert.Equal("Date", DomUtil.getAttributeText(f2, "z:type"));
            Assert.Null(DomUtil.getAttributeText(f2, "none"));
            Assert.Equal("", f2.getAttribute("none"));
            // Matching is by node name over all child nodes, so a comment is found by its name
            // #comment.
            Assert.Equal("#comment", DomUtil.getChildNodeByName(root, "#comment").getNodeName());
            Assert.Equal("g", DomUtil.getChildNodeByName(root, "g").getNodeName());
            Assert.Null(DomUtil.getChildNodeByName(root, "none"));

            // The first "type" or "*:type" attribute in name order wins; none gives "Text".
            Assert.Equal("Money", DomUtil.getType((Element)root.getFirstChild()));
            // The names of f2 sort as id, type, z:type, so type=X wins over z:type=Date.
            Assert.Equal("X", DomUtil.getType(f2));
            Assert.Equal("Text", DomUtil.getType((Element)DomUtil.getChildNodeByName(root, "g")));
            // With only xsi:type present, the prefixed form is the one found, giving Int.
            Assert.Equal("Int", DomUtil.getType((Element)DomUtil.getDocument("<f xsi:type='Int'/>").getDocumentElement()));
        }

        [Fact]
        public void RemovesNodesAtAnyDepth()
        {
            Document doc = DomUtil.getDocument("<r><!--1--><b/><b/><a><!--2--><b><c/></b><x/></a><b/></r>");
            // Both comments go, including the one nested inside a.
            DomUtil.removeAllComments(doc);
            Assert.Equal("b,b,a,b", ChildNames(doc.getDocumentElement()));
            // Node type 1 is the DOM element type. Every b at any depth is removed: the three
            // directly under r, and the one inside a together with its child c.
            DomUtil.removeAll(doc, 1, "b");
            Assert.Equal("a", ChildNames(doc.getDocumentElement()));
            Assert.Equal("x", ChildNames(doc.getDocumentElement().getFirstChild()));
            // A null name matches elements of any name. Called on the root element, it removes the
            // root too, which leaves the document with no children.
            DomUtil.removeAll(doc.getDocumentElement(), 1, null);
            Assert.Equal("", ChildNames(doc));
        }

        [Fact]
        public void WritesXmlWithIndentAndDeclaration()
        {
            Document doc = DomUtil.getDocument("<r><a x='1'/><b>t</b></r>");
            string nl = Environment.NewLine;
            // The two flags are indent and declaration. With both false the output is a single
            // line, and attributes come out double-quoted even though the input used single
            // quotes.
            Assert.Equal("<r><a x=\"1\"/><b>t</b></r>", DomUtil.toString(doc, false, false));
            // With both flags set: a declaration with standalone="no", then the platform newline,
            // and four spaces of indent per level. b, which holds only text, stays on one line.
            Assert.Equal("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>" + nl + "<r>" + nl + "    <a x=\"1\"/>" + nl + "    <b>t</b>" + nl + "</r>",
                DomUtil.toString(doc, true, true));
            // A single node is written without a declaration even when indent is on.
            Assert.Equal("<b>t</b>", DomUtil.toString(DomUtil.getChildNodeByName(doc.getDocumentElement(), "b"), true, false));

            java.io.ByteArrayOutputStream os = new java.io.ByteArrayOutputStream();
            DomUtil.writeXml(doc, os);
            // writeXml without a flag must equal toString(doc, true, false), that is, indented and
            // without a declaration.
            Assert.Equal(DomUtil.toString(doc, true, false), os.toString());
            os = new java.io.ByteArrayOutputStream();
            // An explicit false turns indentation off, giving the same single line as
            // toString(doc, false, false).
            DomUtil.writeXml(doc, os, false);
            Assert.Equal("<r><a x=\"1\"/><b>t</b></r>", os.toString());
        }
    }

    /// <summary>
    /// xUnit runs the test classes of one collection one after another, so the console capture here
    /// does not mix with output from other classes in the "global" collection.
    /// </summary>
    [Collection("global")]
    public class DomUtilLogTests
    {
        [Fact]
        public void ValidatesAgainstSchemaThroughParseErrorHandler()
        {
            using ConsoleCapture console = new ConsoleCapture();
            // The schema is built with its own handler, which must see no errors, because Xsd is
            // valid.
            javax.xml.validation.Schema schema = DomUtil.getSchema(DomUtilTests.In(DomUtilTests.Xsd), new DomUtil.ParseErrorHandler("s.xsd"));
            DomUtil.ParseErrorHandler ok = new DomUtil.ParseErrorHandler("ok.xml");
            DomUtil.getDocument(DomUtilTests.In(DomUtilTests.NsDoc), schema, ok);
            // A valid document raises none of the three flags.
            Assert.False(ok.isError() || ok.isFatalError() || ok.isWarning());
            // Content that a lax wildcard allows is reported as nothing.
            javax.xml.validation.Schema lax = DomUtil.getSchema(DomUtilTests.In("<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='w'><xs:complexType>"
                + "<xs:sequence><xs:any processContents='lax'/></xs:sequence><xs:anyAttribute processContents='lax'/></xs:complexType></xs:element></xs:schema>"), null);
            // The same handler ok is reused. Attribute a and element x have no declarations and
            // are matched only by the lax wildcards, and they must raise neither an error nor a
            // warning.
            DomUtil.getDocument(DomUtilTests.In("<w a='1'><x b='2'/></w>"), lax, ok);
            Assert.False(ok.isError() || ok.isWarning());

            DomUtil.ParseErrorHandler bad = new DomUtil.ParseErrorHandler("doc.xml");
            Document doc = DomUtil.getDocument(DomUtilTests.In("<root xmlns='urn:t'>\n<item>5</item>\n<item>x</item></root>"), schema, bad);
            Assert.NotNull(doc);
            Assert.True(bad.isError());
            Assert.False(bad.isFatalError());
            // The expected log line carries an #ERROR: marker and "Message=Error:", then the
            // location, then the validator's own text.
            Assert.Matches(new Regex(@"#ERROR: .*Message=Error: Invalid XML in doc\.xml line 3, column \d+ The 'urn:t:item' element is invalid"), console.Out.ToString());

            // Flags are never reset, and a not well-formed document is fatal and throws.
            DomUtil.getDocument(DomUtilTests.In("<other xmlns='urn:t'/>"), schema, bad);
            Assert.Contains("Message=Error: Invalid XML in doc.xml line 1", console.Out.ToString());
            // <a> is never closed, so the document is not well-formed, and this fails even with no
            // schema at all.
            Assert.Throws<ServiceException>(() => DomUtil.getDocument(DomUtilTests.In("<root>\n<a></root>"), null, bad));
            // isError is still set from the earlier documents, isFatalError is now set too, and no
            // warning was ever raised.
            Assert.True(bad.isError() && bad.isFatalError() && !bad.isWarning());
            // Fatal errors log as "Fatal Error:". The [^:] after the column requires that the text
            // following it does not begin with a colon.
            Assert.Matches(new Regex(@"Message=Fatal Error: Invalid XML in doc\.xml line 2, column \d+ [^:]"), console.Out.ToString());

            DomUtil.ParseErrorHandler xsd = new DomUtil.ParseErrorHandler("bad.xsd");
            // With a handler, schema errors are reported and a Schema is still made.
            Assert.NotNull(DomUtil.getSchema(DomUtilTests.In("<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='a' type='nope'/></xs:schema>"), xsd));
            Assert.True(xsd.isError());
            // Schema errors use the same log format, named by the handler's file name bad.xsd.
            Assert.Contains("Message=Error: Invalid XML in bad.xsd line 1", console.Out.ToString());
        }

        [Fact]
        public void LoadsSchemaFromResourceBesideAssembly()
        {
            // A plain resource name is looked up in the folder that mirrors DomUtil's namespace
            // under the test's base directory, and a name that starts with / is looked up in the
            // base directory itself, so the files are written there.
            string folder = Path.Combine(AppContext.BaseDirectory, "com", "intuit", "cg", "fs", "common");
            Directory.CreateDirectory(folder);
            string good = Path.Combine(folder, "t3-good.xsd"), broken = Path.Combine(folder, "t3-broken.xsd"), root = Path.Combine(AppContext.BaseDirectory, "t3-root.xsd");
            File.WriteAllText(good, DomUtilTests.Xsd);
            File.WriteAllText(root, DomUtilTests.Xsd);
            File.WriteAllText(broken, "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='a' type='nope'/></xs:schema>");
            try
            {
                using ConsoleCapture console = new ConsoleCapture();
                javax.xml.validation.Schema schema = DomUtil.loadSchema("t3-good.xsd");
                DomUtil.ParseErrorHandler handler = new DomUtil.ParseErrorHandler("d.xml");
                // The undeclared bad element inside root makes validation against the loaded
                // schema report an error through the handler.
                DomUtil.getDocument(DomUtilTests.In("<root xmlns='urn:t'><bad/></root>"), schema, handler);
                Assert.True(handler.isError());
                Assert.Contains("Message=Error: Invalid XML in d.xml", console.Out.ToString());
                // The leading slash makes the name resolve from the base directory, where
                // t3-root.xsd was written.
                Assert.NotNull(DomUtil.loadSchema("/t3-root.xsd"));

                // A broken schema is logged and gives null; a missing one is not caught.
                Assert.Null(DomUtil.loadSchema("t3-broken.xsd"));
                // The logged text is SAXParseException's toString: the class name, a file: URL
                // system id with forward slashes, the line, the column and the message, followed
                // by the schema's file name.
                Assert.Matches(new Regex(@"#ERROR: .*Message=org\.xml\.sax\.SAXParseException; systemId: file:/\S*/t3-broken\.xsd; lineNumber: 1; columnNumber: \d+; Type 'nope' is not declared\. t3-broken\.xsd; "),
                    console.Out.ToString());
                // The expected NullPointerException is the one that newSchema(URL) throws when its
                // URL is null.
                Assert.Throws<java.lang.NullPointerException>(() => DomUtil.loadSchema("t3-missing.xsd"));
            }
            finally
            {
                // The deletes run in finally, so the written schema files do not outlive the test
                // even when an assertion fails.
                File.Delete(good);
                File.Delete(broken);
                File.Delete(root);
            }
        }
    }
}
