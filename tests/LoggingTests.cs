/*
 * Tests FSLogger's key-value log lines, the stream, file and console loggers, LoggerFactory's
 * choice of logger class, the service exceptions, and EventJournal. All of these keep static or
 * per-thread state. The class joins the "global" xUnit collection so it never runs in parallel
 * with other tests in that collection. Reflection reads the private static logPrintStream and
 * logFile fields before each test and writes them back afterwards. The constructor clears this
 * state and Dispose restores it; assertions search the text captured from the console.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using com.intuit.cg.fs.common.journal;
using com.intuit.services.fs.common.exception;
using com.intuit.services.fs.common.logging;
using Xunit;
using SystemException = com.intuit.services.fs.common.exception.SystemException;

namespace tests
{
    /// <summary>Each test starts with SystemOutLogger, no StreamLogger stream and a captured console, and gets the logging state back.</summary>
    [Collection("global")]
    public class LoggingTests : IDisposable
    {
        /// <summary>
        /// Both fields are private and static, so reflection with NonPublic | Static is the only
        /// way to clear and restore them.
        /// </summary>
        private static readonly FieldInfo StreamField = typeof(StreamLogger).GetField("logPrintStream", BindingFlags.NonPublic | BindingFlags.Static);
        private static readonly FieldInfo FileField = typeof(FileLogger).GetField("logFile", BindingFlags.NonPublic | BindingFlags.Static);
        /// <summary>
        /// Matches the prefix StreamLogger writes before the #: a date, a time with comma-separated
        /// milliseconds, and one more token without spaces.
        /// </summary>
        private const string Stamp = @"\d{4}-\d\d-\d\d \d\d:\d\d:\d\d,\d{3} \S+ ";
        private static readonly string Host = System.Net.Dns.GetHostName();
        /// <summary>
        /// The expected lines include ServerName only when the host name is not empty.
        /// </summary>
        private static readonly string Server = Host.Length > 0 ? "ServerName=" + Host + "; " : "";

        /// <summary>
        /// Field initializers run before the constructor body, so these capture the state left by
        /// earlier code before it is cleared.
        /// </summary>
        private readonly object oldStream = StreamField.GetValue(null), oldFile = FileField.GetValue(null);
        private readonly java.lang.Class oldLog = LoggerFactory.log;
        /// <summary>
        /// xUnit makes a new instance for every test, so each test gets its own capture.
        /// </summary>
        private readonly ConsoleCapture console = new ConsoleCapture();

        public LoggingTests()
        {
            // setLogStream closes the stream it replaces: start from none.
            NoStream();
            FileField.SetValue(null, null);
            LoggerFactory.log = typeof(SystemOutLogger);
            // The default message is per thread; clearing it keeps tokens from an earlier test on
            // the same thread out of this one.
            FSLogger.clearDefaultMessage();
        }

        public void Dispose()
        {
            console.Dispose();
            // A log file opened during the test is closed, unless it is the one that was there
            // before, which is put back below.
            if (FileField.GetValue(null) is java.io.OutputStream file && file != oldFile)
            {
                file.close();
            }
            StreamField.SetValue(null, oldStream);
            FileField.SetValue(null, oldFile);
            LoggerFactory.log = oldLog;
            // Level, minimal mode, default message and journal have no saved value and go back to
            // fixed settings: debug, not minimal, cleared, not storing and empty.
            StreamLogger.setLogLevel("debug");
            FSLogger.setMinimal(false);
            FSLogger.clearDefaultMessage();
            EventJournal.setStoreEvents(false);
            EventJournal.clearEvents();
        }

        private static void NoStream()
        {
            // Writes null straight into the field so no stream gets closed. Tests call it after
            // each step that may have installed a stream.
            StreamField.SetValue(null, null);
        }

        private string Out => console.Out.ToString();

        /// <summary>
        /// FileShare.ReadWrite lets the file be read while the logger still holds it open for
        /// writing.
        /// </summary>
        private static string ReadShared(string path)
        {
            using FileStream s = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            return new StreamReader(s).ReadToEnd();
        }

        /// <summary>
        /// Has no constructor taking a name; LoggerFactory is expected to fail to create it and
        /// fall back.
        /// </summary>
        public class NoCtorLogger : StreamLogger
        {
            public NoCtorLogger() : base("x")
            {
            }
        }

        /// <summary>
        /// Discards every byte and only records close, to show that setLogStream closes the stream
        /// it replaces.
        /// </summary>
        private sealed class Closing : java.io.OutputStream
        {
            public bool Closed;

            public override void write(int b)
            {
            }

            public override void close()
            {
                Closed = true;
            }
        }

        [Fact]
        public void FSLoggerBuildsLineFromThreadDefault()
        {
            // The logger copies this thread's default message, so RequestId and AppId appear
            // without being set on the message itself.
            FSLogger.defaultMessage().requestId("r1").appId("app");
            FSLogger.getLogger("a.b.Foo").info("hello");
            // The class name is cut to the part after the last dot, and Service and Action get FS
            // and Filing when not set.
            Assert.Contains("#INFO: ClassName=Foo; Service=FS; " + Server + "AppId=app; RequestId=r1; Action=Filing; Message=hello; \n", Out);
        }

        [Fact]
        public void MessageSettersKeepTokenOrderAndSkipEmptyValues()
        {
            FSLogger log = FSLogger.getLogger("Bar");
            // The setters are called in an order unrelated to the output; the expected line shows
            // that the tokens always come out in one fixed order.
            log.generalMessage("m").notes("n").forms("f").statistics("s").entityVersion("ev").entityKey("ek").result(FSLogger.Result.FAILURE, 404)
                .action("Act").custom("k=v; ").filingType("ft").filingId("fi").testFlag("tf").offeringId("o").transactionId("t").requestId("r")
                .appId("a").authId("au").client("c").objectId("ob").warn();
            Assert.Contains("#WARNING: ClassName=Bar; Service=FS; " + Server + "AuthId=au; AppId=a; RequestId=r; TransactionId=t; OfferingId=o; TestFlag=tf; "
                + "FilingId=fi; FilingType=ft; k=v; Action=Act; Result=Failure; ResultCode=404; EntityKey=ek; EntityVersion=ev; Message=m; Statistics=s; Forms=f; Notes=n; \n", Out);
            // result accepts the code as an int or as a string.
            log.generalMessage("x").result(FSLogger.Result.SUCCESS, "200").debug();
            // A null result and empty strings add no tokens.
            log.generalMessage("y").result(null, "").requestId("").debug();
            Assert.Contains("Action=Filing; Result=Success; ResultCode=200; Message=x; \n", Out);
            Assert.Contains("#DEBUG: ClassName=Bar; Service=FS; " + Server + "Action=Filing; Message=y; \n", Out);

            FSLogger.defaultMessage().client("cl").objectId("ob");
            // securityMessage adds Log=LPAUDIT and puts Client after ClassName. Forms and the
            // result are left out, while the default's Client and ObjectId still appear.
            log.securityMessage("login").notes("n").forms("f").result(FSLogger.Result.SUCCESS, 1).entityKey("ek").info();
            Assert.Contains("#INFO: Log=LPAUDIT; ClassName=Bar; Client=cl; Service=FS; " + Server + "ObjectId=ob; Action=Filing; Message=login; Notes=n; EntityKey=ek; \n", Out);

            // buildKeyValuePair formats "key=value; ", passes a Custom value through raw, and
            // gives an empty string for null.
            Assert.Equal("RequestId=42; ", FSLogger.buildKeyValuePair("RequestId", "42"));
            Assert.Equal("raw", FSLogger.buildKeyValuePair("Custom", "raw"));
            Assert.Equal("", FSLogger.buildKeyValuePair("k", null));
            // valueOf takes the constant's name, while toString gives the mixed-case word.
            Assert.Equal("Failure", FSLogger.Result.valueOf("FAILURE").toString());
        }

        [Fact]
        public void ExceptionsFillEmptyMessageAndPrintStackTrace()
        {
            FSLogger log = FSLogger.getLogger("Exc");
            java.io.IOException ex = new java.io.IOException("disk");
            // The log line carries only the message text; the stack trace goes to standard error.
            log.error("text", ex);
            log.fatal(ex);
            // With no text, or an empty generalMessage, the exception's message fills in Message.
            log.generalMessage("").exception(ex).warn();
            Assert.Contains("#ERROR: ClassName=Exc; Service=FS; " + Server + "Action=Filing; Message=text; \n", Out);
            Assert.Contains("#FATAL: ClassName=Exc; Service=FS; " + Server + "Action=Filing; Message=disk; \n", Out);
            Assert.Contains("#WARNING: ClassName=Exc; Service=FS; " + Server + "Action=Filing; Message=disk; \n", Out);
            Assert.Contains("java.io.IOException: disk\n", console.Err.ToString());
        }

        [Fact]
        public void MinimalModeAndDefaultMessageLifecycle()
        {
            FSLogger log = FSLogger.getLogger("Min");
            FSLogger.defaultMessage().requestId("r1");
            // Minimal mode keeps only ClassName, Message and Notes, dropping Service, ServerName,
            // the ids, Action and Result.
            FSLogger.setMinimal(true);
            log.generalMessage("m").requestId("x").action("A").result(FSLogger.Result.SUCCESS, 1).notes("n").info();
            Assert.Contains("#INFO: ClassName=Min; Message=m; Notes=n; \n", Out);
            FSLogger.setMinimal(false);

            // A message copies the default when built; later changes to the default do not reach it.
            FSLogger.Message built = log.generalMessage("before");
            FSLogger.defaultMessage().requestId("r2");
            built.info();
            Assert.Contains("RequestId=r1; Action=Filing; Message=before; \n", Out);
            // getRequestId reads the current default, so it sees r2 even though the built message
            // kept r1.
            Assert.Equal("r2", FSLogger.getRequestId());

            string other = "unset";
            // Another thread has its own default, with no request id set.
            System.Threading.Thread thread = new System.Threading.Thread(() => other = FSLogger.getRequestId());
            thread.Start();
            thread.Join();
            Assert.Null(other);

            // resetDefaultMessage installs a fresh default and returns it; clearDefaultMessage
            // below removes it so every getter gives null.
            FSLogger.Message fresh = FSLogger.resetDefaultMessage();
            Assert.Same(fresh, FSLogger.defaultMessage());
            Assert.Null(FSLogger.getRequestId());
            FSLogger.defaultMessage().transactionId("t").offeringId("o").testFlag("f");
            Assert.Equal("t", FSLogger.getTransactionId());
            FSLogger.clearDefaultMessage();
            Assert.Null(FSLogger.getTransactionId() ?? FSLogger.getOfferingId() ?? FSLogger.getTestFlag() ?? FSLogger.getAppId());
        }

        [Fact]
        public void FileLoggerWritesTimestampedLinesAtItsLevel()
        {
            using TempDir dir = new TempDir();
            // The file starts with an old line, so keeping it shows setLogFile appends.
            string path = dir.File("log.txt", "old\n");
            FileLogger.setLogFile(path, "info");
            // setLogFile also switches the factory to StreamLogger, which then writes into the
            // file.
            Assert.Equal("com.intuit.services.fs.common.logging.StreamLogger", LoggerFactory.log.getName());
            FSLogger log = FSLogger.getLogger("x.Job");
            Assert.True(log.isInfoEnabled());
            Assert.False(log.isDebugEnabled());
            log.info("hello");
            log.debug("hidden");
            log.error("bad", new java.io.IOException("disk"));

            // Each entry ends with a newline, so the exception trace printed under the error is at
            // index 3.
            string[] lines = ReadShared(path).Split('\n');
            Assert.Equal("old", lines[0]);
            Assert.Matches("^" + Stamp + "#INFO: ClassName=Job; Service=FS; .*Message=hello; $", lines[1]);
            Assert.Matches("^" + Stamp + "#ERROR: ClassName=Job; .*Message=bad; $", lines[2]);
            Assert.Equal("java.io.IOException: disk", lines[3]);
            Assert.DoesNotContain("hidden", string.Join("\n", lines));
            // With a file set, no fallback error reached the console.
            Assert.DoesNotContain("log file not set", Out);
        }

        [Fact]
        public void SetLogLevelRejectsUnknownLevelsAndGatesOutput()
        {
            java.lang.IllegalArgumentException e = Assert.Throws<java.lang.IllegalArgumentException>(() => StreamLogger.setLogLevel("verbose"));
            // Only lower-case names are accepted, and null is named in the message instead of
            // raising NullPointerException.
            Assert.Equal("Invalid log level: verbose, must one of [off, error, warning, info, debug]", e.getMessage());
            Assert.Throws<java.lang.IllegalArgumentException>(() => StreamLogger.setLogLevel("INFO"));
            Assert.StartsWith("Invalid log level: null,", Assert.Throws<java.lang.IllegalArgumentException>(() => StreamLogger.setLogLevel(null)).getMessage());

            Closing first = new Closing();
            StreamLogger.setLogStream(first);
            java.io.ByteArrayOutputStream bytes = new java.io.ByteArrayOutputStream();
            // Replacing a stream closes the previous one.
            StreamLogger.setLogStream(bytes);
            Assert.True(first.Closed);
            StreamLogger logger = new StreamLogger("s");
            java.io.IOException ex = new java.io.IOException("io");

            // At warning, debug and info are dropped while warning, error and fatal get through;
            // error and fatal also accept a null exception.
            StreamLogger.setLogLevel("warning");
            Assert.False(logger.isInfoEnabled());
            logger.debug("d1");
            logger.info("i1", ex);
            logger.warn("w1");
            logger.error("e1", null);
            logger.fatal("f1", null);
            // off silences even fatal, and isLoggingEnabled reports it.
            StreamLogger.setLogLevel("off");
            Assert.False(StreamLogger.isLoggingEnabled());
            logger.error("e2", ex);
            logger.fatal("f2", ex);
            // Back at info, a debug call that carries an exception is still dropped.
            StreamLogger.setLogLevel("info");
            logger.info("i3");
            logger.debug("d3", ex);
            StreamLogger.setLogLevel("debug");
            logger.debug("d4");

            // Only the five calls that got through appear, none of them with an exception, so no
            // trace lines are mixed in. StreamLogger writes just the level and the bare text, with
            // no key-value tokens.
            string[] lines = bytes.toString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
            Assert.All(lines, l => Assert.Matches("^" + Stamp + "#", l));
            Assert.Equal(new[] { "#WARNING: w1", "#ERROR: e1", "#FATAL: f1", "#INFO: i3", "#DEBUG: d4" }, lines.Select(l => l.Substring(l.IndexOf('#'))));
        }

        [Fact]
        public void LoggersWithoutStreamOrFileFallBackToConsole()
        {
            using TempDir dir = new TempDir();
            // Without a stream, StreamLogger prints an error and writes the line to System.out.
            StreamLogger logger = new StreamLogger("n");
            logger.info("to console");
            Assert.Contains("#ERROR: log stream not set. Use StreamLogger.setLogStream(logOutputStream) to use the StreamLogger\n#INFO: to console\n", Out);
            // Replacing the System.out fallback, bare or wrapped by setLogFile, leaves it open.
            StreamLogger.setLogStream(new java.io.ByteArrayOutputStream());
            FileLogger.setLogFile(null);
            StreamLogger.setLogStream(new java.io.ByteArrayOutputStream());
            // Printing after both replacements shows System.out still accepts output.
            java.lang.System.@out.println("still open");
            Assert.Contains("still open\n", Out);
            NoStream();
            // Creating a FileLogger before any file is set prints an error rather than throwing.
            new FileLogger("f");
            Assert.Contains("#ERROR: log file not set. Use FileLogger.setLogFile(String fileName) to use the FileLogger", Out);
            NoStream();
            // A folder cannot be opened as a log file; the error names the path and the Java
            // exception.
            FileLogger.setLogFile(dir.Path);
            Assert.Contains("#ERROR: FileLogger could not open log file " + dir.Path + ": java.io.", Out);
            NoStream();
            FileLogger.setLogFile(null);
            Assert.Contains("#ERROR: FileLogger log file not specified. Set log level to \"off\" to turn off logging", Out);
            NoStream();
            string path = Path.Combine(dir.Path, "off.txt");
            // At level off the file is never created.
            FileLogger.setLogFile(path, "off");
            Assert.False(File.Exists(path));
            NoStream();
        }

        [Fact]
        public void LoggerFactoryCreatesLoggerOfConfiguredClass()
        {
            // setLogger takes a class name; createLogger with a Type gives the logger that type's
            // full .NET name.
            LoggerFactory.setLogger("com.intuit.services.fs.common.logging.SystemOutLogger");
            ILogger logger = LoggerFactory.createLogger(typeof(DomUtilTests));
            Assert.IsType<SystemOutLogger>(logger);
            Assert.Equal("tests.DomUtilTests", logger.getName());
            logger.info("hi");
            Assert.Contains("#INFO: hi\n", Out);
            // Setting a stream switches the factory to StreamLogger too.
            StreamLogger.setLogStream(new java.io.ByteArrayOutputStream());
            Assert.IsType<StreamLogger>(LoggerFactory.createLogger("s"));
        }

        [Fact]
        public void LoggerFactoryFallsBackToSystemOutLogger()
        {
            LoggerFactory.log = typeof(StreamLogger);
            // An unknown class, or one that is not a logger, is reported on the console and
            // replaced by SystemOutLogger.
            LoggerFactory.setLogger("no.such.Logger");
            Assert.Contains("Blech! Can't set logger: no.such.Logger\n", Out);
            Assert.Equal("com.intuit.services.fs.common.logging.SystemOutLogger", LoggerFactory.log.getName());
            LoggerFactory.log = typeof(StreamLogger);
            LoggerFactory.setLogger("java.lang.Object");
            Assert.Contains("Blech! Can't set logger: java.lang.Object\n", Out);
            Assert.Equal("com.intuit.services.fs.common.logging.SystemOutLogger", LoggerFactory.log.getName());

            // With no class set, createLogger tries the class named in the expected message,
            // fails, and returns a SystemOutLogger.
            LoggerFactory.log = null;
            Assert.IsType<SystemOutLogger>(LoggerFactory.createLogger("a"));
            Assert.Contains("Blech! Can't set logger: com.intuit.cg.fs.common.logging.Log4jLogger\n", Out);
            // A class that cannot be built fails at creation, which also ends in SystemOutLogger.
            LoggerFactory.log = typeof(NoCtorLogger);
            Assert.IsType<SystemOutLogger>(LoggerFactory.createLogger("b"));
            Assert.Contains("Blech! Can't create logger: ", Out);

            // SystemOutLogger writes the level and text to System.out and the stack trace to
            // System.err.
            SystemOutLogger s = new SystemOutLogger("z");
            s.debug("d");
            s.warn("w", new java.io.IOException("io"));
            s.fatal("f", null);
            Assert.Contains("#DEBUG: d\n#WARNING: w\n#FATAL: f\n", Out);
            Assert.Contains("java.io.IOException: io\n", console.Err.ToString());
        }

        [Fact]
        public void ServiceAndDomainExceptionsCarryVerboseAndCodes()
        {
            ServiceException se = new ServiceException("m");
            // Verbose defaults to TRUE and the error code to -1; passing a Boolean or null sets
            // verbose, so isVerbose can return null.
            Assert.True(se.isVerbose().booleanValue());
            Assert.Equal(-1, se.getErrorCode());
            Assert.False(new ServiceException("m", java.lang.Boolean.FALSE).isVerbose().booleanValue());
            Assert.Null(new ServiceException("m", new java.io.IOException("io"), null).isVerbose());
            java.io.IOException cause = new java.io.IOException("disk");
            DomainException de = new DomainException(cause);
            // The Java cause becomes the .NET InnerException.
            Assert.Same(cause, de.InnerException);
            Assert.True(de.isVerbose().booleanValue());
            Assert.Equal(-1, de.getErrorCode());

            ServiceException.ErrorCode[] codes = ServiceException.ErrorCode.values();
            Assert.Equal(new[] { -1, 1, 2, 3 }, codes.Select(c => c.getCode()));
            // values returns a fresh array each call, so overwriting an element leaves the enum
            // untouched.
            codes[0] = null;
            Assert.NotNull(ServiceException.ErrorCode.values()[0]);
            Assert.Same(ServiceException.ErrorCode.UNSUPPORTED_CONTENT_VERSION_ERROR_CODE, ServiceException.ErrorCode.valueOf("UNSUPPORTED_CONTENT_VERSION_ERROR_CODE"));
            // valueOf rejects unknown names with IllegalArgumentException and null with
            // NullPointerException, as Java enums do.
            Assert.Throws<java.lang.IllegalArgumentException>(() => ServiceException.ErrorCode.valueOf("NOPE"));
            Assert.Throws<java.lang.NullPointerException>(() => ServiceException.ErrorCode.valueOf(null));
        }

        [Fact]
        public void SystemExceptionLogsFatalLineWhenMade()
        {
            // Constructing the exception alone logs a FATAL line and a stack trace; nothing is
            // thrown.
            new SystemException("boom");
            Assert.Contains("#FATAL: ClassName=SystemException; Service=FS; " + Server + "Action=Filing; Message=boom; \n", Out);
            Assert.Contains("com.intuit.services.fs.common.exception.SystemException: boom\n", console.Err.ToString());
            // With only a cause, Message is the cause's toString, its class name included.
            new SystemException(new java.io.IOException("disk"));
            Assert.Contains("Message=java.io.IOException: disk; \n", Out);
            new SystemException("wrap", new java.io.IOException("inner"));
            Assert.Contains("Message=wrap; \n", Out);
            // The trace printed for the wrapping exception includes the cause.
            Assert.Contains("Caused by: java.io.IOException: inner\n", console.Err.ToString());
        }

        [Fact]
        public void EventJournalKeepsResponseEvents()
        {
            EventJournal.setStoreEvents(true);
            // getResponseEvents returns only the inResponse events, while getEvents holds
            // everything added while storing was on.
            DomainEvent shown = new DomainEvent.Generator(Event.Severity.ERROR, "shown").inResponse(true).generate();
            EventJournal.addEvent(shown);
            EventJournal.addEvent(new DomainEvent.Generator(Event.Severity.WARNING).generate());
            EventJournal.addEvent(new SecurityEvent.Generator(Event.Severity.FATAL).message("sec").generate());
            Assert.Equal(3, EventJournal.getEvents().size());
            java.util.List response = EventJournal.getResponseEvents();
            Assert.Equal(1, response.size());
            Assert.Same(shown, response.get(0));
            EventJournal.clearEvents();
            Assert.Equal(0, EventJournal.getEvents().size());
        }

        [Fact]
        public void EventJournalStoresPerThreadAndLogsLoggableEvents()
        {
            DomainEvent.Generator generator = new DomainEvent.Generator(Event.Severity.WARNING);
            // A generator with no message gives a default text, while an explicit null stays null.
            Assert.Equal("Generic Event Message", generator.generate().getMessage());
            // generate copies the generator's state, so changing the generator later leaves quiet
            // unchanged.
            DomainEvent quiet = generator.message("quiet").generate();
            generator.message("later").inResponse(true);
            Assert.Equal("quiet", quiet.getMessage());
            Assert.False(quiet.isInResponse() || quiet.isLoggable());
            Assert.Equal(Event.Severity.WARNING, quiet.getSeverity());
            Assert.Null(new DomainEvent.Generator(Event.Severity.ERROR, null).generate().getMessage());

            int before = -1, after = -1;
            // Storing is off by default for each thread: the first add is dropped, and turning
            // storing on in this thread does not affect the test thread.
            System.Threading.Thread thread = new System.Threading.Thread(() =>
            {
                EventJournal.addEvent(quiet);
                before = EventJournal.getEvents().size();
                EventJournal.setStoreEvents(true);
                EventJournal.addEvent(quiet);
                after = EventJournal.getEvents().size();
            });
            thread.Start();
            thread.Join();
            Assert.Equal(0, before);
            Assert.Equal(1, after);
            Assert.Equal(0, EventJournal.getEvents().size());

            EventJournal.setStoreEvents(true);
            EventJournal.addEvent(quiet);
            // getEvents returns a copy, so clearing it leaves the journal intact.
            EventJournal.getEvents().clear();
            Assert.Equal(1, EventJournal.getEvents().size());
            // clearEvents empties the journal but leaves storing on.
            EventJournal.clearEvents();
            EventJournal.addEvent(quiet);
            Assert.Equal(1, EventJournal.getEvents().size());

            // Logging does not depend on storing.
            EventJournal.setStoreEvents(false);
            // A loggable event is logged even with storing off, under ClassName EventJournal, and
            // is not stored.
            EventJournal.addEvent(new SecurityEvent.Generator(Event.Severity.FATAL).message("alarm").loggable(true).generate());
            Assert.Equal(1, EventJournal.getEvents().size());
            Assert.Contains("#ERROR: ClassName=EventJournal; Service=FS; " + Server + "Action=Filing; Message=alarm; \n", Out);
            // quiet was not loggable, so it never reached the console.
            Assert.DoesNotContain("Message=quiet", Out);
        }
    }
}
