/*
 * Builds structured log lines made of ordered "Key=value; " pairs and sends them to an ILogger at
 * a chosen level. Each thread keeps a default Message that holds context such as service, server
 * name, ids and action. createGeneral and createSecurity copy chosen values from that context into
 * a new ordered token map each time a message is started. Callers then chain setters on the
 * Message, which change only keys already in the map, and finish with a level method. That method
 * renders the map through appendKeyValuePair and passes the text, with any attached exception, to
 * the logger.
 */
using System;

namespace com.intuit.services.fs.common.logging
{
    /// <summary>
    /// Wraps one ILogger created for a class name; each level shortcut below starts a fresh general
    /// message and emits it at once.
    /// </summary>
    public class FSLogger : java.lang.Object
    {
        private const string MESSAGE_TOKEN = "Message";
        private const string OBJECT_ID_TOKEN = "ObjectId";
        private const string CLIENT_TOKEN = "Client";
        private const string LOG_TOKEN = "Log";
        private const string NOTES_TOKEN = "Notes";
        private const string FORMS_TOKEN = "Forms";
        private const string STATISTICS_TOKEN = "Statistics";
        private const string RESULT_CODE_TOKEN = "ResultCode";
        private const string RESULT_TOKEN = "Result";
        private const string ACTION_TOKEN = "Action";
        private const string FILING_ID_TOKEN = "FilingId";
        private const string FILING_TYPE_TOKEN = "FilingType";
        private const string ENTITY_KEY_TOKEN = "EntityKey";
        private const string ENTITY_VERSION_TOKEN = "EntityVersion";
        private const string APP_ID_TOKEN = "AppId";
        private const string AUTH_ID_TOKEN = "AuthId";
        private const string REQUEST_ID_TOKEN = "RequestId";
        private const string TRANSACTION_ID_TOKEN = "TransactionId";
        private const string OFFERING_ID_TOKEN = "OfferingId";
        private const string TEST_FLAG_TOKEN = "TestFlag";
        private const string SERVER_NAME_TOKEN = "ServerName";
        private const string SERVICE_TOKEN = "Service";
        private const string CUSTOM_TOKEN = "Custom";
        private const string CLASS_NAME_TOKEN = "ClassName";
        /// <summary>
        /// Every rendered pair is key, EQ, value, TERM, so key "AppId" with value "a1" becomes
        /// "AppId=a1; ".
        /// </summary>
        private const string TERM = "; ";
        private const string EQ = "=";
        /// <summary>
        /// Written as the first token value of every security message.
        /// </summary>
        protected internal const string LOG = "LPAUDIT";
        protected internal const string SERVICE = "FS";
        protected internal const string DEFAULT_ACTION = "Filing";
        /// <summary>
        /// Computed once by the static constructor; holds an empty string when the host name lookup
        /// fails.
        /// </summary>
        private static readonly string SERVER_NAME;
        /// <summary>
        /// Static, so setMinimal affects all loggers on all threads; createGeneral reads it each
        /// time a general message is started.
        /// </summary>
        private static bool minimal = false;
        private readonly ILogger logger;
        /// <summary>
        /// These flags, like infoEnabled, are copied from the ILogger once in the constructor, so
        /// later level changes on it are not reflected here. The Message level methods do not
        /// consult them, so text is rendered whatever the level.
        /// </summary>
        private bool debugEnabled = true;
        private bool infoEnabled = true;
        /// <summary>
        /// Each thread gets its own default Message, created lazily by
        /// DefaultMessageThreadLocal.initialValue on the first get.
        /// </summary>
        private static java.lang.ThreadLocal THREAD_LOCAL_DEFAULT_MESSAGE;

        /// <summary>
        /// Two-valued result whose enum names are "SUCCESS" and "FAILURE", while toString gives
        /// "Success" or "Failure", the text written into the Result token.
        /// </summary>
        public sealed class Result : java.lang.Enum
        {
            internal static FSLogger.Result success;
            internal static FSLogger.Result failure;
            private readonly string result;
            private static FSLogger.Result[] allValues;

            public static FSLogger.Result SUCCESS
            {
                get { return success; }
            }

