/*
 * Points the shared StreamLogger output at a file opened for appending. It falls back to standard
 * output when logging is off, when no name is given or when the file fails to open, and prints an
 * error line in the last two cases.
 */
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
				StreamLogger.setLogStream(java.lang.System.@out);
				if (StreamLogger.isLoggingEnabled())
				{
					java.lang.System.@out.println("#ERROR: FileLogger log file not specified. Set log level to \"off\" to turn off logging");
				}
			}
		}

		public static void setLogFile(string fileName, string logLevel)
		{
			StreamLogger.setLogLevel(logLevel);
			setLogFile(fileName);
		}

		public FileLogger(string className)
			: base(className)
		{
			// Only a warning: the logger is still built when no file has been set.
			if (logFile == null)
			{
				java.lang.System.@out.println("#ERROR: log file not set. Use FileLogger.setLogFile(String fileName) to use the FileLogger");
			}
		}
	}
}
