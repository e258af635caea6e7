// Stand-in for javax.xml.transform (+ .dom, .stream): the identity Transformer, serializing a DOM node as Java does, in UTF-8.
using System.Collections.Generic;
using System.Text;
using System.Xml;
using org.w3c.dom;

namespace javax.xml.transform
{
    public interface Source
    {
    }

    public interface Result
    {
    }

    public abstract class TransformerFactory : java.lang.Object
    {
        public static TransformerFactory newInstance()
        {
            // Always the built-in class, while Java first looks for a factory named by a system
            // property or a service provider.
            return new Impl();
        }

        public virtual Transformer newTransformer()
        {
            return new Transformer.Impl();
        }

        private sealed class Impl : TransformerFactory
        {
        }
    }

    public abstract class Transformer : java.lang.Object
    {
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>();

        private Transformer()
        {
        }

        public virtual void setOutputProperty(string name, string value)
        {
            // Any name is stored without a check; Java rejects an unsupported unqualified name
            // with IllegalArgumentException, and only indent and omit-xml-declaration have an
            // effect here.
            properties[name] = value;
        }

        /// <summary>Writes the DOMSource's node to the StreamResult's OutputStream; I/O failures become TransformerException.</summary>
        public virtual void transform(Source xmlSource, Result outputTarget)
        {
            // Only a DOMSource and a StreamResult work: a StreamSource or other kind fails the
            // cast with InvalidCastException, where Java's identity transform copies it.
            XmlNode node = NodeImpl.unwrap(((dom.DOMSource)xmlSource).getNode());
            bool indent = property("indent") == "yes";
            bool declaration = property("omit-xml-declaration") != "yes";
            byte[] bytes = new UTF8Encoding(false).GetBytes(new Serializer(node, indent).write(declaration));
            java.io.OutputStream output = ((stream.StreamResult)outputTarget).getOutputStream();
            try
            {
                output.write(bytes, 0, bytes.Length);
                output.flush();
            }
            catch (java.io.IOException e)
            {
                throw new TransformerException(e);
            }
        }

        private string property(string name)
        {
            return properties.TryGetValue(name, out string value) ? value : null;
        }

        internal sealed class Impl : Transformer
        {
        }
    }

    /// <summary>
    /// Java's output form: declaration with standalone="no", empty elements as "&lt;a/&gt;", attributes sorted by name
    /// (namespace declarations first), and namespace declarations added where a namespace-aware node needs one.
    /// </summary>
    internal sealed class Serializer
    {
        private readonly StringBuilder output = new StringBuilder();

        private readonly XmlNode root;

        private readonly bool indent;

        private readonly bool namespaceAware;

        private readonly List<KeyValuePair<string, string>> bindings = new List<KeyValuePair<string, string>>();

        internal Serializer(XmlNode root, bool indent)
        {
            this.root = root;
            this.indent = indent;
            DomDocument document = (root as DomDocument) ?? (root.OwnerDocument as DomDocument);
            namespaceAware = document != null && document.namespaceAware;
        }

        internal string write(bool declaration)
        {
            string separator = indent ? global::System.Environment.NewLine : "";
            string before = "";
            if (declaration)
            {
                output.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?>");
                before = separator;
            }
            foreach (XmlNode node in root is XmlDocument ? root.ChildNodes : (global::System.Collections.IEnumerable)new XmlNode[] { root })
            {
                if (node.NodeType != XmlNodeType.DocumentType)
                {
                    output.Append(before);
                    writeNode(node, 0, indent);
                    before = separator;
                }
            }
            return output.ToString();
        }

        private void writeNode(XmlNode node, int depth, bool indenting)
        {
            switch (node.NodeType)
            {
                case XmlNodeType.Element:
                    writeElement((XmlElement)node, depth, indenting);
                    break;
                case XmlNodeType.CDATA:
                    output.Append("<![CDATA[").Append(node.Value).Append("]]>");
                    break;
                case XmlNodeType.Comment:
                    output.Append("<!--").Append(node.Value).Append("-->");
                    break;
                case XmlNodeType.ProcessingInstruction:
                    output.Append("<?").Append(node.Name).Append(node.Value.Length > 0 ? " " + node.Value : "").Append("?>");
                    break;
                case XmlNodeType.Text:
                case XmlNodeType.Whitespace:
                case XmlNodeType.SignificantWhitespace:
                    output.Append(escape(node.Value, false));
                    break;
            }
        }

