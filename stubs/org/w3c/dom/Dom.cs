// Stand-in for org.w3c.dom (Node, Document, Element, Attr, NodeList, NamedNodeMap): one wrapper per System.Xml node.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;

namespace org.w3c.dom
{
    public interface Node
    {
        string getNodeName();

        string getNodeValue();

        short getNodeType();

        string getTextContent();

        Node getParentNode();

        NodeList getChildNodes();

        Node getFirstChild();

        Node getNextSibling();

        NamedNodeMap getAttributes();

        Node insertBefore(Node newChild, Node refChild);

        Node removeChild(Node oldChild);

        string lookupNamespaceURI(string prefix);
    }

    public interface Document : Node
    {
        Element getDocumentElement();

        Node importNode(Node importedNode, bool deep);
    }

    public interface Element : Node
    {
        string getAttribute(string name);

        Attr getAttributeNode(string name);
    }

    public interface Attr : Node
    {
    }

    public interface NodeList
    {
        Node item(int index);

        int getLength();
    }

    public interface NamedNodeMap
    {
        Node item(int index);

        int getLength();
    }

    /// <summary>The XmlDocument behind a Document; it remembers whether it was parsed namespace-aware, as Java's DOM does.</summary>
    internal sealed class DomDocument : XmlDocument
    {
        internal readonly bool namespaceAware;

        internal DomDocument(bool namespaceAware)
        {
            this.namespaceAware = namespaceAware;
            PreserveWhitespace = true;
        }
    }

    /// <summary>A Node over an XmlNode; wrap gives the same wrapper for the same XmlNode, so identity holds.</summary>
    internal class NodeImpl : java.lang.Object, Node
    {
        private static readonly ConditionalWeakTable<XmlNode, NodeImpl> wrappers = new ConditionalWeakTable<XmlNode, NodeImpl>();

        internal readonly XmlNode xml;

        protected NodeImpl(XmlNode xml)
        {
            this.xml = xml;
        }

        internal static NodeImpl wrap(XmlNode xml)
        {
            return xml == null ? null : wrappers.GetValue(xml, create);
        }

        private static NodeImpl create(XmlNode xml)
        {
            switch (xml)
            {
                case XmlDocument:
                    return new DocumentImpl(xml);
                case XmlElement:
                    return new ElementImpl(xml);
                case XmlAttribute:
                    return new AttrImpl(xml);
                default:
                    return new NodeImpl(xml);
            }
        }

        internal static XmlNode unwrap(Node node)
        {
            return node == null ? null : ((NodeImpl)node).xml;
        }

        /// <summary>Java's attribute map order: sorted by name.</summary>
        internal static List<XmlNode> sortedAttributes(XmlNode xml)
        {
            List<XmlNode> list = new List<XmlNode>();
            foreach (XmlAttribute attribute in xml.Attributes)
            {
                list.Add(attribute);
            }
            list.Sort((a, b) => string.CompareOrdinal(a.Name, b.Name));
            return list;
        }

        public string getNodeName()
        {
            return isWhitespace() ? "#text" : xml.Name;
        }

        public string getNodeValue()
        {
            return xml.Value;
        }

        public short getNodeType()
        {
            return isWhitespace() ? (short)3 : (short)xml.NodeType;
        }

        private bool isWhitespace()
        {
            return xml.NodeType == XmlNodeType.Whitespace || xml.NodeType == XmlNodeType.SignificantWhitespace;
        }

        public string getTextContent()
        {
            return xml is XmlDocument || xml is XmlDocumentType ? null : xml.InnerText;
        }

        public Node getParentNode()
        {
            return wrap(xml.ParentNode);
        }

        public NodeList getChildNodes()
        {
            return new NodeListImpl(xml.ChildNodes);
        }

        public Node getFirstChild()
        {
            return wrap(xml.FirstChild);
        }

        public Node getNextSibling()
        {
            return wrap(xml.NextSibling);
        }

        public NamedNodeMap getAttributes()
        {
            // The map is a copy taken at the time of the call. Java's NamedNodeMap is live, so it
            // follows later attribute changes, and it also offers lookup by name, which this one
            // lacks.
            return xml is XmlElement ? new NodeListImpl(sortedAttributes(xml)) : null;
        }

        /// <summary>
        /// Failures surface as System.Xml's own exceptions, here and in removeChild: for example
        /// ArgumentException when the reference node or the old node is not a child. Java throws
        /// DOMException in these cases.
        /// </summary>
        public Node insertBefore(Node newChild, Node refChild)
        {
            return wrap(xml.InsertBefore(unwrap(newChild), unwrap(refChild)));
        }

        public Node removeChild(Node oldChild)
        {
            return wrap(xml.RemoveChild(unwrap(oldChild)));
        }

        /// <summary>Null when unbound, and always null in a document parsed without namespace awareness.</summary>
        public string lookupNamespaceURI(string prefix)
        {
            XmlNode node = xml is XmlDocument document ? document.DocumentElement : xml;
            DomDocument owner = (xml as DomDocument) ?? (xml.OwnerDocument as DomDocument);
            if (node == null || owner == null || !owner.namespaceAware)
            {
                return null;
            }
            string uri = node.GetNamespaceOfPrefix(prefix ?? "");
            return string.IsNullOrEmpty(uri) ? null : uri;
        }
    }

    internal sealed class DocumentImpl : NodeImpl, Document
    {
        internal DocumentImpl(XmlNode xml) : base(xml)
        {
        }

        public Element getDocumentElement()
        {
            return (Element)wrap(((XmlDocument)xml).DocumentElement);
        }

        public Node importNode(Node importedNode, bool deep)
        {
            return wrap(((XmlDocument)xml).ImportNode(unwrap(importedNode), deep));
        }
    }

    internal sealed class ElementImpl : NodeImpl, Element
    {
        internal ElementImpl(XmlNode xml) : base(xml)
        {
        }

        public string getAttribute(string name)
        {
            return ((XmlElement)xml).GetAttribute(name);
        }

        public Attr getAttributeNode(string name)
        {
            return (Attr)wrap(((XmlElement)xml).GetAttributeNode(name));
        }
    }

    internal sealed class AttrImpl : NodeImpl, Attr
    {
        internal AttrImpl(XmlNode xml) : base(xml)
        {
        }
    }

    /// <summary>A live child list (over XmlNodeList) or a snapshot (an XPath node set, an attribute map).</summary>
    internal sealed class NodeListImpl : java.lang.Object, NodeList, NamedNodeMap
    {
        private readonly XmlNodeList live;

        private readonly List<XmlNode> snapshot;

        internal NodeListImpl(XmlNodeList live)
        {
            this.live = live;
        }

        internal NodeListImpl(List<XmlNode> snapshot)
        {
            this.snapshot = snapshot;
        }

        public Node item(int index)
        {
            if (index < 0 || index >= getLength())
            {
                return null;
            }
            return NodeImpl.wrap(live != null ? live[index] : snapshot[index]);
        }

        public int getLength()
        {
            return live != null ? live.Count : snapshot.Count;
        }
    }
}