            public static FSLogger.Result FAILURE
            {
                get { return failure; }
            }

            static Result()
            {
                success = new FSLogger.Result("SUCCESS", 0, "Success");
                failure = new FSLogger.Result("FAILURE", 1, "Failure");
                allValues = new FSLogger.Result[] { success, failure };
            }

            private Result(string name, int ordinal, string result) : base(name, ordinal)
            {
                this.result = result;
            }

            /// <summary>
            /// Returns a copy so callers cannot alter the shared array.
            /// </summary>
            public static FSLogger.Result[] values()
            {
                return (FSLogger.Result[])allValues.Clone();
            }

            /// <summary>
            /// Matches the enum names "SUCCESS" and "FAILURE", not the display text returned by
            /// toString.
            /// </summary>
            public static FSLogger.Result valueOf(string name)
            {
                return (FSLogger.Result)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<FSLogger.Result>.Value, name);
            }

            public override string toString()
            {
                return this.result;
            }
        }

        /// <summary>
        /// Supplies a fresh createDefault message the first time a thread reads the default, and
        /// again after remove has discarded it.
        /// </summary>
        internal sealed class DefaultMessageThreadLocal : java.lang.ThreadLocal
        {
            internal DefaultMessageThreadLocal()
            {
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            protected override object initialValue()
            {
                return FSLogger.Message.createDefault();
            }
        }

        /// <summary>
        /// Keeps only the part after the last dot, so "a.b.Foo" gives "Foo"; a name with no dot is
        /// returned whole.
        /// </summary>
        private static string shortClassName(ILogger logger)
        {
            string name = logger.getName();
            int i = name.LastIndexOf('.');
            if (i > -1)
            {
                name = name.Substring(i + 1);
            }
            return name;
        }

        /// <summary>
        /// The level flags are sampled here, right after the underlying logger is created.
        /// </summary>
        protected internal FSLogger(string className)
        {
            this.logger = LoggerFactory.createLogger(className);
            this.debugEnabled = this.logger.isDebugEnabled();
            this.infoEnabled = this.logger.isInfoEnabled();
        }

        /// <summary>
        /// Drops this thread's context; the next defaultMessage call builds a new one with only
        /// Service, ServerName and Action filled.
        /// </summary>
        public static void clearDefaultMessage()
        {
            FSLogger.THREAD_LOCAL_DEFAULT_MESSAGE.remove();
        }

        /// <summary>
        /// Returns the live per-thread object, not a copy, so defaultMessage().appId("a1") changes
        /// what later messages on this thread copy in.
        /// </summary>
        public static FSLogger.Message defaultMessage()
        {
            return (FSLogger.Message)FSLogger.THREAD_LOCAL_DEFAULT_MESSAGE.get();
        }

        /// <summary>
        /// The exception is swallowed, so static initialisation still completes when the local host
        /// name cannot be resolved.
        /// </summary>
        private static string determineServerName()
        {
            try
            {
                return java.net.InetAddress.getLocalHost().getHostName();
            }
            catch (java.net.UnknownHostException)
            {
            }
            return "";
        }

        public static FSLogger getLogger(string className)
        {
            return new FSLogger(className);
        }

        public static FSLogger getLogger(java.lang.Class clazz)
        {
            return new FSLogger(clazz.getName());
        }

        protected internal FSLogger(java.lang.Class clazz) : this(clazz.getName())
        {
        }

        /// <summary>
        /// Clears and at once rebuilds this thread's context, returning the new default so callers
        /// can chain setters onto it.
        /// </summary>
        public static FSLogger.Message resetDefaultMessage()
        {
            FSLogger.clearDefaultMessage();
            return FSLogger.defaultMessage();
        }

        public virtual FSLogger.Message securityMessage(string messageText)
        {
            return FSLogger.Message.createSecurity(this.logger, messageText);
        }

        /// <summary>
        /// For example ("RequestId", "r7") gives "RequestId=r7; ", and a null or empty value gives
        /// "".
        /// </summary>
        public static string buildKeyValuePair(string key, string value)
        {
            return FSLogger.appendKeyValuePair(new java.lang.StringBuilder(), key, value).toString();
        }

