using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using com.intuit.services.fs.common.logging;

namespace com.intuit.services.fs.common.logging
{
	public sealed class FileLogger : StreamLogger
	{
		private static java.io.FileOutputStream logFile;

		public static void setLogFile(string fileName)
		{
			if (StreamLogger.isLoggingEnabled() && fileName != null)
			{
				try
				{
					// Opens in append mode. logFile is static, so all FileLogger instances share
					// this one file.
					logFile = new java.io.FileOutputStream(fileName, true);
					StreamLogger.setLogStream(logFile);
				}
				catch (java.io.IOException ex)
				{
					StreamLogger.setLogStream(java.lang.System.@out);
					java.lang.System.@out.println("#ERROR: FileLogger could not open log file " + fileName + ": " + java.lang.Throwable.instancehelper_toString(ex));
				}
			}
			else
			{
				// Output goes to the console when logging is off or no file name is given. The
				// error is printed only when logging is on.
				StreamLogger.setLogStream(java.lang.System.@out);
				if (StreamLogger.isLoggingEnabled())
				{
					java.lang.System.@out.println("#ERROR: FileLogger log file not specified. Set log level to \"off\" to turn off logging");
				}
			}
		}

		public static void setLogFile(string fileName, string logLevel)
		{
			// The level is set first because setLogFile checks whether logging is enabled.
			StreamLogger.setLogLevel(logLevel);
			setLogFile(fileName);
		}

		public FileLogger(string className)
			: base(className)
		{
			// Only warns. Output still goes to whatever stream StreamLogger has at this point.
			if (logFile == null)
			{
				java.lang.System.@out.println("#ERROR: log file not set. Use FileLogger.setLogFile(String fileName) to use the FileLogger");
			}
		}
	}
}

namespace com.intuit.services.fs.common.logging
{
	public sealed class LoggerFactory : java.lang.Object
	{
		public static volatile java.lang.Class log;
		private const string DEFAULT_LOGGER = "com.intuit.cg.fs.common.logging.Log4jLogger";

		public static ILogger createLogger(string name)
		{
			ILogger logger = null;
			try
			{
				if (log == null)
				{
					setLogger(DEFAULT_LOGGER);
				}
				// The logger class needs a public constructor taking a single String. Any failure
				// here leaves logger null and gives a SystemOutLogger below.
				logger = (ILogger)log.getConstructor(new java.lang.Class[] { ClassLiteral<string>.Value }).newInstance(new object[] { name });
			}
			catch (java.lang.Exception ex)
			{
				java.lang.System.@out.println(new java.lang.StringBuilder().append("Blech! Can't create logger: ").append((object)ex).toString());
			}
			if (logger == null)
			{
				logger = new SystemOutLogger(name);
			}
			return logger;
		}

		public static void setLogger(string logClass)
		{
			try
			{
				// asSubclass rejects classes that do not implement ILogger, and the catch falls
				// back to SystemOutLogger, so log is never left null.
				log = java.lang.Class.forName(logClass).asSubclass(ClassLiteral<ILogger>.Value);
			}
			catch (java.lang.Exception)
			{
				java.lang.System.@out.println(new java.lang.StringBuilder().append("Blech! Can't set logger: ").append(logClass).toString());
				log = ClassLiteral<SystemOutLogger>.Value;
			}
		}

		public LoggerFactory()
		{
		}

		public static ILogger createLogger(java.lang.Class clazz)
		{
			return LoggerFactory.createLogger(clazz.getName());
		}
	}
}

namespace com.intuit.services.fs.common.logging
{
	public sealed class SystemOutLogger : java.lang.Object, ILogger
	{
		private readonly string className;

		public SystemOutLogger(string className)
		{
			this.className = className;
		}

		public void error(java.io.Serializable msg)
		{
			java.lang.System.@out.println(new java.lang.StringBuilder().append("#ERROR: ").append(java.lang.Object.instancehelper_toString(msg.ToObject())).toString());
		}

		public void fatal(java.io.Serializable msg)
		{
			java.lang.System.@out.println(new java.lang.StringBuilder().append("#FATAL: ").append(java.lang.Object.instancehelper_toString(msg.ToObject())).toString());
		}

		public void info(string msg)
		{
			java.lang.System.@out.println(new java.lang.StringBuilder().append("#INFO: ").append(msg).toString());
		}

		public void warn(string msg)
		{
			java.lang.System.@out.println(new java.lang.StringBuilder().append("#WARNING: ").append(msg).toString());
		}

		public void debug(string msg)
		{
			java.lang.System.@out.println(new java.lang.StringBuilder().append("#DEBUG: ").append(msg).toString());
		}

		public void error(string msg, Exception exception)
		{
			error(java.io.Serializable.Cast(msg));
			if (exception != null)
			{
				java.lang.Throwable.instancehelper_printStackTrace(exception);
			}
		}

