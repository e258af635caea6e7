/*
 * Static helpers over the Java XML APIs (DOM parsing, XSD schemas, XPath and transformation) for
 * building, parsing, querying and serializing DOM documents. Parsing factories first switch off
 * external entities and external DTD loading. With a schema they become namespace aware and report
 * validation problems to the supplied ErrorHandler. The include-expanding parser recursively
 * replaces each include element with the element children of the root of the file it references.
 * XPath queries go through evaluate, which rewrites unprefixed steps to DEFAULT_NS_PREFIX when the
 * context node has a default namespace, and DefaultNamespaceContext binds that prefix.
 * ParseErrorHandler records which severities were reported and logs a formatted message for each.
 */
using System;
using javax.xml.@namespace;
using javax.xml.parsers;
using javax.xml.transform.dom;
using javax.xml.transform.stream;
using javax.xml.transform;
using javax.xml.validation;
using javax.xml.xpath;
using org.w3c.dom;
using org.xml.sax;
using java.io;
using java.util;
using com.intuit.services.fs.common.exception;
using com.intuit.services.fs.common.logging;
using SystemException = com.intuit.services.fs.common.exception.SystemException;

namespace com.intuit.cg.fs.common
{
	
	public sealed class DomUtil : global::java.lang.Object
	{
		/// <summary>
		/// Logger set once by the static constructor and shared by the static methods and by
		/// ParseErrorHandler instances.
		/// </summary>
		private static FSLogger log;

		/// <summary>
		/// Prefix that evaluate puts before unprefixed XPath steps; DefaultNamespaceContext maps it
		/// to the context node's default namespace URI.
		/// </summary>
		public const string DEFAULT_NS_PREFIX = "__x__";
		
		static DomUtil()
		{
			log = FSLogger.getLogger(global::ikvm.@internal.ClassLiteral<DomUtil>.Value);
		}

		public DomUtil()
		{
		}

		/// <summary>
		/// Passing a null stream makes getDocument build an empty document instead of parsing; any
		/// ServiceException from that path is rethrown as a SystemException.
		/// </summary>
		public static Document newDocument()
		{
			try
			{
				return getDocument((InputStream)null);
			}
			catch (ServiceException se)
			{
				throw new SystemException(se);
			}
		}

		public static Document getDocument(InputStream xml)
		{
			return DomUtil.getDocument(xml, null, null);
		}
		
		/// <summary>
		/// A null xml stream yields a new empty Document, not an error. Parse and I/O failures
		/// become ServiceException, while builder configuration failures become SystemException.
		/// </summary>
		public static Document getDocument(InputStream xml, Schema schema, org.xml.sax.ErrorHandler handler)
		{
			try
			{
				DocumentBuilderFactory instance = DocumentBuilderFactory.newInstance();
				// Features are set on the factory before newDocumentBuilder, so the builder
				// created below carries them.
				DomUtil.disableExternalEntities(instance);
				if (schema != null)
				{
					instance.setSchema(schema);
					// Validation against a schema needs namespace awareness so element names can
					// be matched to the schema's namespaces.
					instance.setNamespaceAware(true);
				}
				DocumentBuilder documentBuilder = instance.newDocumentBuilder();
				documentBuilder.setErrorHandler(handler);
				Document result;
				if (xml != null)
				{
					result = documentBuilder.parse(xml);
				}
				else
				{
					result = documentBuilder.newDocument();
				}
				return result;
			}
			catch (SAXException ex)
			{
				throw new ServiceException(ex);
			}
			catch (IOException ex)
			{
				throw new ServiceException(ex);
			}
			catch (ParserConfigurationException ex)
			{
				throw new SystemException(ex);
			}
			catch (global::java.lang.IllegalArgumentException ex)
			{
				throw new SystemException(ex);
			}
		}