        /// <summary>
        /// Null or empty values add nothing, so unset tokens vanish from the output. Custom is
        /// written raw with no key or separator, so its text must carry its own "k=v; " formatting.
        /// </summary>
        public static java.lang.StringBuilder appendKeyValuePair(java.lang.StringBuilder builder, string key, string value)
        {
            if (value != null && value.Length > 0)
            {
                if (CUSTOM_TOKEN.Equals(key))
                {
                    builder.append(value);
                }
                else
                {
                    builder.append(key);
                    builder.append(EQ);
                    builder.append(value);
                    builder.append(TERM);
                }
            }
            return builder;
        }

        /// <summary>
        /// Like the getters below, reads the current thread's context and returns null when the
        /// value was never set.
        /// </summary>
        public static string getAppId()
        {
            return FSLogger.defaultMessage().get(APP_ID_TOKEN);
        }

        public static string getRequestId()
        {
            return FSLogger.defaultMessage().get(REQUEST_ID_TOKEN);
        }

        public static string getTransactionId()
        {
            return FSLogger.defaultMessage().get(TRANSACTION_ID_TOKEN);
        }

        public static string getOfferingId()
        {
            return FSLogger.defaultMessage().get(OFFERING_ID_TOKEN);
        }

        public static string getTestFlag()
        {
            return FSLogger.defaultMessage().get(TEST_FLAG_TOKEN);
        }

        /// <summary>
        /// Each call returns a new Message, so settings made on one message never carry into the
        /// next.
        /// </summary>
        public virtual FSLogger.Message generalMessage(string messageText)
        {
            return FSLogger.Message.createGeneral(this.logger, messageText);
        }

        public virtual void error(string message)
        {
            this.generalMessage(message).error();
        }

        public virtual void error(string message, System.Exception exception)
        {
            this.generalMessage(message).exception(exception).error();
        }

        /// <summary>
        /// Passing null text lets exception() fill the Message token from the exception's own
        /// message.
        /// </summary>
        public virtual void error(System.Exception exception)
        {
            this.generalMessage(null).exception(exception).error();
        }

        public virtual void fatal(string message)
        {
            this.generalMessage(message).fatal();
        }

        public virtual void fatal(string message, System.Exception exception)
        {
            this.generalMessage(message).exception(exception).fatal();
        }

        public virtual void fatal(System.Exception exception)
        {
            this.generalMessage(null).exception(exception).fatal();
        }

        public virtual void info(string message)
        {
            this.generalMessage(message).info();
        }

        public virtual void info(string message, System.Exception exception)
        {
            this.generalMessage(message).exception(exception).info();
        }

        public virtual void warn(string message)
        {
            this.generalMessage(message).warn();
        }

        public virtual void warn(string message, System.Exception exception)
        {
            this.generalMessage(message).exception(exception).warn();
        }

        public virtual void debug(string message)
        {
            this.generalMessage(message).debug();
        }

        public virtual void debug(string message, System.Exception exception)
        {
            this.generalMessage(message).exception(exception).debug();
        }

        public virtual bool isInfoEnabled()
        {
            return this.infoEnabled;
        }

        public virtual bool isDebugEnabled()
        {
            return this.debugEnabled;
        }

        public static void setMinimal(bool min)
        {
            FSLogger.minimal = min;
        }

        /// <summary>
        /// SERVER_NAME must be set before any default message is built, because createDefault
        /// copies it.
        /// </summary>
        static FSLogger()
        {
            FSLogger.SERVER_NAME = FSLogger.determineServerName();
            FSLogger.THREAD_LOCAL_DEFAULT_MESSAGE = new FSLogger.DefaultMessageThreadLocal();
            FSLogger.minimal = false;
        }

        /// <summary>
        /// The token map is insertion-ordered, so the order of put calls in the create methods
        /// fixes the order of pairs in the output.
        /// </summary>
        public sealed class Message : java.lang.Object
        {
            /// <summary>
            /// The key set is fixed when the message is built, and put ignores keys not already
            /// present.
            /// </summary>
            private readonly java.util.Map tokens;
            private readonly ILogger logger;
            /// <summary>
            /// Passed to the logger along with the rendered text; it stays null unless exception()
            /// is called.
            /// </summary>
            private System.Exception cause = null;

