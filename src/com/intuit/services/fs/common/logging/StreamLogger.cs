/*
 * Writes level-tagged log lines to one output stream that every StreamLogger instance shares, with
 * the enabled levels held in static flags. setLogStream wraps the caller's stream in
 * TimestampPrintStream, which puts the current time in front of each println line. setLogLevel
 * maps a level name onto the three flags. Each write method checks its flag, locks the current
 * PrintStream and prints the tag plus the message; the overloads that take an exception then print
 * its stack trace under a second, separate lock.
 */
using System.Threading;

using java.io;

using java.lang;

using java.text;

using java.util;

using Object = java.lang.Object;

namespace com.intuit.services.fs.common.logging
{
    public partial class StreamLogger : Object, ILogger
    {
        /// <summary>
        /// Static, so one stream serves every logger; it stays null until setLogStream runs or a
        /// constructor falls back to System.out.
        /// </summary>
        private static PrintStream logPrintStream;

        /// <summary>
        /// The stream that logPrintStream wraps, so setLogStream can tell when it is System.out.
        /// </summary>
        private static OutputStream logOutputTarget;

        /// <summary>
        /// Set per instance but returned only by getName; it is not written into any log line.
        /// </summary>
        private readonly string className;

        /// <summary>
        /// The pattern ends with a space, so the timestamp and the "#LEVEL:" tag are separated on
        /// each line.
        /// </summary>
        private static readonly SimpleDateFormat DATE_FORMAT;

        private static readonly List logLevels;

        /// <summary>
        /// All three flags start true in the static constructor, so every level prints until
        /// setLogLevel is called.
        /// </summary>
        private static bool loggingEnabled;

        private static bool infoEnabled;

        private static bool debugEnabled;

        private static string getCurrentDateMillis()
        {
            return DATE_FORMAT.format(new Date());
        }

        public virtual void error(Serializable msg)
        {
            // The message is converted before the flag check, so the conversion runs even when
            // logging is off.
            object message = msg.ToObject();
            if (loggingEnabled)
            {
                PrintStream s;
                // The lock is taken on the stream object, so writes from different threads to the
                // same stream do not interleave within a line.
                Monitor.Enter(s = logPrintStream);

                try
                {
                    logPrintStream.println(
                        new StringBuilder().append("#ERROR: ").append(Object.instancehelper_toString(message)).toString());
                }
                finally
                {
                    Monitor.Exit(s);
                }
            }
        }

        public virtual void fatal(Serializable msg)
        {
            object message = msg.ToObject();
            if (loggingEnabled)
            {
                PrintStream s;
                Monitor.Enter(s = logPrintStream);

                try
                {
                    logPrintStream.println(
                        new StringBuilder().append("#FATAL: ").append(Object.instancehelper_toString(message)).toString());
                }
                finally
                {
                    Monitor.Exit(s);
                }
            }
        }

        public virtual void info(string msg)
        {
            // Info needs its own flag: at level "error" or "warning", loggingEnabled is true but
            // infoEnabled is false.
            if (infoEnabled)
            {
                PrintStream stream;
                Monitor.Enter(stream = logPrintStream);

                try
                {
                    logPrintStream.println(new StringBuilder().append("#INFO: ").append(msg).toString());
                }
                finally
                {
                    Monitor.Exit(stream);
                }
            }
        }

        public virtual void warn(string msg)
        {
            // Warnings are gated by loggingEnabled alone, so levels "error" and "warning" print
            // exactly the same set of messages.
            if (loggingEnabled)
            {
                PrintStream stream;
                Monitor.Enter(stream = logPrintStream);

                try
                {
                    logPrintStream.println(new StringBuilder().append("#WARNING: ").append(msg).toString());
                }
                finally
                {
                    Monitor.Exit(stream);
                }
            }
        }

        public virtual void debug(string msg)
        {
            if (debugEnabled)
            {
                PrintStream stream;
                Monitor.Enter(stream = logPrintStream);

                try
                {
                    logPrintStream.println(new StringBuilder().append("#DEBUG: ").append(msg).toString());
                }
                finally
                {
                    Monitor.Exit(stream);
                }
            }
        }

        public static void setLogStream(OutputStream logOutputStream)
        {
            // Both checks are needed: the first covers the constructor's fallback, where the field
            // holds System.out itself, and the second covers an earlier setLogStream(System.out),
            // where the field is a TimestampPrintStream wrapping System.out.
            if (logPrintStream != null && logPrintStream != java.lang.System.@out && logOutputTarget != java.lang.System.@out)
            {
                // Closing a PrintStream also closes the OutputStream it wraps, so the caller's
                // previous stream is closed here. System.out, the fallback, stays open.
                logPrintStream.close();
            }

            logOutputTarget = logOutputStream;

            // autoFlush is true, so each println is flushed to the target at once.
            logPrintStream = new StreamLogger.TimestampPrintStream(logOutputStream, true);
            // Records StreamLogger's class in LoggerFactory.log each time a stream is set.
            LoggerFactory.log = ikvm.@internal.ClassLiteral<StreamLogger>.Value;
            // The full fence keeps the stores above from being reordered past any memory access
            // that follows it.
            System.Threading.Thread.MemoryBarrier();
        }

