using System;

using java.io;

namespace com.intuit.services.fs.common.logging
{
    /// <summary>
    /// The logger that LoggerFactory creates and FSLogger writes through; StreamLogger and
    /// SystemOutLogger implement it.
    /// </summary>
    public interface ILogger
    {
        void error(Serializable msg);

        void fatal(Serializable msg);

        void info(string msg);

        void warn(string msg);

        void debug(string msg);

        void error(string msg, Exception exception);

        void fatal(string msg, Exception exception);

        void info(string msg, Exception exception);

        void warn(string msg, Exception exception);

        void debug(string msg, Exception exception);

        bool isInfoEnabled();

        bool isDebugEnabled();

        string getName();
    }
}
