// Stand-in for java.net.URL: only file URLs, made by Class.getResource from a file path.
namespace java.net
{
    public sealed class URL : java.lang.Object
    {
        private readonly string path;

        internal URL(string path)
        {
            this.path = path;
        }

        /// <summary>The file path the URL was made from, usable with System.IO.</summary>
        public string getFile()
        {
            return path;
        }
    }
}