        public static void setLogLevel(string logLevel)
        {
            // Names must match exactly, so "DEBUG" or "warn" is rejected with an
            // IllegalArgumentException and the flags are left unchanged.
            if (!logLevels.contains(logLevel))
            {
                string message = new StringBuilder().append("Invalid log level: ").append(logLevel).append(", must one of ")
                    .append(Object.instancehelper_toString(logLevels)).toString();
                throw new IllegalArgumentException(message);
            }

            // Worked mapping: "off" clears all three flags; "error" or "warning" sets only
            // loggingEnabled; "info" also sets infoEnabled; "debug" sets all three.
            loggingEnabled = !"off".Equals(logLevel);
            debugEnabled = "debug".Equals(logLevel);
            infoEnabled = "info".Equals(logLevel) || "debug".Equals(logLevel);
        }

        public StreamLogger(string className)
        {
            this.className = className;
            // The fallback happens only if an instance is created while logging is enabled.
            // System.out is a plain PrintStream, so lines written there carry no timestamp.
            if (loggingEnabled && logPrintStream == null)
            {
                logPrintStream = java.lang.System.@out;
                logPrintStream.println(
                    "#ERROR: log stream not set. Use StreamLogger.setLogStream(logOutputStream) to use the StreamLogger");
            }
        }

        public static bool isLoggingEnabled()
        {
            return loggingEnabled;
        }

        public virtual void error(string msg, System.Exception exception)
        {
            // The message and the stack trace are written under two separate locks, so another
            // thread's line can come between them.
            error(Serializable.Cast(msg));
            if (loggingEnabled && exception != null)
            {
                PrintStream s;
                Monitor.Enter(s = logPrintStream);

                try
                {
                    Throwable.instancehelper_printStackTrace(exception, logPrintStream);
                }
                finally
                {
                    Monitor.Exit(s);
                }
            }
        }

        public virtual void fatal(string msg, System.Exception exception)
        {
            fatal(Serializable.Cast(msg));
            if (loggingEnabled && exception != null)
            {
                PrintStream s;
                Monitor.Enter(s = logPrintStream);

                try
                {
                    Throwable.instancehelper_printStackTrace(exception, logPrintStream);
                }
                finally
                {
                    Monitor.Exit(s);
                }
            }
        }

        public virtual void info(string msg, System.Exception exception)
        {
            info(msg);
            // infoEnabled is checked again here, so at "error" or "warning" level neither the
            // message nor the trace is printed.
            if (infoEnabled && exception != null)
            {
                PrintStream stream;
                Monitor.Enter(stream = logPrintStream);

                try
                {
                    Throwable.instancehelper_printStackTrace(exception, logPrintStream);
                }
                finally
                {
                    Monitor.Exit(stream);
                }
            }
        }

        public virtual bool isInfoEnabled()
        {
            return infoEnabled;
        }

        public virtual void warn(string msg, System.Exception exception)
        {
            warn(msg);
            if (loggingEnabled && exception != null)
            {
                PrintStream stream;
                Monitor.Enter(stream = logPrintStream);

                try
                {
                    Throwable.instancehelper_printStackTrace(exception, logPrintStream);
                }
                finally
                {
                    Monitor.Exit(stream);
                }
            }
        }

        public virtual void debug(string msg, System.Exception exception)
        {
            debug(msg);
            if (debugEnabled && exception != null)
            {
                PrintStream stream;
                Monitor.Enter(stream = logPrintStream);

                try
                {
                    Throwable.instancehelper_printStackTrace(exception, logPrintStream);
                }
                finally
                {
                    Monitor.Exit(stream);
                }
            }
        }

        public virtual bool isDebugEnabled()
        {
            return debugEnabled;
        }

        public virtual string getName()
        {
            return className;
        }

        static StreamLogger()
        {
            logPrintStream = null;
            DATE_FORMAT = new SimpleDateFormat("yyyy-MM-dd HH:mm:ss,SSS z ");
            // This list is the whole set of valid names; setLogLevel checks against it and prints
            // it in its error message.
            logLevels = Arrays.asList(new[] {"off", "error", "warning", "info", "debug"});
            loggingEnabled = true;
            infoEnabled = true;
            debugEnabled = true;
        }

        internal sealed partial class TimestampPrintStream : PrintStream
        {
            public TimestampPrintStream(OutputStream @out, bool autoFlush) : base(@out, autoFlush)
            {
            }

            /// <summary>
            /// Only println(string) is overridden; text written through other print methods gets no
            /// timestamp. The date is formatted while the caller still holds the stream's lock.
            /// </summary>
            public override void println(string line)
            {
                base.println(new StringBuilder().append(getCurrentDateMillis()).append(line).toString());
            }
        }
    }
}
