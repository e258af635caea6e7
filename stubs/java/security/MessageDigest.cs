// Stand-in for java.security.MessageDigest over System.Security.Cryptography.IncrementalHash, and its exceptions.
using System.Security.Cryptography;

namespace java.security
{
    public abstract class MessageDigest : java.lang.Object
    {
        private readonly IncrementalHash hash;

        private MessageDigest(HashAlgorithmName algorithm)
        {
            hash = IncrementalHash.CreateHash(algorithm);
        }

        /// <summary>MD5 (the one algorithm src asks for); names are case-insensitive as in Java.</summary>
        public static MessageDigest getInstance(string algorithm)
        {
            if (algorithm == null)
            {
                throw new java.lang.NullPointerException("null algorithm name");
            }
            // Only MD5 is recognized here, while Java also provides names such as SHA-1 and
            // SHA-256; those throw NoSuchAlgorithmException in this stub.
            switch (algorithm.ToUpperInvariant())
            {
                case "MD5":
                    return new Digest(HashAlgorithmName.MD5);
                default:
                    throw new NoSuchAlgorithmException(algorithm + " MessageDigest not available");
            }
        }

        public void update(byte[] input)
        {
            if (input == null)
            {
                throw new java.lang.NullPointerException();
            }
            hash.AppendData(input);
        }

        public void update(byte[] input, int offset, int len)
        {
            if (input == null || offset < 0 || len < 0 || offset > input.Length - len)
            {
                throw new java.lang.IllegalArgumentException("Bad arguments");
            }
            hash.AppendData(input, offset, len);
        }

        /// <summary>Consumes the buffer's remaining bytes: its position moves to its limit.</summary>
        public void update(java.nio.ByteBuffer input)
        {
            if (input == null)
            {
                throw new java.lang.NullPointerException();
            }
            input.drain(hash.AppendData);
        }

        /// <summary>Finishes the digest and resets it for a new one.</summary>
        public byte[] digest()
        {
            return hash.GetHashAndReset();
        }

        public byte[] digest(byte[] input)
        {
            update(input);
            return digest();
        }

        private sealed class Digest : MessageDigest
        {
            internal Digest(HashAlgorithmName algorithm) : base(algorithm)
            {
            }
        }
    }

    public class GeneralSecurityException : java.lang.Exception
    {
        public GeneralSecurityException(string message) : base(message)
        {
        }
    }

    public class NoSuchAlgorithmException : GeneralSecurityException
    {
        public NoSuchAlgorithmException(string message) : base(message)
        {
        }
    }
}