            /// <summary>
            /// With minimal off, this copies context values and adds null placeholders for Custom,
            /// Result and ResultCode so setters can fill them at fixed positions. With minimal on,
            /// only ClassName, Message and the trailing slots remain, for example "ClassName=Foo;
            /// Message=hi; ". Client and ObjectId are never added here, so client() and objectId()
            /// have no effect on general messages.
            /// </summary>
            internal static FSLogger.Message createGeneral(ILogger logger, string messageText)
            {
                FSLogger.Message message = (FSLogger.Message)FSLogger.THREAD_LOCAL_DEFAULT_MESSAGE.get();
                java.util.LinkedHashMap tokens = new java.util.LinkedHashMap();
                tokens.put(CLASS_NAME_TOKEN, FSLogger.shortClassName(logger));
                if (!FSLogger.minimal)
                {
                    tokens.put(SERVICE_TOKEN, message.get(SERVICE_TOKEN));
                    tokens.put(SERVER_NAME_TOKEN, message.get(SERVER_NAME_TOKEN));
                    tokens.put(AUTH_ID_TOKEN, message.get(AUTH_ID_TOKEN));
                    tokens.put(APP_ID_TOKEN, message.get(APP_ID_TOKEN));
                    tokens.put(REQUEST_ID_TOKEN, message.get(REQUEST_ID_TOKEN));
                    tokens.put(TRANSACTION_ID_TOKEN, message.get(TRANSACTION_ID_TOKEN));
                    tokens.put(OFFERING_ID_TOKEN, message.get(OFFERING_ID_TOKEN));
                    tokens.put(TEST_FLAG_TOKEN, message.get(TEST_FLAG_TOKEN));
                    tokens.put(FILING_ID_TOKEN, message.get(FILING_ID_TOKEN));
                    tokens.put(FILING_TYPE_TOKEN, message.get(FILING_TYPE_TOKEN));
                    tokens.put(CUSTOM_TOKEN, null);
                    tokens.put(ACTION_TOKEN, message.get(ACTION_TOKEN));
                    tokens.put(RESULT_TOKEN, null);
                    tokens.put(RESULT_CODE_TOKEN, null);
                    tokens.put(ENTITY_KEY_TOKEN, message.get(ENTITY_KEY_TOKEN));
                    tokens.put(ENTITY_VERSION_TOKEN, message.get(ENTITY_VERSION_TOKEN));
                }
                tokens.put(MESSAGE_TOKEN, messageText);
                tokens.put(STATISTICS_TOKEN, null);
                tokens.put(FORMS_TOKEN, null);
                tokens.put(NOTES_TOKEN, null);
                return new FSLogger.Message(tokens, logger);
            }

            /// <summary>
            /// Always full, whatever the minimal flag. It starts with Log=LPAUDIT and includes
            /// Client and ObjectId, but it has no Result, ResultCode, Statistics or Forms keys, so
            /// result(), statistics() and forms() change nothing on a security message.
            /// </summary>
            internal static FSLogger.Message createSecurity(ILogger logger, string messageText)
            {
                FSLogger.Message message = (FSLogger.Message)FSLogger.THREAD_LOCAL_DEFAULT_MESSAGE.get();
                java.util.LinkedHashMap tokens = new java.util.LinkedHashMap();
                tokens.put(LOG_TOKEN, FSLogger.LOG);
                tokens.put(CLASS_NAME_TOKEN, FSLogger.shortClassName(logger));
                tokens.put(CLIENT_TOKEN, message.get(CLIENT_TOKEN));
                tokens.put(SERVICE_TOKEN, message.get(SERVICE_TOKEN));
                tokens.put(SERVER_NAME_TOKEN, message.get(SERVER_NAME_TOKEN));
                tokens.put(AUTH_ID_TOKEN, message.get(AUTH_ID_TOKEN));
                tokens.put(APP_ID_TOKEN, message.get(APP_ID_TOKEN));
                tokens.put(REQUEST_ID_TOKEN, message.get(REQUEST_ID_TOKEN));
                tokens.put(TRANSACTION_ID_TOKEN, message.get(TRANSACTION_ID_TOKEN));
                tokens.put(OFFERING_ID_TOKEN, message.get(OFFERING_ID_TOKEN));
                tokens.put(TEST_FLAG_TOKEN, message.get(TEST_FLAG_TOKEN));
                tokens.put(FILING_ID_TOKEN, message.get(FILING_ID_TOKEN));
                tokens.put(FILING_TYPE_TOKEN, message.get(FILING_TYPE_TOKEN));
                tokens.put(CUSTOM_TOKEN, null);
                tokens.put(OBJECT_ID_TOKEN, message.get(OBJECT_ID_TOKEN));
                tokens.put(ACTION_TOKEN, message.get(ACTION_TOKEN));
                tokens.put(MESSAGE_TOKEN, messageText);
                tokens.put(NOTES_TOKEN, null);
                tokens.put(ENTITY_KEY_TOKEN, message.get(ENTITY_KEY_TOKEN));
                tokens.put(ENTITY_VERSION_TOKEN, message.get(ENTITY_VERSION_TOKEN));
                return new FSLogger.Message(tokens, logger);
            }

