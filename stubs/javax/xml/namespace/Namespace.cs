// Stand-in for javax.xml.namespace (NamespaceContext, QName): prefix lookup for XPath, and the names of XPath result types.
namespace javax.xml.@namespace
{
    public interface NamespaceContext
    {
        string getNamespaceURI(string prefix);

        string getPrefix(string namespaceURI);

        java.util.Iterator getPrefixes(string namespaceURI);
    }

    public class QName : java.lang.Object
    {
        private readonly string localPart;

        internal QName(string localPart)
        {
            this.localPart = localPart;
        }
    }
}
