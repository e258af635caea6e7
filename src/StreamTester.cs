/*
 * Reads an entire input stream into a caller-supplied byte buffer, then classifies the trimmed
 * text as JSON, XML or unknown by its first and last characters. consumeAndTestStream drives the
 * flow: it checks both arguments, drains the input through consumeInputStream, and decodes the
 * collected bytes with the platform default charset. It then tries the JSON test before the XML
 * test. The caller keeps the raw bytes in outStream, so the content is still available after
 * classification even though the input stream is consumed and closed.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.runtime;
using java.io;
using java.lang;
using com.intuit.cg.fs.common;
using com.intuit.services.fs.common.logging;
using ikvm.@internal;

namespace com.intuit.cg.fs.common
{
	public sealed class StreamTester : java.lang.Object
	{
		/// <summary>
		/// Java-style enum of the three possible classifications. Each constant is a single
		/// instance created in the static constructor, with ordinals 0, 1 and 2 in declaration
		/// order.
		/// </summary>
		[Serializable, Modifiers(Modifiers.Enum | Modifiers.Super | Modifiers.Final | Modifiers.Public), Signature("Ljava/lang/Enum<Lcom/intuit/cg/fs/common/StreamTester$StreamType;>;"), InnerClass(null, Modifiers.Enum | Modifiers.Static | Modifiers.Public | Modifiers.Final)]
		public sealed class StreamType : java.lang.Enum
		{
			[Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
			internal static StreamTester.StreamType unknownValue;
			[Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
			internal static StreamTester.StreamType xmlValue;
			[Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
			internal static StreamTester.StreamType jsonValue;
			/// <summary>
			/// Master array in ordinal order. values() hands out copies, so callers never hold this
			/// shared array itself.
			/// </summary>
			[Modifiers(Modifiers.Final | Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
			private static StreamTester.StreamType[] allValues;
			/// <summary>
			/// Plain .NET enum mirroring the three constants with the same names and order.
			/// </summary>
			[HideFromJava, Serializable]
			public enum __Enum
			{
				UNKNOWN,
				XML,
				JSON
			}
			[Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
			public static StreamTester.StreamType UNKNOWN
			{
				[HideFromJava]
				get
				{
					return StreamTester.StreamType.unknownValue;
				}
			}
			[Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
			public static StreamTester.StreamType XML
			{
				[HideFromJava]
				get
				{
					return StreamTester.StreamType.xmlValue;
				}
			}
			[Modifiers(Modifiers.Enum | Modifiers.Final | Modifiers.Static | Modifiers.Public)]
			public static StreamTester.StreamType JSON
			{
				[HideFromJava]
				get
				{
					return StreamTester.StreamType.jsonValue;
				}
			}
			/// <summary>
			/// Returns a fresh shallow copy on each call. Overwriting element 0 of one result still
			/// leaves UNKNOWN first in the next call's result.
			/// </summary>
			[LineNumberTable(12), MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static StreamTester.StreamType[] values()
			{
				return (StreamTester.StreamType[])StreamTester.StreamType.allValues.Clone();
			}
			/// <summary>
			/// Matches the exact constant name only, as Java's Enum.valueOf does. For example,
			/// "JSON" resolves, but "json" throws IllegalArgumentException.
			/// </summary>
			[LineNumberTable(12), MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static StreamTester.StreamType valueOf(string name)
			{
				return (StreamTester.StreamType)java.lang.Enum.valueOf(ClassLiteral<StreamTester.StreamType>.Value, name);
			}
			[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(12), Signature("()V")]
			private StreamType(string name, int ordinal) : base(name, ordinal)
			{
				System.GC.KeepAlive(this);
			}
			[LineNumberTable(new byte[] { 159, 156, 112, 112, 240, 60 })]
			static StreamType()
			{
				// The order of construction fixes the ordinals and the order that values()
				// returns.
				StreamTester.StreamType.unknownValue = new StreamTester.StreamType("UNKNOWN", 0);
				StreamTester.StreamType.xmlValue = new StreamTester.StreamType("XML", 1);
				StreamTester.StreamType.jsonValue = new StreamTester.StreamType("JSON", 2);
				StreamTester.StreamType.allValues = new[]
				{
					StreamTester.StreamType.unknownValue,
					StreamTester.StreamType.xmlValue,
					StreamTester.StreamType.jsonValue
				};
			}
		}
		/// <summary>
		/// Bytes requested per read call. It does not limit the total size of the stream.
		/// </summary>
		private const int BUFFER_SIZE = 1024;
		private static FSLogger log;
		/// <summary>
		/// Copies until read returns -1 at end of stream, writing only the num bytes actually read,
		/// so a short read never copies stale bytes. It then closes outStream and quietly closes
		/// the input. Closing a ByteArrayOutputStream keeps its bytes, which is why the caller can
		/// still call toByteArray afterwards.
		/// </summary>
		[LineNumberTable(new byte[] { 4, 139, 140, 171, 102, 102, 104 })]
		[Modifiers(Modifiers.Static | Modifiers.Private), MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), Throws(new string[] { "java.io.IOException" })]
		private static void consumeInputStream(java.io.InputStream streamToTest, ByteArrayOutputStream outStream)
		{
			byte[] array = new byte[StreamTester.BUFFER_SIZE];
			int num;
			while ((num = streamToTest.read(array)) > -1)
			{
				outStream.write(array, 0, num);
			}
			outStream.flush();
			outStream.close();
			IOUtil.closeQuietly(streamToTest);
		}
		[LineNumberTable(9)]
		static StreamTester()
		{
			StreamTester.log = FSLogger.getLogger(ClassLiteral<StreamTester>.Value);
		}
		/// <summary>
		/// If either argument is null, nothing is read and UNKNOWN is returned. An IOException
		/// while reading is logged and rethrown, so a failed read never comes back as UNKNOWN.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 166, 134, 204, 135, 113, 136, 136, 136, 248, 71, 226, 60, 129, 112, 199 })]
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static), MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), Throws(new string[] { "java.io.IOException" })]
		public static StreamTester.StreamType consumeAndTestStream(java.io.InputStream streamToTest, ByteArrayOutputStream outStream)
		{
			StreamTester.StreamType result = StreamTester.StreamType.unknownValue;
			if (streamToTest != null && outStream != null)
			{
				try
				{
					StreamTester.consumeInputStream(streamToTest, outStream);
					// Trimming ignores surrounding whitespace, so "  {\"a\":1}\n" counts as JSON.
					// An empty stream yields "", which passes neither test and stays UNKNOWN.
					string text = java.lang.String.instancehelper_trim(java.lang.String.newhelper(outStream.toByteArray()));
					if (StreamTester.isStringJson(text))
					{
						result = StreamTester.StreamType.jsonValue;
					}
					else
					{
						if (StreamTester.isStringXml(text))
						{
							result = StreamTester.StreamType.xmlValue;
						}
					}
				}
				catch (java.io.IOException ex)
				{
					StreamTester.log.error("Testing the Stream", ex);
					throw;
				}
			}
			return result;
		}
		/// <summary>
		/// Checks only whether the first and last characters form a matching pair. "[1,2]" passes,
		/// "{x]" fails, and nothing between them is parsed.
		/// </summary>
		[LineNumberTable(new byte[] { 18, 127, 1, 56 }), Modifiers(Modifiers.Final | Modifiers.Private | Modifiers.Static), MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool isStringJson(string jsonString)
		{
			return (java.lang.String.instancehelper_startsWith(jsonString, "{") && java.lang.String.instancehelper_endsWith(jsonString, "}")) || (java.lang.String.instancehelper_startsWith(jsonString, "[") && java.lang.String.instancehelper_endsWith(jsonString, "]"));
		}
		/// <summary>
		/// Checks only the first and last characters. "&lt;a&gt;text" fails because it ends in 't',
		/// while any text wrapped as "&lt;...&gt;" passes.
		/// </summary>
		[LineNumberTable(74), Modifiers(Modifiers.Final | Modifiers.Private | Modifiers.Static), MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool isStringXml(string xmlString)
		{
			return java.lang.String.instancehelper_startsWith(xmlString, "<") && java.lang.String.instancehelper_endsWith(xmlString, ">");
		}
		/// <summary>
		/// Private: the class exposes only static members.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(20)]
		private StreamTester()
		{
		}
	}
}