		/// <summary>
		/// fileContext must be non-null: a directory is used as is, and a file contributes its
		/// parent directory as the base for include refs. Parsing and error mapping match
		/// getDocument; after parsing, every include element is expanded in place.
		/// </summary>
		public static Document getDocumentAndExpandInclude(File fileContext, InputStream xml, Schema schema, org.xml.sax.ErrorHandler handler)
		{
			try
			{
				File file = null;
				if (fileContext.isDirectory())
				{
					file = fileContext;
				}
				else
				{
					file = fileContext.getParentFile();
				}
				DocumentBuilderFactory instance = DocumentBuilderFactory.newInstance();
				DomUtil.disableExternalEntities(instance);
				if (schema != null)
				{
					instance.setSchema(schema);
					instance.setNamespaceAware(true);
				}
				DocumentBuilder documentBuilder = instance.newDocumentBuilder();
				documentBuilder.setErrorHandler(handler);
				Document result;
				if (xml != null)
				{
					Document document = documentBuilder.parse(xml);
					// Because this goes through evaluate, a document with a default namespace has
					// "include" rewritten with DEFAULT_NS_PREFIX, so only include elements in that
					// namespace are matched.
					NodeList nodeList = DomUtil.select(document, "//include");
					DomUtil.expandIncludes(document, nodeList, file, schema, handler);
					result = document;
				}
				else
				{
					result = documentBuilder.newDocument();
				}
				return result;
			}
			catch (SAXException ex)
			{
				throw new ServiceException(ex);
			}
			catch (IOException ex)
			{
				throw new ServiceException(ex);
			}
			catch (ParserConfigurationException ex)
			{
				throw new SystemException(ex);
			}
			catch (global::java.lang.IllegalArgumentException ex)
			{
				throw new SystemException(ex);
			}
		}

		/// <summary>
		/// For each include element, the ref attribute is resolved against currentDir and that file
		/// is parsed with its own includes already expanded, relative to its own directory. A
		/// missing file raises a ServiceException naming its absolute path.
		/// </summary>
		private static void expandIncludes(Document document, NodeList includeNodes, File currentDir, Schema schema, org.xml.sax.ErrorHandler handler)
		{
			int num = 0;
			while (num < includeNodes.getLength())
			{
				Element element = (Element)includeNodes.item(num);
				Node parent = element.getParentNode();
				File includeFile = new File(currentDir, element.getAttribute("ref"));
				if (includeFile.exists())
				{
					Document includeDocument = DomUtil.getDocumentAndExpandInclude(includeFile, schema, handler);
					Element documentElement = includeDocument.getDocumentElement();
					string attribute = element.getAttribute("rootName");
					// rootName is optional; when it is absent, getAttribute returns an empty
					// string and the check is skipped. For example, rootName="rules" with an
					// included root of <config> throws.
					if (!global::java.lang.String.instancehelper_isEmpty(attribute) && !global::java.lang.String.instancehelper_equals(attribute, documentElement.getNodeName()))
					{
						string message = new System.Text.StringBuilder().Append("Expected root name (").Append(attribute).Append(") not found in Include file: ").Append(includeFile.getAbsolutePath()).ToString();
						throw new ServiceException(message);
					}
					if (documentElement != null)
					{
						NodeList childNodes = documentElement.getChildNodes();
						for (int i = 0; i < childNodes.getLength(); i++)
						{
							Node child = childNodes.item(i);
							if (child is Element)
							{
								// Nodes from another Document cannot be inserted directly, so each
								// element child is deep-copied into this document. Inserting
								// before the include element keeps order: children A and B end up
								// as A, B, include.
								parent.insertBefore(document.importNode(child, true), element);
							}
						}
						// The include element is removed only after all insertions, because it is
						// the reference point for insertBefore. Text and comment children of the
						// included root are dropped.
						parent.removeChild(element);
					}
				}
				else
				{
					string message = new System.Text.StringBuilder().Append("Include file not found: ").Append(includeFile.getAbsolutePath()).ToString();
					throw new ServiceException(message);
				}
				num++;
			}
		}

		/// <summary>
		/// Opens the file itself and passes it as fileContext, so its includes resolve against its
		/// parent directory. The stream is closed on every path. If a failure is already
		/// propagating, a failure while closing is attached to it as suppressed rather than
		/// replacing it. IOExceptions, including a file that cannot be opened, become
		/// ServiceException.
		/// </summary>
		public static Document getDocumentAndExpandInclude(File fileContext, Schema schema, org.xml.sax.ErrorHandler handler)
		{
			try
			{
				FileInputStream fileInputStream = new FileInputStream(fileContext);
				Exception primary = null;
				try
				{
					return DomUtil.getDocumentAndExpandInclude(fileContext, fileInputStream, schema, handler);
				}
				catch (Exception ex)
				{
					primary = ex;
					throw;
				}
				finally
				{
					if (primary != null)
					{
						try
						{
							fileInputStream.close();
						}
						catch (Exception closeException)
						{
							global::java.lang.Throwable.instancehelper_addSuppressed(primary, closeException);
						}
					}
					else
					{
						fileInputStream.close();
					}
				}
			}
			catch (IOException ex)
			{
				throw new ServiceException(ex);
			}
		}
		
