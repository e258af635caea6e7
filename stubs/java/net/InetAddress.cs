// Stand-in for java.net.InetAddress (the local host's name through System.Net.Dns) and UnknownHostException.
using System.Net;
using System.Net.Sockets;

namespace java.net
{
    public class InetAddress : java.lang.Object
    {
        private readonly string hostName;

        private InetAddress(string hostName)
        {
            this.hostName = hostName;
        }

        public static InetAddress getLocalHost()
        {
            try
            {
                // Only the name is taken here; Java's getLocalHost also resolves it to an address.
                return new InetAddress(Dns.GetHostName());
            }
            catch (SocketException e)
            {
                throw new UnknownHostException(e.Message);
            }
        }

        public string getHostName()
        {
            return hostName;
        }
    }

    public class UnknownHostException : java.io.IOException
    {
        public UnknownHostException(string message) : base(message)
        {
        }
    }
}
