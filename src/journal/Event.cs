using System;

namespace com.intuit.cg.fs.common.journal
{
    /// <summary>
    /// The read-only view of a journal event.
    /// </summary>
    public interface Event
	{
		 String getMessage();
        Event.Severity getSeverity();
        bool isLoggable();

		[Serializable]
		public enum Severity
		{
            /// This event indicates a warning condition.
            WARNING,
            /// This event indicates an error condition.
            ERROR,
            /// This event indicates a fatal condition.
            FATAL
        }
	}
}