		/// <summary>
		/// Uses a fresh XPath and returns null when context is null.
		/// </summary>
		public static NodeList select(Node context, string expression)
		{
			return DomUtil.select(context, expression, DomUtil.createXPath());
		}
		
		/// <summary>
		/// Scans only direct children of parent whose node name equals name and whose id attribute
		/// is in ids. Returns null, not an empty list, when any argument is null or nothing
		/// matches. A missing id reads as an empty string, so an empty string in ids matches
		/// children that have no id.
		/// </summary>
		public static List getChildElementsByID(Node parent, string name, Collection ids)
		{
			List result = null;
			if (parent != null && name != null && ids != null)
			{
				for (Node node = parent.getFirstChild(); node != null; node = node.getNextSibling())
				{
					if (global::java.lang.String.instancehelper_equals(name, node.getNodeName()))
					{
						Element element = (Element)node;
						if (ids.contains(DomUtil.getId(element)))
						{
							if (result == null)
							{
								result = new ArrayList();
							}
							result.add(element);
						}
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Returns null for a null element and an empty string when the id attribute is absent.
		/// </summary>
		public static string getId(Element context)
		{
			string result = null;
			if (context != null)
			{
				result = context.getAttribute("id");
			}
			return result;
		}
		
		/// <summary>
		/// Builder without schema or namespace awareness; here a configuration failure becomes a
		/// ServiceException, unlike in getDocument.
		/// </summary>
		public static DocumentBuilder createBuilder()
		{
			try
			{
				DocumentBuilderFactory instance = DocumentBuilderFactory.newInstance();
				DomUtil.disableExternalEntities(instance);
				return instance.newDocumentBuilder();
			}
			catch (ParserConfigurationException ex)
			{
				throw new ServiceException(ex);
			}
		}

		/// <summary>
		/// Turns off external general entities, external parameter entities and loading of external
		/// DTDs. setFeature throws ParserConfigurationException if a feature is unsupported, and
		/// callers map that to their own exception types.
		/// </summary>
		private static void disableExternalEntities(DocumentBuilderFactory factory)
		{
			factory.setFeature("http://xml.org/sax/features/external-general-entities", false);
			factory.setFeature("http://xml.org/sax/features/external-parameter-entities", false);
			factory.setFeature("http://apache.org/xml/features/nonvalidating/load-external-dtd", false);
		}
		
		/// <summary>
		/// The string is encoded with the platform default charset before parsing.
		/// </summary>
		public static Document parseDocumentFromString(DocumentBuilder builder, string document)
		{
			ByteArrayInputStream inputStream = new ByteArrayInputStream(global::java.lang.String.instancehelper_getBytes(document));
			return DomUtil.parseDocument(builder, inputStream);
		}
		
		public static Document parseDocument(DocumentBuilder builder, InputStream inputStream)
		{
			try
			{
				return builder.parse(inputStream);
			}
			catch (SAXException ex)
			{
				throw new ServiceException(ex);
			}
			catch (IOException ex)
			{
				throw new ServiceException(ex);
			}
		}

		/// <summary>
		/// A null xsd returns a null schema, so getDocument then parses without validation. Schema
		/// compile errors go to handler and, when they throw, become a ServiceException.
		/// </summary>
		public static Schema getSchema(InputStream xsd, org.xml.sax.ErrorHandler handler)
		{
			Schema schema = null;
			if (xsd != null)
			{
				SchemaFactory instance = SchemaFactory.newInstance("http://www.w3.org/2001/XMLSchema");
				StreamSource source = new StreamSource(xsd);
				try
				{
					instance.setErrorHandler(handler);
					schema = instance.newSchema(source);
				}
				catch (SAXException ex)
				{
					throw new ServiceException(ex);
				}
			}
			return schema;
		}
		
		/// <summary>
		/// A null string returns null, unlike newDocument, which returns an empty document.
		/// </summary>
		public static Document getDocument(string xml)
		{
			Document result = null;
			if (xml != null)
			{
				result = DomUtil.getDocument(new ByteArrayInputStream(global::java.lang.String.instancehelper_getBytes(xml)));
			}
			return result;
		}
		
		/// <summary>
		/// Each call returns a new XPath with no namespace context. Reusing one instance keeps the
		/// namespace context that evaluate installs on first use.
		/// </summary>
		public static XPath createXPath()
		{
			return XPathFactory.newInstance().newXPath();
		}
		
		public static string selectStringValue(Node context, string expression)
		{
			return DomUtil.selectStringValue(context, expression, DomUtil.createXPath());
		}
		
		/// <summary>
		/// An expression that matches nothing evaluates to an empty string.
		/// </summary>
		public static string selectStringValue(Node context, string expression, XPath xpath)
		{
			return (string)DomUtil.evaluate(xpath, expression, context, XPathConstants.STRING);
		}
		
		/// <summary>
		/// Wraps id in a one-element list, then returns the first matching child or null.
		/// </summary>
		public static Element getChildElementByID(Node parent, string name, string id)
		{
			Element result = null;
			ArrayList arrayList = new ArrayList(1);
			arrayList.add(id);
			List childElementsByID = DomUtil.getChildElementsByID(parent, name, arrayList);
			if (childElementsByID != null)
			{
				result = (Element)childElementsByID.get(0);
			}
			return result;
		}

		/// <summary>
		/// childElement is an XPath expression relative to node, so a bare name selects child
		/// elements with that name.
		/// </summary>
		public static NodeList getChildElementsByTagName(Node node, string childElement)
		{
			return DomUtil.select(node, childElement, DomUtil.createXPath());
		}

		/// <summary>
		/// Reads the file as text and parses it with createBuilder. The NUMBER result is a Double,
		/// printed and parsed back, so an expression that matches nothing gives NaN.
		/// </summary>
		public static double evaluateNumber(string exp, File xml)
		{
			Document document = DomUtil.parseDocumentFromString(DomUtil.createBuilder(), FileUtil.toString(xml));
			object value = DomUtil.evaluate(XPathFactory.newInstance().newXPath(), exp, document, XPathConstants.NUMBER);
			return global::java.lang.Double.parseDouble(global::java.lang.Object.instancehelper_toString(value));
		}

		public static string evaluateString(string exp, File xml)
		{
			Document document = DomUtil.parseDocumentFromString(DomUtil.createBuilder(), FileUtil.toString(xml));
			object value = DomUtil.evaluate(XPathFactory.newInstance().newXPath(), exp, document, XPathConstants.STRING);
			return global::java.lang.Object.instancehelper_toString(value);
		}

		/// <summary>
		/// Returns the text content of each selected node in list order; the array is empty when
		/// nothing matches.
		/// </summary>
		public static string[] evaluateAsStrings(string exp, File xml)
		{
			Document document = DomUtil.parseDocumentFromString(DomUtil.createBuilder(), FileUtil.toString(xml));
			NodeList nodeList = (NodeList)DomUtil.evaluate(XPathFactory.newInstance().newXPath(), exp, document, XPathConstants.NODESET);
			string[] values = new string[nodeList.getLength()];
			for (int i = 0; i < nodeList.getLength(); i++)
			{
				values[i] = nodeList.item(i).getTextContent();
			}
			return values;
		}
		
		/// <summary>
		/// When the context has a default namespace, unprefixed names cannot match namespaced
		/// elements, so each unprefixed step is prefixed. For example, with a default namespace,
		/// "/root/item[1]/text()" becomes "/__x__:root/__x__:item[1]/text()". Only the start of
		/// each slash-separated token is rewritten, so names inside predicates keep their form. If
		/// the XPath already has some other namespace context, the expression is used unchanged.
		/// </summary>
		public static object evaluate(XPath xpath, string exp, Node context, QName returnType)
		{
			string defaultNamespace = DomUtil.getDefaultNamespace(context);
			string text = exp;
			if (defaultNamespace != null)
			{
				// A namespace context is installed only when none is set; one the caller already
				// set is kept.
				if (xpath.getNamespaceContext() == null)
				{
					xpath.setNamespaceContext(new DomUtil.DefaultNamespaceContext(defaultNamespace));
				}
				if (xpath.getNamespaceContext() is DomUtil.DefaultNamespaceContext)
				{
					// Delimiters are returned as tokens, so the "/" separators survive and plain
					// concatenation below rebuilds the expression.
					StringTokenizer stringTokenizer = new StringTokenizer(text, "/", true);
					string[] array = new string[stringTokenizer.countTokens()];
					for (int i = 0; i < array.Length; i++)
					{
						string token = stringTokenizer.nextToken();
						// A "(" before any "[" marks a function, such as text() or count(, which
						// takes no prefix.
						int paren = global::java.lang.String.instancehelper_indexOf(token, '(');
						int bracket = global::java.lang.String.instancehelper_indexOf(token, '[');
						// A token is prefixed only if it starts with a letter and has no colon.
						// That skips "/", "@id", "." and names already prefixed.
						if (global::java.lang.String.instancehelper_length(token) > 0 && global::java.lang.Character.isLetter(global::java.lang.String.instancehelper_charAt(token, 0)) && global::java.lang.String.instancehelper_indexOf(token, ':') < 0 && (paren < 0 || (bracket >= 0 && bracket < paren)))
						{
							token = new System.Text.StringBuilder().Append(DomUtil.DEFAULT_NS_PREFIX).Append(":").Append(token).ToString();
						}
						array[i] = token;
					}
					global::java.lang.StringBuffer stringBuffer = new global::java.lang.StringBuffer();
					int num = array.Length;
					for (int j = 0; j < num; j++)
					{
						string part = array[j];
						stringBuffer.append(part);
					}
					text = stringBuffer.toString();
				}
			}
			try
			{
				return xpath.evaluate(text, context, returnType);
			}
			catch (XPathExpressionException ex)
			{
				string message = new System.Text.StringBuilder().Append("Invalid XPath expression: ").Append(text).ToString();
				throw new SystemException(message, ex);
			}
		}
		
		/// <summary>
		/// Returns the URI bound to no prefix in scope at context, or null. A null context is
		/// caught and also gives null, so evaluate skips the rewrite.
		/// </summary>
		private static string getDefaultNamespace(Node context)
		{
			string result;
			try
			{
				result = context.lookupNamespaceURI(null);
			}
			catch (NullReferenceException)
			{
				result = null;
			}
			catch (global::java.lang.NullPointerException)
			{
				result = null;
			}
			return result;
		}
		
		/// <summary>
		/// NODESET evaluation; a null context returns null instead of evaluating.
		/// </summary>
		public static NodeList select(Node context, string expression, XPath xpath)
		{
			NodeList result = null;
			if (context != null)
			{
				result = (NodeList)DomUtil.evaluate(xpath, expression, context, XPathConstants.NODESET);
			}
			return result;
		}
		
		public static Node selectSingleNode(Node context, string expression)
		{
			return DomUtil.selectSingleNode(context, expression, DomUtil.createXPath());
		}
		
		/// <summary>
		/// NODE evaluation returns the first match in document order, or null; a null context also
		/// returns null.
		/// </summary>
		public static Node selectSingleNode(Node context, string expression, XPath xpath)
		{
			Node result = null;
			if (context != null)
			{
				result = (Node)DomUtil.evaluate(xpath, expression, context, XPathConstants.NODE);
			}
			return result;
		}
		
		/// <summary>
		/// ByteArrayOutputStream.toString decodes the serialized bytes with the platform default
		/// charset.
		/// </summary>
		public static string toString(Node domNode, bool indent, bool xmlDeclaration)
		{
			ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
			DomUtil.writeXml(domNode, byteArrayOutputStream, indent, xmlDeclaration);
			return byteArrayOutputStream.toString();
		}
		
		public static void writeXml(Node domNode, OutputStream os)
		{
			// Defaults to indented output without an XML declaration.
			DomUtil.writeXml(domNode, os, true);
		}
		
		public static void writeXml(Node domNode, OutputStream os, bool indent)
		{
			DomUtil.writeXml(domNode, os, indent, false);
		}
		
		/// <summary>
		/// An identity Transformer copies domNode unchanged to the stream.
		/// TransformerConfigurationException is a subclass of TransformerException, so its catch
		/// must come first to map it to SystemException; other transform failures become
		/// ServiceException.
		/// </summary>
		public static void writeXml(Node domNode, OutputStream os, bool indent, bool xmlDeclaration)
		{
			DOMSource xmlSource = new DOMSource(domNode);
			StreamResult outputTarget = new StreamResult(os);
			TransformerFactory instance = TransformerFactory.newInstance();
			try
			{
				Transformer transformer = instance.newTransformer();
				transformer.setOutputProperty("omit-xml-declaration", !xmlDeclaration ? "yes" : "no");
				transformer.setOutputProperty("indent", indent ? "yes" : "no");
				transformer.transform(xmlSource, outputTarget);
			}
			catch (TransformerConfigurationException ex)
			{
				throw new SystemException(ex);
			}
			catch (TransformerException ex)
			{
				throw new ServiceException(ex);
			}
		}
		
		/// <summary>
		/// Returns null when the element is null or the attribute is absent, where getAttribute
		/// would give an empty string.
		/// </summary>
		public static string getAttributeText(Element context, string attrName)
		{
			string result = null;
			if (context != null)
			{
				Attr attributeNode = context.getAttributeNode(attrName);
				if (attributeNode != null)
				{
					result = attributeNode.getTextContent();
				}
			}
			return result;
		}
		
		/// <summary>
		/// Returns the first direct child whose node name equals name, or null; descendants deeper
		/// than one level are not searched.
		/// </summary>
		public static Node getChildNodeByName(Node parent, string name)
		{
			Node result = null;
			if (parent != null)
			{
				for (Node node = parent.getFirstChild(); node != null; node = node.getNextSibling())
				{
					if (global::java.lang.String.instancehelper_equals(name, node.getNodeName()))
					{
						result = node;
						break;
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// A matching node is detached from its parent and its subtree is not visited. A null name
		/// matches any name of the given type. Children are visited from last to first, so removing
		/// one does not shift the indices of those still to visit. A node that matches itself must
		/// have a parent.
		/// </summary>
		public static void removeAll(Node node, short nodeType, string name)
		{
			if (node.getNodeType() == nodeType && (name == null || global::java.lang.String.instancehelper_equals(node.getNodeName(), name)))
			{
				node.getParentNode().removeChild(node);
			}
			else
			{
				NodeList childNodes = node.getChildNodes();
				for (int i = childNodes.getLength() - 1; i >= 0; i--)
				{
					DomUtil.removeAll(childNodes.item(i), nodeType, name);
				}
			}
		}
		
		/// <summary>
		/// Returns the value of the first attribute named "type" or ending in ":type", such as
		/// xsi:type, or "Text" when there is none. Attribute order in a NamedNodeMap is not
		/// specified, so which one wins when both forms are present depends on the DOM.
		/// </summary>
		public static string getType(Element context)
		{
			NamedNodeMap attributes = context.getAttributes();
			for (int i = 0; i < attributes.getLength(); i++)
			{
				Node node = attributes.item(i);
				string nodeName = node.getNodeName();
				if (global::java.lang.String.instancehelper_endsWith(nodeName, ":type") || global::java.lang.String.instancehelper_equals("type", nodeName))
				{
					return node.getNodeValue();
				}
			}
			return "Text";
		}
		
		/// <summary>
		/// Node type 8 is the DOM comment node type, and a null name matches every comment.
		/// </summary>
		public static void removeAllComments(Node node)
		{
			DomUtil.removeAll(node, (short)8, null);
		}
		
		public static string makeNamespaceAgnostic(string xpath)
		{
			string[] array = global::java.lang.String.instancehelper_split(xpath, "/");
			string text = array[0];
			for (int i = 1; i < array.Length; i++)
			{
				string text2 = array[i];
				text = new System.Text.StringBuilder().Append(text).Append("/").ToString();
				// An empty segment comes from "//" and stays empty, so the descendant step is kept.
				if (global::java.lang.String.instancehelper_length(text2) == 0 || global::java.lang.String.instancehelper_startsWith(text2, "@") || global::java.lang.String.instancehelper_equals(text2, "*"))
				{
					text = new System.Text.StringBuilder().Append(text).Append(text2).ToString();
				}
				else if (text2.Contains("["))
				{
					string text3 = StringUtil.substringBefore(text2, "[");
					text = new System.Text.StringBuilder().Append(text).Append("*[local-name()='").Append(text3).Append("'][").Append(StringUtil.substringAfter(text2, "[")).ToString();
				}
				else if (text2.Contains("("))
				{
					text = new System.Text.StringBuilder().Append(text).Append(text2).ToString();
				}
				else
				{
					text = new System.Text.StringBuilder().Append(text).Append("*[local-name()='").Append(text2).Append("']").ToString();
				}
			}
			return text;
		}
		
		/// <summary>
		/// filename is looked up as a class resource next to DomUtil. A schema error is logged
		/// rather than thrown, and null is returned.
		/// </summary>
		public static Schema loadSchema(string filename)
		{
			Schema schema = null;
			SchemaFactory instance = SchemaFactory.newInstance("http://www.w3.org/2001/XMLSchema");
			try
			{
				schema = instance.newSchema(global::ikvm.@internal.ClassLiteral<DomUtil>.Value.getResource(filename));
			}
			catch (SAXException ex)
			{
				DomUtil.log.error(new System.Text.StringBuilder().Append(ex.toString()).Append(" ").Append(filename).ToString());
			}
			return schema;
		}

		/// <summary>
		/// Resolves only DEFAULT_NS_PREFIX and "xsi"; any other prefix yields null, and reverse
		/// lookups always return null.
		/// </summary>
		public class DefaultNamespaceContext : global::java.lang.Object, NamespaceContext
		{
			
			private Map nsMap;
			
			public virtual string getNamespaceURI(string prefix)
			{
				return (string)nsMap.get(prefix);
			}
			
			public virtual string getPrefix(string namespaceURI)
			{
				return null;
			}
			
			public virtual Iterator getPrefixes(string namespaceURI)
			{
				return null;
			}
			
			public DefaultNamespaceContext(string defaultNS)
			{
				this.nsMap = new HashMap();
				this.nsMap.put(DomUtil.DEFAULT_NS_PREFIX, defaultNS);
				this.nsMap.put("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			}
		}

		/// <summary>
		/// Records whether errors, fatal errors or warnings were reported and logs each one. These
		/// methods return without throwing, so recoverable errors and warnings do not stop parsing;
		/// callers check the flags afterwards.
		/// </summary>
		public class ParseErrorHandler : global::java.lang.Object, org.xml.sax.ErrorHandler
		{
			/// <summary>
			/// Label used in messages when the exception carries no system id.
			/// </summary>
			private string source;

			private bool err;

			private bool fatalErr;

			private bool warn;

			public virtual bool isError()
			{
				return err;
			}

			public virtual bool isFatalError()
			{
				return fatalErr;
			}

			public virtual bool isWarning()
			{
				return warn;
			}

			private string formatMessage(string type, SAXParseException spe)
			{
				global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(type).append(": Invalid XML in ");
				if (spe.getSystemId() != null)
				{
					stringBuilder.append(spe.getSystemId()).append(" ");
				}
				else if (this.source != null)
				{
					stringBuilder.append(this.source).append(" ");
				}
				stringBuilder.append("line ").append(spe.getLineNumber()).append(", column ").append(spe.getColumnNumber());
				string text = spe.getMessage();
				if (global::java.lang.String.instancehelper_startsWith(text, "cvc"))
				{
					int num = global::java.lang.String.instancehelper_indexOf(text, 58);
					if (num > 0)
					{
						string value = global::java.lang.String.instancehelper_substring(text, 0, num);
						stringBuilder.insert(global::java.lang.String.instancehelper_length(type), ")").insert(global::java.lang.String.instancehelper_length(type), value).insert(global::java.lang.String.instancehelper_length(type), " (");
						text = global::java.lang.String.instancehelper_substring(text, num);
					}
				}
				stringBuilder.append(" ").append(text);
				return stringBuilder.toString();
			}

			public virtual void error(SAXParseException exception)
			{
				err = true;
				DomUtil.log.error(formatMessage("Error", exception));
			}

			public virtual void fatalError(SAXParseException exception)
			{
				fatalErr = true;
				DomUtil.log.error(formatMessage("Fatal Error", exception));
			}

			public virtual void warning(SAXParseException exception)
			{
				warn = true;
				DomUtil.log.warn(formatMessage("Warning", exception));
			}

			public ParseErrorHandler(string s)
			{
				this.err = false;
				this.fatalErr = false;
				this.warn = false;
				this.source = s;
			}
		}
	}
}
