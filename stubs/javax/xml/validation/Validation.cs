// Stand-in for javax.xml.validation (Schema, SchemaFactory): a W3C XML Schema compiled into an XmlSchemaSet.
using System.Xml;
using System.Xml.Schema;
using javax.xml.parsers;
using org.xml.sax;

namespace javax.xml.validation
{
    public abstract class Schema : java.lang.Object
    {
        internal readonly XmlSchemaSet set;

        private Schema(XmlSchemaSet set)
        {
            this.set = set;
        }

        internal sealed class Impl : Schema
        {
            internal Impl(XmlSchemaSet set) : base(set)
            {
            }
        }
    }

    public abstract class SchemaFactory : java.lang.Object
    {
        private const string W3C_XML_SCHEMA = "http://www.w3.org/2001/XMLSchema";

        private ErrorHandler errorHandler;

        public static SchemaFactory newInstance(string schemaLanguage)
        {
            if (schemaLanguage != W3C_XML_SCHEMA)
            {
                throw new java.lang.IllegalArgumentException("No SchemaFactory that implements the schema language specified by: " + schemaLanguage + " could be loaded");
            }
            return new Impl();
        }

        public virtual void setErrorHandler(ErrorHandler errorHandler)
        {
            this.errorHandler = errorHandler;
        }

        public virtual Schema newSchema(transform.Source schema)
        {
            // Only a StreamSource read through its input stream is handled here, and its errors
            // carry no system id; Java's newSchema(Source) also accepts DOM and SAX sources, and
            // stream sources given by a reader or a system id.
            java.io.InputStream input = ((transform.stream.StreamSource)schema).getInputStream();
            return load(() => XmlReader.Create(input.AsStream(), readerSettings()), null);
        }

        /// <summary>The URL comes from Class.getResource: read the file at its path; errors name it as Java's file URL.</summary>
        public virtual Schema newSchema(java.net.URL schema)
        {
            if (schema == null)
            {
                throw new java.lang.NullPointerException();
            }
            string path = schema.getFile();
            string slashed = path.Replace('\\', '/');
            return load(() => XmlReader.Create(path, readerSettings()), "file:" + (slashed.StartsWith('/') ? slashed : "/" + slashed));
        }

        private static XmlReaderSettings readerSettings()
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            return settings;
        }

        /// <summary>Errors go to the handler, and the schema is still returned; without a handler the first error throws.</summary>
        private Schema load(global::System.Func<XmlReader> open, string systemId)
        {
            ValidationEventHandler report = (sender, e) =>
            {
                SAXParseException spe = DocumentBuilder.toSAX(e.Exception, e.Exception.LineNumber, e.Exception.LinePosition, systemId);
                if (e.Severity == XmlSeverityType.Warning)
                {
                    errorHandler?.warning(spe);
                    return;
                }
                if (errorHandler == null)
                {
                    throw spe;
                }
                errorHandler.error(spe);
            };
            XmlSchemaSet set = new XmlSchemaSet();
            set.XmlResolver = new XmlUrlResolver();
            set.ValidationEventHandler += report;
            try
            {
                using (XmlReader reader = open())
                {
                    XmlSchema xsd = XmlSchema.Read(reader, report);
                    if (xsd != null)
                    {
                        set.Add(xsd);
                        set.Compile();
                    }
                }
            }
            catch (XmlException e)
            {
                SAXParseException spe = DocumentBuilder.toSAX(e, e.LineNumber, e.LinePosition, systemId);
                errorHandler?.fatalError(spe);
                throw spe;
            }
            catch (global::System.IO.IOException e)
            {
                throw new SAXParseException(e.Message, systemId, -1, -1);
            }
            return new Schema.Impl(set);
        }

        private sealed class Impl : SchemaFactory
        {
        }
    }
}
