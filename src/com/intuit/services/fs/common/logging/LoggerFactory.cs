/*
 * Builds ILogger instances by reflection, calling the single-string constructor of the class held
 * in log with the logger name. The first call loads the default class if none was set. Any failure
 * prints a message to standard output and falls back to SystemOutLogger, so createLogger never
 * returns null.
 */
using System;
using ikvm.@internal;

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
				logger = (ILogger)log.getConstructor(new java.lang.Class[] { ClassLiteral<string>.Value }).newInstance(new object[] { name });
			}
			catch (java.lang.Exception ex)
			{
				java.lang.System.@out.println(new java.lang.StringBuilder().append("Blech! Can't create logger: ").append(ex).toString());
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
				// asSubclass rejects a class that does not implement ILogger, which then lands in
				// the catch just like a class that cannot be found.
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
