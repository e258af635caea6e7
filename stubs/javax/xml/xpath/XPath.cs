// Stand-in for javax.xml.xpath (XPath, XPathFactory, XPathConstants, exceptions): XPath 1.0 over System.Xml.XPath.
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using javax.xml.@namespace;
using org.w3c.dom;

namespace javax.xml.xpath
{
    public interface XPath
    {
        NamespaceContext getNamespaceContext();

        void setNamespaceContext(NamespaceContext nsContext);

        object evaluate(string expression, object item, QName returnType);
    }

    public abstract class XPathFactory : java.lang.Object
    {
        public static XPathFactory newInstance()
        {
            return new Impl();
        }

        public virtual XPath newXPath()
        {
            return new XPathImpl();
        }

        private sealed class Impl : XPathFactory
        {
        }
    }

    public class XPathConstants : java.lang.Object
    {
        public static readonly QName NUMBER = new QName("NUMBER");

        public static readonly QName STRING = new QName("STRING");

        public static readonly QName NODESET = new QName("NODESET");

        public static readonly QName NODE = new QName("NODE");

        private XPathConstants()
        {
        }
    }

    public class XPathException : java.lang.Exception
    {
        internal XPathException(string message) : base(message)
        {
        }
    }

    public class XPathExpressionException : XPathException
    {
        internal XPathExpressionException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// NODESET is a snapshot NodeList, NODE the first node or null, STRING a string, NUMBER a java.lang.Double.
    /// Prefixes resolve through the NamespaceContext; a null item means an empty document.
    /// </summary>
    internal sealed class XPathImpl : java.lang.Object, XPath
    {
        private NamespaceContext namespaceContext;

        public NamespaceContext getNamespaceContext()
        {
            return namespaceContext;
        }

        public void setNamespaceContext(NamespaceContext nsContext)
        {
            if (nsContext == null)
            {
                throw new java.lang.NullPointerException();
            }
            namespaceContext = nsContext;
        }

        public object evaluate(string expression, object item, QName returnType)
        {
            if (expression == null || returnType == null)
            {
                throw new java.lang.NullPointerException();
            }
            XPathNavigator navigator = (item == null ? new XmlDocument() : NodeImpl.unwrap((Node)item)).CreateNavigator();
            try
            {
                XPathExpression compiled = compile(expression);
                if (returnType == XPathConstants.NODESET || returnType == XPathConstants.NODE)
                {
                    List<XmlNode> nodes = new List<XmlNode>();
                    foreach (XPathNavigator found in navigator.Select(compiled))
                    {
                        nodes.Add((XmlNode)found.UnderlyingObject);
                    }
                    if (returnType == XPathConstants.NODESET)
                    {
                        return new NodeListImpl(nodes);
                    }
                    return nodes.Count == 0 ? null : NodeImpl.wrap(nodes[0]);
                }
                // Any return type other than NODESET, NODE and STRING is evaluated as a number
                // here; Java also defines BOOLEAN, and it throws IllegalArgumentException for a
                // type that XPathConstants does not define.
                bool asString = returnType == XPathConstants.STRING;
                object value = navigator.Evaluate(compile((asString ? "string(" : "number(") + expression + ")"));
                return asString ? value : new java.lang.Double((double)value);
            }
            catch (global::System.Xml.XPath.XPathException e)
            {
                // Only the message is kept, while Java's XPathExpressionException keeps the thrown
                // exception as its cause.
                throw new XPathExpressionException(e.Message);
            }
        }

        private XPathExpression compile(string expression)
        {
            XPathExpression compiled = XPathExpression.Compile(expression);
            if (namespaceContext != null)
            {
                compiled.SetContext(new Resolver(namespaceContext));
            }
            return compiled;
        }

        /// <summary>Asks the NamespaceContext for each prefix the expression uses.</summary>
        private sealed class Resolver : XmlNamespaceManager
        {
            private readonly NamespaceContext context;

            internal Resolver(NamespaceContext context) : base(new NameTable())
            {
                this.context = context;
            }

            public override string LookupNamespace(string prefix)
            {
                return prefix.Length == 0 ? "" : context.getNamespaceURI(prefix);
            }
        }
    }
}