            /// <summary>
            /// Acts as the per-thread context store and has no logger. It holds no Message, Custom,
            /// Notes or Result keys, so those setters are ignored on it, while id setters such as
            /// appId do take effect.
            /// </summary>
            internal static FSLogger.Message createDefault()
            {
                java.util.LinkedHashMap tokens = new java.util.LinkedHashMap();
                tokens.put(CLASS_NAME_TOKEN, null);
                tokens.put(SERVICE_TOKEN, SERVICE);
                tokens.put(SERVER_NAME_TOKEN, FSLogger.SERVER_NAME);
                tokens.put(CLIENT_TOKEN, null);
                tokens.put(AUTH_ID_TOKEN, null);
                tokens.put(APP_ID_TOKEN, null);
                tokens.put(FILING_ID_TOKEN, null);
                tokens.put(REQUEST_ID_TOKEN, null);
                tokens.put(TRANSACTION_ID_TOKEN, null);
                tokens.put(OFFERING_ID_TOKEN, null);
                tokens.put(TEST_FLAG_TOKEN, null);
                tokens.put(ENTITY_KEY_TOKEN, null);
                tokens.put(ENTITY_VERSION_TOKEN, null);
                tokens.put(FILING_TYPE_TOKEN, null);
                tokens.put(OBJECT_ID_TOKEN, null);
                tokens.put(ACTION_TOKEN, DEFAULT_ACTION);
                return new FSLogger.Message(tokens, null);
            }

            private Message(java.util.LinkedHashMap tokens, ILogger logger)
            {
                this.logger = logger;
                this.tokens = tokens;
                this.cause = null;
            }

            /// <summary>
            /// Returns null both for keys that are absent and for keys present with no value.
            /// </summary>
            internal string get(string key)
            {
                return (string)this.tokens.get(key);
            }

            /// <summary>
            /// Replaces only existing keys, so a message's layout never grows; returns the previous
            /// value, or null when the key is absent.
            /// </summary>
            internal string put(string key, string value)
            {
                return this.tokens.containsKey(key) ? (string)this.tokens.put(key, value) : null;
            }

            /// <summary>
            /// The code is turned into text, for example 404 becomes "404", then handled by the
            /// string overload.
            /// </summary>
            public FSLogger.Message result(FSLogger.Result result, int resultCode)
            {
                return this.result(result, new java.lang.StringBuilder().append("").append(resultCode).toString());
            }

            /// <summary>
            /// The exception text fills the Message token only when that token is null or empty, so
            /// explicit text takes precedence. If the exception has no message, the token stays
            /// null and is left out of the output.
            /// </summary>
            public FSLogger.Message exception(System.Exception exception)
            {
                this.cause = exception;
                string currMsgToken = (string)this.tokens.get(MESSAGE_TOKEN);
                if (currMsgToken == null || currMsgToken.Length == 0)
                {
                    this.put(MESSAGE_TOKEN, java.lang.Throwable.instancehelper_getMessage(exception));
                }
                return this;
            }