		public void fatal(string msg, Exception exception)
		{
			fatal(java.io.Serializable.Cast(msg));
			if (exception != null)
			{
				java.lang.Throwable.instancehelper_printStackTrace(exception);
			}
		}

		public void info(string msg, Exception exception)
		{
			info(msg);
			if (exception != null)
			{
				java.lang.Throwable.instancehelper_printStackTrace(exception);
			}
		}

		/// <summary>
		/// No level filtering: every message is printed.
		/// </summary>
		public bool isInfoEnabled()
		{
			return true;
		}

		public void warn(string msg, Exception exception)
		{
			warn(msg);
			if (exception != null)
			{
				java.lang.Throwable.instancehelper_printStackTrace(exception);
			}
		}

		public void debug(string msg, Exception exception)
		{
			debug(msg);
			if (exception != null)
			{
				java.lang.Throwable.instancehelper_printStackTrace(exception);
			}
		}

		public bool isDebugEnabled()
		{
			return true;
		}

		public string getName()
		{
			return className;
		}
	}
}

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
				return (ErrorCode)java.lang.Enum.valueOf(ClassLiteral<ErrorCode>.Value, name);
			}

			public int getCode()
			{
				return code;
			}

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

namespace com.intuit.services.fs.common.exception
{
	[Serializable]
	public sealed class SystemException : java.lang.RuntimeException
	{
		private const long serialVersionUID = 8994143047576827476L;
		private static FSLogger logger;

		private static void logException(SystemException exception)
		{
			// Every new SystemException is logged as fatal when it is built, even if it is never
			// thrown. Deserialized ones are not logged.
			logger.fatal((Exception)exception);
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

namespace com.intuit.services.fs.common.exception
{
	[Serializable]
	public class DomainException : ServiceException
	{
		private const long serialVersionUID = -9182827612851319444L;

		public DomainException(string message)
			: base(message)
		{
		}

		public DomainException(Exception cause)
			: base(cause)
		{
		}

		public DomainException(string message, Exception cause)
			: base(message, cause)
		{
		}

		protected DomainException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}

namespace com.intuit.cg.fs.common
{
	public class ObjectPool : java.lang.Object
	{
		internal FSLogger logger;

		private java.util.List myPool;
		private int createdObjects;
		private int maxSize;
		private int maxWait;

		private PoolItemFactory loader;

		public ObjectPool(int maxSize, int maxWaitMs, PoolItemFactory loader)
		{
			logger = FSLogger.getLogger(ClassLiteral<ObjectPool>.Value);
			myPool = new java.util.LinkedList();
			createdObjects = 0;
			this.maxSize = maxSize;
			this.loader = loader;
			maxWait = maxWaitMs;
		}

		/// <summary>
		/// Both methods lock this instance, which wait and notifyAll on this need.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual object checkOut()
		{
			if (!myPool.isEmpty())
			{
				object result = myPool.remove(0);
				return result;
			}
			// createdObjects counts items made by the factory, not items in use, so at most
			// maxSize are ever created here.
			if (createdObjects < maxSize)
			{
				object result = loader.createPoolItem();
				createdObjects++;
				return result;
			}
			long start = java.lang.System.currentTimeMillis();
			long waitingTime = maxWait;
			while (true)
			{
				// The loop ends only when an item is free or a nonzero maxWait has run out. With
				// maxWait 0 it keeps waiting until an item is checked in, so the null return below
				// only happens on timeout.
				if (!myPool.isEmpty() || (maxWait != 0 && waitingTime <= 0))
				{
					break;
				}
				try
				{
					// Waiting releases the lock so checkIn can add an item. The break above stops
					// a zero or negative timeout from reaching this call when a limit is set.
					java.lang.Object.instancehelper_wait(this, waitingTime);
				}
				catch (java.lang.InterruptedException ex)
				{
					// An interrupt is logged and the loop goes on waiting, so checkOut does not
					// end early.
					logger.error(ex);
				}
				// The time left is counted from the first wait, so early wakeups don't reset the
				// limit: with maxWait 500, a wakeup after 200 ms leaves 300. With maxWait 0 this
				// stays 0, and wait(0) means no timeout.
				waitingTime = maxWait != 0 ? maxWait - (java.lang.System.currentTimeMillis() - start) : 0L;
			}
			if (myPool.isEmpty())
			{
				return null;
			}
			return myPool.remove(0);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void checkIn(object @object)
		{
			myPool.add(@object);
			// All waiters wake, and each rechecks the pool under the lock, so only one of them
			// gets the item.
			java.lang.Object.instancehelper_notifyAll(this);
		}

		public abstract class PoolItemFactory : java.lang.Object
		{
			public abstract object createPoolItem();

			public PoolItemFactory()
			{
			}
		}
	}
}
