/*
 * Base for immutable events that copy message, severity and loggable from a generator when
 * constructed. Later changes to that generator therefore leave the event unchanged, and subclasses
 * add their own state the same way.
 */
using System;

namespace com.intuit.cg.fs.common.journal
{
	
	public abstract class GenericEvent:Event
	{
		private readonly String message;
		
		private readonly Event.Severity severity;
		
		private readonly bool loggable;
		
        public String getMessage()
        {
	            return message;
        }
        public Event.Severity getSeverity()
        {
	            return severity;
        }
        public bool isLoggable()
        {
	            return loggable;
        }
		
		protected internal GenericEvent(GenericEventGenerator generator)
		{
			this.message = generator.messageValue;
			this.severity = generator.severity;
			this.loggable = generator.loggableValue;
		}
	}
}