            /// <summary>
            /// Walks the tokens in insertion order. For example ClassName=Foo, Service=FS, AppId
            /// null and Message=hi render as "ClassName=Foo; Service=FS; Message=hi; ", trailing
            /// separator included.
            /// </summary>
            internal string getMessage()
            {
                java.lang.StringBuilder sb = new java.lang.StringBuilder();
                java.util.Iterator iterator = this.tokens.entrySet().iterator();
                while (iterator.hasNext())
                {
                    java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
                    FSLogger.appendKeyValuePair(sb, (string)entry.getKey(), (string)entry.getValue());
                }
                return sb.toString();
            }

            /// <summary>
            /// Renders the text on every call, and passes cause, which may be null, alongside it.
            /// </summary>
            public void error()
            {
                this.logger.error(this.getMessage(), this.cause);
            }

            public FSLogger.Message authId(string value)
            {
                this.put(AUTH_ID_TOKEN, value);
                return this;
            }

            public FSLogger.Message appId(string value)
            {
                this.put(APP_ID_TOKEN, value);
                return this;
            }

            public FSLogger.Message requestId(string value)
            {
                this.put(REQUEST_ID_TOKEN, value);
                return this;
            }

            public FSLogger.Message transactionId(string value)
            {
                this.put(TRANSACTION_ID_TOKEN, value);
                return this;
            }

            public FSLogger.Message offeringId(string value)
            {
                this.put(OFFERING_ID_TOKEN, value);
                return this;
            }

            public FSLogger.Message testFlag(string value)
            {
                this.put(TEST_FLAG_TOKEN, value);
                return this;
            }

            public FSLogger.Message filingId(string value)
            {
                this.put(FILING_ID_TOKEN, value);
                return this;
            }

            public FSLogger.Message filingType(string value)
            {
                this.put(FILING_TYPE_TOKEN, value);
                return this;
            }

            public FSLogger.Message entityKey(string value)
            {
                this.put(ENTITY_KEY_TOKEN, value);
                return this;
            }

            public FSLogger.Message entityVersion(string value)
            {
                this.put(ENTITY_VERSION_TOKEN, value);
                return this;
            }

            public FSLogger.Message objectId(string value)
            {
                this.put(OBJECT_ID_TOKEN, value);
                return this;
            }

            public FSLogger.Message client(string value)
            {
                this.put(CLIENT_TOKEN, value);
                return this;
            }

            /// <summary>
            /// The text appears verbatim at Custom's slot, which follows FilingType, so "k=v; "
            /// reads like the other pairs.
            /// </summary>
            public FSLogger.Message custom(string formattedKeyValuePairs)
            {
                this.put(CUSTOM_TOKEN, formattedKeyValuePairs);
                return this;
            }

            public FSLogger.Message notes(string value)
            {
                this.put(NOTES_TOKEN, value);
                return this;
            }

            public FSLogger.Message action(string value)
            {
                this.put(ACTION_TOKEN, value);
                return this;
            }

            public FSLogger.Message forms(string value)
            {
                this.put(FORMS_TOKEN, value);
                return this;
            }

            public FSLogger.Message statistics(string value)
            {
                this.put(STATISTICS_TOKEN, value);
                return this;
            }

            /// <summary>
            /// A null result stores null, which leaves the Result pair out of the output, while
            /// ResultCode is still set independently.
            /// </summary>
            public FSLogger.Message result(FSLogger.Result result, string resultCode)
            {
                this.put(RESULT_TOKEN, result == null ? null : result.toString());
                this.put(RESULT_CODE_TOKEN, resultCode);
                return this;
            }

            /// <summary>
            /// Like error(), this sends the rendered tokens and the attached cause to the
            /// underlying logger at its own level.
            /// </summary>
            public void fatal()
            {
                this.logger.fatal(this.getMessage(), this.cause);
            }

            public void info()
            {
                this.logger.info(this.getMessage(), this.cause);
            }

            public void warn()
            {
                this.logger.warn(this.getMessage(), this.cause);
            }

            public void debug()
            {
                this.logger.debug(this.getMessage(), this.cause);
            }
        }
    }
}
