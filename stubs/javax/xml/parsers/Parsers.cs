// Stand-in for javax.xml.parsers (DocumentBuilderFactory, DocumentBuilder): parsing over XmlTextReader and XmlDocument.
using System.Xml;
using System.Xml.Schema;
using org.w3c.dom;
using org.xml.sax;

namespace javax.xml.parsers
{
    public abstract class DocumentBuilderFactory : java.lang.Object
    {
        private bool namespaceAware;

        private validation.Schema schema;

        public static DocumentBuilderFactory newInstance()
        {
            return new Impl();
        }

        public virtual void setNamespaceAware(bool awareness)
        {
            namespaceAware = awareness;
        }

        public virtual void setSchema(validation.Schema schema)
        {
            this.schema = schema;
        }

        /// <summary>External entities and DTDs are never loaded, so turning these features off is always granted.</summary>
        public virtual void setFeature(string name, bool value)
        {
            switch (name)
            {
                case "http://xml.org/sax/features/external-general-entities":
                case "http://xml.org/sax/features/external-parameter-entities":
                case "http://apache.org/xml/features/nonvalidating/load-external-dtd":
                    if (!value)
                    {
                        return;
                    }
                    break;
            }
            throw new ParserConfigurationException("Feature '" + name + "' is not supported.");
        }

        public virtual DocumentBuilder newDocumentBuilder()
        {
            return new DocumentBuilder.Impl(namespaceAware, schema);
        }

        private sealed class Impl : DocumentBuilderFactory
        {
        }
    }

    public abstract class DocumentBuilder : java.lang.Object
    {
        private readonly bool namespaceAware;

        private readonly validation.Schema schema;

        private ErrorHandler errorHandler;

        private DocumentBuilder(bool namespaceAware, validation.Schema schema)
        {
            this.namespaceAware = namespaceAware;
            this.schema = schema;
        }

        public virtual void setErrorHandler(ErrorHandler eh)
        {
            errorHandler = eh;
        }

        public virtual Document newDocument()
        {
            return (Document)NodeImpl.wrap(new DomDocument(namespaceAware));
        }

        /// <summary>
        /// The internal DTD subset is read (its entities expanded, within .NET's limit), but no external DTD or
        /// external entity is resolved. Not well-formed input goes to fatalError, then throws;
        /// schema errors go to error (warnings to warning) and parsing goes on.
        /// </summary>
        public virtual Document parse(java.io.InputStream @is)
        {
            if (@is == null)
            {
                throw new java.lang.IllegalArgumentException("InputStream cannot be null");
            }
            DomDocument document = new DomDocument(namespaceAware);
            XmlTextReader text = new XmlTextReader(@is.AsStream());
            text.Namespaces = namespaceAware;
            text.DtdProcessing = DtdProcessing.Parse;
            text.XmlResolver = null;
            text.EntityHandling = EntityHandling.ExpandEntities;
            text.Normalization = true;
            text.WhitespaceHandling = WhitespaceHandling.All;
            XmlReader reader = text;
            if (schema != null)
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Parse;
                settings.XmlResolver = null;
                settings.ValidationType = ValidationType.Schema;
                settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
                settings.Schemas = schema.set;
                settings.ValidationEventHandler += (sender, e) => validationEvent(e, reader.Depth == 0);
                reader = XmlReader.Create(text, settings);
            }
            try
            {
                document.Load(reader);
            }
            catch (XmlException e)
            {
                SAXParseException spe = toSAX(e, e.LineNumber, e.LinePosition, null);
                if (errorHandler != null)
                {
                    errorHandler.fatalError(spe);
                }
                throw spe;
            }
            // Java's DOM has no node for the XML declaration, nor whitespace outside the root element.
            for (XmlNode child = document.FirstChild; child != null;)
            {
                XmlNode next = child.NextSibling;
                if (child is XmlDeclaration || child.NodeType == XmlNodeType.Whitespace || child.NodeType == XmlNodeType.SignificantWhitespace)
                {
                    document.RemoveChild(child);
                }
                child = next;
            }
            return (Document)NodeImpl.wrap(document);
        }

        /// <summary>
        /// An undeclared root element is only a warning in .NET, but an error in Java. Below the root, .NET warns
        /// only of content with no schema information (under an undeclared root or a lax wildcard): Java reports nothing.
        /// </summary>
        private void validationEvent(ValidationEventArgs e, bool atRoot)
        {
            if (errorHandler == null || (e.Severity == XmlSeverityType.Warning && !atRoot))
            {
                return;
            }
            errorHandler.error(toSAX(e.Exception, e.Exception.LineNumber, e.Exception.LinePosition, null));
        }

        /// <summary>.NET's message without the " Line n, position m." it appends: the location is kept apart.</summary>
        internal static SAXParseException toSAX(global::System.Exception e, int line, int column, string systemId)
        {
            string message = e.Message;
            string suffix = " Line " + line + ", position " + column + ".";
            if (message.EndsWith(suffix, global::System.StringComparison.Ordinal))
            {
                message = message.Substring(0, message.Length - suffix.Length);
            }
            return new SAXParseException(message, systemId, line, column);
        }

        internal sealed class Impl : DocumentBuilder
        {
            internal Impl(bool namespaceAware, validation.Schema schema) : base(namespaceAware, schema)
            {
            }
        }
    }

    public class ParserConfigurationException : java.lang.Exception
    {
        internal ParserConfigurationException(string message) : base(message)
        {
        }
    }
}