        private void writeElement(XmlElement element, int depth, bool indenting)
        {
            int mark = bindings.Count;
            List<XmlNode> declarations = new List<XmlNode>();
            List<XmlNode> attributes = new List<XmlNode>();
            foreach (XmlNode attribute in NodeImpl.sortedAttributes(element))
            {
                string name = attribute.Name;
                if (name == "xmlns" || name.StartsWith("xmlns:", global::System.StringComparison.Ordinal))
                {
                    declarations.Add(attribute);
                    bindings.Add(new KeyValuePair<string, string>(name == "xmlns" ? "" : name.Substring(6), attribute.Value));
                }
                else
                {
                    attributes.Add(attribute);
                }
            }
            output.Append('<').Append(element.Name);
            if (namespaceAware)
            {
                declare(element.Prefix, element.NamespaceURI);
                foreach (XmlNode attribute in attributes)
                {
                    if (attribute.Prefix.Length > 0)
                    {
                        declare(attribute.Prefix, attribute.NamespaceURI);
                    }
                }
            }
            declarations.AddRange(attributes);
            foreach (XmlNode attribute in declarations)
            {
                output.Append(' ').Append(attribute.Name).Append("=\"").Append(escape(attribute.Value, true)).Append('"');
            }
            if (!element.HasChildNodes)
            {
                output.Append("/>");
            }
            else
            {
                output.Append('>');
                bool block = indenting && elementOnly(element);
                foreach (XmlNode child in element.ChildNodes)
                {
                    if (block && child.NodeType == XmlNodeType.Whitespace)
                    {
                        continue;
                    }
                    if (block)
                    {
                        newLine(depth + 1);
                    }
                    writeNode(child, depth + 1, block);
                }
                if (block)
                {
                    newLine(depth);
                }
                output.Append("</").Append(element.Name).Append('>');
            }
            bindings.RemoveRange(mark, bindings.Count - mark);
        }

        /// <summary>Adds a declaration when the prefix is not bound to the namespace in what has been written so far.</summary>
        private void declare(string prefix, string uri)
        {
            if (prefix == "xml" || prefix == "xmlns")
            {
                return;
            }
            string bound = prefix.Length == 0 ? "" : null;
            for (int i = bindings.Count - 1; i >= 0; i--)
            {
                if (bindings[i].Key == prefix)
                {
                    bound = bindings[i].Value;
                    break;
                }
            }
            if (bound != uri)
            {
                output.Append(prefix.Length == 0 ? " xmlns" : " xmlns:" + prefix).Append("=\"").Append(escape(uri, true)).Append('"');
                bindings.Add(new KeyValuePair<string, string>(prefix, uri));
            }
        }

        /// <summary>Indentation applies only where no child is text other than whitespace, as .NET's writer does.</summary>
        private static bool elementOnly(XmlElement element)
        {
            foreach (XmlNode child in element.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Text || child.NodeType == XmlNodeType.CDATA || child.NodeType == XmlNodeType.SignificantWhitespace)
                {
                    return false;
                }
            }
            return true;
        }

        private void newLine(int depth)
        {
            output.Append(global::System.Environment.NewLine).Append(' ', 4 * depth);
        }

        private static string escape(string text, bool attribute)
        {
            StringBuilder sb = new StringBuilder(text).Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\r", "&#13;");
            return (attribute ? sb.Replace("\"", "&quot;").Replace("\n", "&#10;").Replace("\t", "&#9;") : sb).ToString();
        }
    }

    public class TransformerException : java.lang.Exception
    {
        internal TransformerException(global::System.Exception cause) : base(cause)
        {
        }
    }

    public class TransformerConfigurationException : TransformerException
    {
        /// <summary>
        /// Nothing can create this exception, as its one constructor is private, so newTransformer
        /// never throws it, as Java's may.
        /// </summary>
        private TransformerConfigurationException() : base(null)
        {
        }
    }
}

namespace javax.xml.transform.dom
{
    public class DOMSource : java.lang.Object, Source
    {
        private readonly Node node;

        public DOMSource(Node n)
        {
            node = n;
        }

        internal Node getNode()
        {
            return node;
        }
    }
}

namespace javax.xml.transform.stream
{
    public class StreamSource : java.lang.Object, Source
    {
        private readonly java.io.InputStream inputStream;

        public StreamSource(java.io.InputStream inputStream)
        {
            this.inputStream = inputStream;
        }

        internal java.io.InputStream getInputStream()
        {
            return inputStream;
        }
    }

    public class StreamResult : java.lang.Object, Result
    {
        private readonly java.io.OutputStream outputStream;

        public StreamResult(java.io.OutputStream outputStream)
        {
            this.outputStream = outputStream;
        }

        internal java.io.OutputStream getOutputStream()
        {
            return outputStream;
        }
    }
}
