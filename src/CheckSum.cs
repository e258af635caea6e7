/*
 * Accumulates bytes, strings or buffers into one MD5 digest through chained update calls, then
 * renders that digest as lowercase hex. If the algorithm cannot be obtained, construction throws a
 * SystemException that wraps the cause.
 */
using System;

namespace com.intuit.cg.fs.common
{
	
	using SystemException = com.intuit.services.fs.common.exception.SystemException;
	
	public sealed class Checksum : System.Object
	{
		private java.security.MessageDigest data;
		
		private Checksum(System.String algorithm)
		{
			try
			{
				data = java.security.MessageDigest.getInstance(algorithm);
			}
			catch (java.security.NoSuchAlgorithmException e)
			{
				throw new SystemException(e);
			}
		}
		
		public static Checksum getInstance()
		{
			return new Checksum("MD5");
		}
		
		/// <summary>
		/// Null input is skipped rather than rejected, and every overload returns this so that
		/// calls can be chained.
		/// </summary>
		public Checksum update(byte[] input, int offset, int len)
		{
			if (input != null)
			{
				data.update(input, offset, len);
			}
			return this;
		}
		
		public Checksum update(System.String input)
		{
			if (input != null)
			{
				data.update(java.lang.String.instancehelper_getBytes(input));
			}
			return this;
		}
		
		public Checksum update(byte[] input)
		{
			if (input != null)
			{
				data.update(input);
			}
			return this;
		}
		
		public Checksum update(java.nio.ByteBuffer input)
		{
			if (input != null)
			{
				data.update(input);
			}
			return this;
		}
		
		public System.String getResult()
		{
			// digest() also resets the underlying digest, so calling getResult again without new
			// updates gives the digest of empty input.
			byte[] digest = data.digest();
			System.Text.StringBuilder hex = new System.Text.StringBuilder();
			for (int i = 0; i < digest.Length; i++)
			{
				// Masking with 0xff and formatting with "x2" gives two digits per byte; for
				// example, 10 becomes "0a", so MD5's 16 bytes give 32 characters.
				hex.Append((digest[i] & 0xff).ToString("x2"));
			}
			return hex.ToString();
		}
	}
}
