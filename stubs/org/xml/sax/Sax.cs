// Stand-in for org.xml.sax (ErrorHandler, SAXException, SAXParseException): how parse and schema errors are reported.
namespace org.xml.sax
{
    public interface ErrorHandler
    {
        void warning(SAXParseException exception);

        void error(SAXParseException exception);

        void fatalError(SAXParseException exception);
    }

    public class SAXException : java.lang.Exception
    {
        internal SAXException(string message) : base(message)
        {
        }
    }

    public class SAXParseException : SAXException
    {
        private readonly string systemId;

        private readonly int lineNumber;

        private readonly int columnNumber;

        internal SAXParseException(string message, string systemId, int lineNumber, int columnNumber) : base(message)
        {
            this.systemId = systemId;
            this.lineNumber = lineNumber;
            this.columnNumber = columnNumber;
        }

        public string getSystemId()
        {
            return systemId;
        }

        public int getLineNumber()
        {
            return lineNumber;
        }

        public int getColumnNumber()
        {
            return columnNumber;
        }

        /// <summary>Java's form: the class name, then the location, then the message.</summary>
        public override string toString()
        {
            string id = systemId == null ? "" : "; systemId: " + systemId;
            // Line and column are printed even when they are -1, which Java's toString leaves out;
            // there is no public id part.
            return ((java.lang.Class)GetType()).getName() + id + "; lineNumber: " + lineNumber + "; columnNumber: " + columnNumber + "; " + getMessage();
        }
    }
}
