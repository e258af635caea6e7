/*
 * A logger that writes each message as one line on java.lang.System.out, prefixed with a level tag
 * such as "#WARNING: ", and does no other formatting. The class name given at construction is only
 * returned by getName and never appears in the output. Overloads taking an exception print the
 * message line first and then, for a non-null exception, its stack trace through Java's
 * printStackTrace.
 */
using System;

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
			// The message becomes text through its Java toString, so any serializable object, not
			// only a string, can be logged at error and fatal level.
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
			// The cast picks the Serializable overload, which adds the #ERROR: prefix; fatal below
			// does the same.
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
