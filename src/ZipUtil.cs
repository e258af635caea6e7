/*
 * Static helpers that compress and expand byte arrays with GZIP in memory and build ZIP archives
 * from name-to-bytes maps. Other helpers read ZIP archives back into such maps with an optional
 * entry-name regex, or extract a ZIP file into a directory on disk. The zip and unzip overloads
 * funnel into one worker each: zip(String, byte[]) wraps a single entry in a map, and the File and
 * byte[] forms of unzip become an InputStream for unzip(InputStream, String). Results are held
 * wholly in memory, except in unzipToDisk, which writes each entry to a file.
 */
using System;
using System.Runtime.CompilerServices;
using com.intuit.cg.fs.common;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using java.util.regex;
using java.util.zip;

namespace com.intuit.cg.fs.common
{
	public class ZipUtil : java.lang.Object
	{
		/// <summary>
		/// Bytes per read call in every copy loop, and the output buffer size in unzipToDisk. It
		/// does not limit total size.
		/// </summary>
		private const int BUFFER_SIZE = 1024;

		/// <summary>
		/// Compresses the whole array as a single GZIP stream, entirely in memory.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 187, 102, 98, 103, 103, 102 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.io.IOException"
		})]
		public static byte[] gzip(byte[] data)
		{
			ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
			GZIPOutputStream gzipOutputStream = new GZIPOutputStream(byteArrayOutputStream);
			gzipOutputStream.write(data);
			// finish() writes the remaining compressed data and the GZIP trailer without closing
			// the byte stream. Calling toByteArray before it would return incomplete output.
			gzipOutputStream.finish();
			return byteArrayOutputStream.toByteArray();
		}

		/// <summary>
		/// Throws IOException if data does not start with a GZIP header. The loop stops once read
		/// reports no bytes, which with this non-empty buffer happens at end of data, so the whole
		/// payload is returned.
		/// </summary>
		[LineNumberTable(new byte[] { 11, 103, 102, 103, 98, 107, 141, 140 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.io.IOException"
		})]
		public static byte[] gunzip(byte[] data)
		{
			ByteArrayInputStream byteArrayInputStream = new ByteArrayInputStream(data);
			ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
			GZIPInputStream gzipInputStream = new GZIPInputStream(byteArrayInputStream);
			byte[] array = new byte[ZipUtil.BUFFER_SIZE];
			int num;
			while ((num = gzipInputStream.read(array)) > 0)
			{
				byteArrayOutputStream.write(array, 0, num);
			}
			return byteArrayOutputStream.toByteArray();
		}

		/// <summary>
		/// A null input becomes a null map value, which zip(Map) skips, giving an archive with no
		/// entries.
		/// </summary>
		[LineNumberTable(new byte[] { 39, 102, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.io.IOException"
		})]
		public static byte[] zip(string filename, byte[] input)
		{
			HashMap hashMap = new HashMap();
			hashMap.put(filename, input);
			return ZipUtil.zip(hashMap);
		}

		/// <summary>
		/// Writes one entry per map key, in the map's iteration order, so a HashMap gives no fixed
		/// order. Entries whose value is null are skipped. Keys are cast to String and values to
		/// byte[], so other types fail at the casts.
		/// </summary>
		[LineNumberTable(new byte[] { 59, 98, 194, 102, 103, 159, 1, 136, 114, 104, 145, 98, 102, 102, 204, 131, 134, 131, 233, 58, 226, 60 })]
		[Signature("(Ljava/util/Map<Ljava/lang/String;[B>;)[B")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.io.IOException"
		})]
		public static byte[] zip(Map entries)
		{
			ByteArrayOutputStream byteArrayOutputStream = null;
			ZipOutputStream zipOutputStream = null;
			byte[] result;
			try
			{
				byteArrayOutputStream = new ByteArrayOutputStream();
				zipOutputStream = new ZipOutputStream(byteArrayOutputStream);
				Iterator iterator = entries.entrySet().iterator();
				while (iterator.hasNext())
				{
					Map.Entry entry = (Map.Entry)iterator.next();
					if (entry.getValue() != null)
					{
						ZipEntry zipEntry = new ZipEntry((string)entry.getKey());
						zipOutputStream.putNextEntry(zipEntry);
						zipOutputStream.write((byte[])entry.getValue());
					}
				}
				// finish() closes the last entry and writes the central directory that ZIP readers
				// need. Only after it do the collected bytes form a complete archive.
				zipOutputStream.finish();
				zipOutputStream.flush();
				result = byteArrayOutputStream.toByteArray();
			}
			finally
			{
				if (zipOutputStream != null)
				{
					zipOutputStream.close();
				}
				if (byteArrayOutputStream != null)
				{
					byteArrayOutputStream.close();
				}
			}
			return result;
		}

		[LineNumberTable(193)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/io/File;)Ljava/util/Map<Ljava/lang/String;[B>;")]
		[Throws(new string[] {
			"java.io.IOException"
		})]
		public static Map unzip(File file)
		{
			// Loads the whole file into memory through FileUtil.toBytes, then keeps every entry.
			return ZipUtil.unzip(FileUtil.toBytes(file));
		}

		[LineNumberTable(172)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("([B)Ljava/util/Map<Ljava/lang/String;[B>;")]
		[Throws(new string[] {
			"java.io.IOException"
		})]
		public static Map unzip(byte[] zipped)
		{
			// A null regexp means no filtering: every entry is returned.
			return ZipUtil.unzip(zipped, null);
		}

		[LineNumberTable(177)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("([BLjava/lang/String;)Ljava/util/Map<Ljava/lang/String;[B>;")]
		[Throws(new string[] {
			"java.io.IOException"
		})]
		public static Map unzip(byte[] zipped, string regexp)
		{
			return ZipUtil.unzip(new ByteArrayInputStream(zipped), regexp);
		}

		[LineNumberTable(198)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/io/File;Ljava/lang/String;)Ljava/util/Map<Ljava/lang/String;[B>;")]
		[Throws(new string[] {
			"java.io.IOException"
		})]
		public static Map unzip(File file, string regexp)
		{
			// Streams from the file instead of loading it whole. Closing the ZipInputStream in the
			// worker also closes this FileInputStream.
			return ZipUtil.unzip(new FileInputStream(file), regexp);
		}

		/// <summary>
		/// Returns a map from each entry name to its uncompressed bytes. A name is kept only when
		/// it fully matches regexp, because matches() needs the whole name: "a.*" keeps "a.txt",
		/// but "txt" does not. A repeated name overwrites the earlier value. Directory entries that
		/// pass the filter are stored with an empty array.
		/// </summary>
		[LineNumberTable(new byte[] { 160, 98, 102, 130, 195, 252, 69, 226, 61, 129, 194, 98, 162, 135, 104, 108, 135, 105, 159, 5, 98, 102, 142, 141, 143, 104, 101, 199, 131, 134, 131, 233, 58, 226, 60 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/io/InputStream;Ljava/lang/String;)Ljava/util/Map<Ljava/lang/String;[B>;")]
		[Throws(new string[] {
			"java.io.IOException"
		})]
		public static Map unzip(java.io.InputStream zipped, string regexp)
		{
			HashMap hashMap = new HashMap();
			Pattern pattern = null;
			if (regexp != null)
			{
				try
				{
					pattern = Pattern.compile(regexp);
				}
				catch (System.Exception ex)
				{
					// Exceptions that map to java.lang.Exception, such as the
					// PatternSyntaxException for "[", leave pattern null, so every entry is
					// returned. Any other exception is rethrown.
					if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
					{
						throw;
					}
					pattern = null;
				}
			}
			ZipInputStream zipInputStream = null;
			ByteArrayOutputStream byteArrayOutputStream = null;
			try
			{
				zipInputStream = new ZipInputStream(zipped);
				ZipEntry nextEntry = zipInputStream.getNextEntry();
				// One read buffer is reused for all entries.
				byte[] array = new byte[ZipUtil.BUFFER_SIZE];
				while (nextEntry != null)
				{
					string name = nextEntry.getName();
					bool flag = true;
					if (pattern != null)
					{
						if (!pattern.matcher(CharSequence.Cast(name)).matches())
						{
							flag = false;
						}
					}
					if (flag)
					{
						// Each kept entry gets a fresh buffer so contents never mix. The finally
						// block closes only the last one, which does not change bytes already
						// stored.
						byteArrayOutputStream = new ByteArrayOutputStream();
						int num;
						// ZipInputStream.read reports end at the boundary of the current entry, so
						// this loop stops per entry. Entries that are skipped are not read, and
						// getNextEntry passes over their data.
						while ((num = zipInputStream.read(array)) > 0)
						{
							byteArrayOutputStream.write(array, 0, num);
						}
						hashMap.put(name, byteArrayOutputStream.toByteArray());
					}
					nextEntry = zipInputStream.getNextEntry();
				}
			}
			finally
			{
				if (zipInputStream != null)
				{
					zipInputStream.close();
				}
				if (byteArrayOutputStream != null)
				{
					byteArrayOutputStream.close();
				}
			}
			return hashMap;
		}

		[LineNumberTable(new byte[] { 160, 160, 124 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.io.IOException"
		})]
		public static File unzipToDisk(File file)
		{
			// The output directory sits beside the file and is named from
			// FileUtil.getFileNameWithoutExtension of the file's name.
			File outputDir = new File(file.getParentFile(), FileUtil.getFileNameWithoutExtension(file.getName()));
			return ZipUtil.unzipToDisk(file, outputDir);
		}

		/// <summary>
		/// Creates outputDir if missing, extracts every entry below it, and returns outputDir.
		/// </summary>
		[LineNumberTable(new byte[] { 160, 174, 98, 130, 103, 135, 103, 139, 108, 136, 217, 146, 108, 115, 109, 105, 110, 148, 142, 103, 103, 102, 133, 102 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.io.IOException"
		})]
		public static File unzipToDisk(File file, File outputDir)
		{
			ZipFile zipFile = new ZipFile(file);
			outputDir.mkdirs();
			// Canonical paths resolve ".." and symbolic links, so the containment check below
			// compares real locations.
			string outputPath = outputDir.getCanonicalPath();
			Enumeration entries = zipFile.entries();
			while (entries.hasMoreElements())
			{
				ZipEntry entry = (ZipEntry)entries.nextElement();
				File target = new File(outputDir, entry.getName());
				string targetPath = target.getCanonicalPath();
				// A target must equal outputPath or start with outputPath plus the separator. The
				// separator matters: with output /tmp/out, a target /tmp/outside/x starts with
				// "/tmp/out" but not with "/tmp/out/", so it is rejected. An entry such as "../x"
				// throws IOException after the archive is closed, and entries extracted before it
				// stay on disk.
				if (targetPath != outputPath && !targetPath.StartsWith(outputPath + File.separator, StringComparison.Ordinal))
				{
					zipFile.close();
					throw new java.io.IOException("Zip entry is outside of the target directory: " + entry.getName());
				}
				if (entry.isDirectory())
				{
					target.mkdirs();
				}
				else
				{
					BufferedInputStream bufferedInputStream = new BufferedInputStream(zipFile.getInputStream(entry));
					byte[] array = new byte[ZipUtil.BUFFER_SIZE];
					// Parents are created per file because a file entry may come before its
					// directory entry, or have none.
					target.getParentFile().mkdirs();
					FileOutputStream fileOutputStream = new FileOutputStream(target);
					BufferedOutputStream bufferedOutputStream = new BufferedOutputStream(fileOutputStream, ZipUtil.BUFFER_SIZE);
					int num;
					// Copies until read returns -1, writing only the bytes read in each pass.
					while ((num = bufferedInputStream.read(array, 0, ZipUtil.BUFFER_SIZE)) != -1)
					{
						bufferedOutputStream.write(array, 0, num);
					}
					bufferedOutputStream.flush();
					// Streams are closed per entry, so at most one output file is open at a time.
					bufferedOutputStream.close();
					bufferedInputStream.close();
				}
			}
			zipFile.close();
			return outputDir;
		}

		/// <summary>
		/// Null-tolerant variant of gunzip: a null array returns null instead of being read.
		/// Otherwise it copies until read returns -1.
		/// </summary>
		[LineNumberTable(new byte[] { 94, 131, 130, 103, 103, 102, 98, 107, 141, 140 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {
			"java.io.IOException"
		})]
		public static byte[] unGzip(byte[] data)
		{
			if (data == null)
			{
				return null;
			}
			ByteArrayInputStream byteArrayInputStream = new ByteArrayInputStream(data);
			GZIPInputStream gzipInputStream = new GZIPInputStream(byteArrayInputStream);
			ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
			byte[] array = new byte[ZipUtil.BUFFER_SIZE];
			int num;
			while (true)
			{
				num = gzipInputStream.read(array);
				if (num == -1)
				{
					break;
				}
				byteArrayOutputStream.write(array, 0, num);
			}
			return byteArrayOutputStream.toByteArray();
		}

		/// <summary>
		/// Public, although the class has only static members.
		/// </summary>
		[LineNumberTable(32)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ZipUtil()
		{
		}
	}
}
