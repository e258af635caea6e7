/*
 * Copies everything from an input stream to an output stream on its own thread until the input
 * ends. With the one-argument constructor the bytes go to an in-memory buffer that getOut returns
 * once the thread is done. Run it with start, then join, before calling getOut.
 */
using java.io;
using java.lang;

namespace com.intuit.cg.fs.common
{
	public class StreamGobbler : Thread
	{
		private const int BUFFER_SIZE = 8192;

		private InputStream @is;

		private OutputStream os;

		public StreamGobbler(InputStream @is, OutputStream os)
		{
			this.@is = @is;
			this.os = os;
		}

		/// <summary>
		/// Defaults to an in-memory buffer so the captured bytes can be read later through getOut.
		/// </summary>
		public StreamGobbler(InputStream @is)
			: this(@is, new ByteArrayOutputStream())
		{
		}

		public override void run()
		{
			try
			{
				BufferedInputStream bufferedInputStream = new BufferedInputStream(this.@is);
				byte[] buffer = new byte[BUFFER_SIZE];
				int num;
				// Copies only the count read each time, so a short final read writes no stale
				// bytes.
				while ((num = bufferedInputStream.read(buffer)) != -1)
				{
					this.os.write(buffer, 0, num);
				}
			}
			catch (IOException ex)
			{
				// A read or write error is printed, and the thread ends with whatever was copied
				// so far.
				Throwable.instancehelper_printStackTrace(ex);
			}
		}

		public virtual byte[] getOut()
		{
			if (this.os is ByteArrayOutputStream)
			{
				return ((ByteArrayOutputStream)this.os).toByteArray();
			}
			// Null means the bytes went to a caller-supplied stream and were not kept here.
			return null;
		}
	}
}
