/*
 * An exception built on java.lang.Exception, so Java-style code can throw and catch it. It carries
 * a boxed verbose flag and a numeric error code. Constructors without a verbose argument set the
 * flag to TRUE; those with one store whatever is passed. The nested ErrorCode is a Java-style
 * enum: its static constructor creates four constants, with ordinals 0 to 3 and separate codes -1,
 * 1, 2 and 3.
 */
using System;
using System.Runtime.Serialization;
using ikvm.@internal;

namespace com.intuit.services.fs.common.exception
{
	[Serializable]
	public class ServiceException : java.lang.Exception
	{
		private const long serialVersionUID = 3431141201578676656L;
		private java.lang.Boolean verbose;

		public ServiceException(string message)
			: base(message)
		{
			verbose = java.lang.Boolean.valueOf(true);
		}

		public ServiceException(Exception cause)
			: base(cause)
		{
			verbose = java.lang.Boolean.valueOf(true);
		}

		public ServiceException(string message, Exception cause)
			: base(message, cause)
		{
			verbose = java.lang.Boolean.valueOf(true);
		}

		public ServiceException(string message, java.lang.Boolean verbose)
			: base(message)
		{
			this.verbose = java.lang.Boolean.valueOf(true);
			this.verbose = verbose;
		}

		public ServiceException(Exception cause, java.lang.Boolean verbose)
			: base(cause)
		{
			this.verbose = java.lang.Boolean.valueOf(true);
			this.verbose = verbose;
		}

		public ServiceException(string message, Exception cause, java.lang.Boolean verbose)
			: base(message, cause)
		{
			// verbose defaults to true, but a passed value replaces it, so a null argument makes
			// isVerbose return null.
			this.verbose = java.lang.Boolean.valueOf(true);
			this.verbose = verbose;
		}

		public virtual java.lang.Boolean isVerbose()
		{
			return verbose;
		}

		/// <summary>
		/// Returns -1 unless a subclass overrides it. DomainException does not.
		/// </summary>
		public virtual int getErrorCode()
		{
			return ErrorCode.UNKNOWN_ERROR_CODE.getCode();
		}

		protected ServiceException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		[Serializable]
		public sealed class ErrorCode : java.lang.Enum
		{
			public static readonly ErrorCode UNKNOWN_ERROR_CODE;

			public static readonly ErrorCode BLOCKED_CONTENT_VERSION_ERROR_CODE;

			public static readonly ErrorCode UNSUPPORTED_CONTENT_VERSION_ERROR_CODE;

			public static readonly ErrorCode INVALID_FORMSET_REQUEST_ERROR_CODE;

			/// <summary>
			/// The value getCode returns. It differs from the ordinal only for UNKNOWN_ERROR_CODE,
			/// whose ordinal is 0 and whose code is -1.
			/// </summary>
			private readonly int code;

			private static readonly ErrorCode[] allValues;

			private ErrorCode(string name, int ordinal, int code)
				: base(name, ordinal)
			{
				this.code = code;
			}

			public static ErrorCode[] values()
			{
				// Returns a copy so callers cannot change the shared array.
				return (ErrorCode[])allValues.Clone();
			}

			public static ErrorCode valueOf(string name)
			{
				// Matches the constant's name, not its code: valueOf("UNKNOWN_ERROR_CODE") gives
				// the constant whose code is -1. A name with no match makes java.lang.Enum.valueOf
				// throw IllegalArgumentException.
				return (ErrorCode)java.lang.Enum.valueOf(ClassLiteral<ErrorCode>.Value, name);
			}

			public int getCode()
			{
				return code;
			}

			/// <summary>
			/// Runs once, before any constant or values() is first used, so allValues is never null
			/// when values() clones it.
			/// </summary>
			static ErrorCode()
			{
				UNKNOWN_ERROR_CODE = new ErrorCode("UNKNOWN_ERROR_CODE", 0, -1);
				BLOCKED_CONTENT_VERSION_ERROR_CODE = new ErrorCode("BLOCKED_CONTENT_VERSION_ERROR_CODE", 1, 1);
				UNSUPPORTED_CONTENT_VERSION_ERROR_CODE = new ErrorCode("UNSUPPORTED_CONTENT_VERSION_ERROR_CODE", 2, 2);
				INVALID_FORMSET_REQUEST_ERROR_CODE = new ErrorCode("INVALID_FORMSET_REQUEST_ERROR_CODE", 3, 3);
				// Array positions must match the ordinals given above.
				allValues = new ErrorCode[4] { UNKNOWN_ERROR_CODE, BLOCKED_CONTENT_VERSION_ERROR_CODE, UNSUPPORTED_CONTENT_VERSION_ERROR_CODE, INVALID_FORMSET_REQUEST_ERROR_CODE };
			}
		}
	}
}
