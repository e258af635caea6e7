/*
 * An unchecked exception that logs itself. Each of the three public constructors passes the new
 * instance to a fatal-level logger, which the static constructor creates once, so creating one
 * logs it whether or not it is thrown. The deserializing constructor does not log.
 */
using System;
using System.Runtime.Serialization;
using ikvm.@internal;
using com.intuit.services.fs.common.logging;

namespace com.intuit.services.fs.common.exception
{
	[Serializable]
	public sealed class SystemException : java.lang.RuntimeException
	{
		private const long serialVersionUID = 8994143047576827476L;
		private static FSLogger logger;

		private static void logException(SystemException exception)
		{
			logger.fatal(exception);
		}

		public SystemException(string message)
			: base(message)
		{
			logException(this);
		}

		public SystemException(Exception cause)
			: base(cause)
		{
			logException(this);
		}

		public SystemException(string message, Exception cause)
			: base(message, cause)
		{
			logException(this);
		}

		static SystemException()
		{
			logger = FSLogger.getLogger(ClassLiteral<SystemException>.Value);
		}

		private SystemException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
