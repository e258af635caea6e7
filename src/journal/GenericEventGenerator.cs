/*
 * Holds the mutable message and loggable settings, plus a severity fixed at construction, for
 * event builders. The setters return this for chaining, and subclasses supply generate to produce
 * the concrete event.
 */
using System;

namespace com.intuit.cg.fs.common.journal
{
	
	public abstract class GenericEventGenerator:EventGenerator
	{
		protected internal System.String messageValue;
		
		protected internal readonly Event.Severity severity;
		
		protected internal bool loggableValue;
		
        public virtual GenericEventGenerator message(System.String value)
		{
			this.messageValue = value;
			return this;
		}
		
		public virtual GenericEventGenerator loggable(bool value)
		{
			this.loggableValue = value;
			return this;
		}
		
		public abstract GenericEvent generate();

        /// <summary>
        /// Routes the interface call to the typed generate, so callers holding only an
        /// EventGenerator still get the subclass's event.
        /// </summary>
        Event EventGenerator.generate()
        {
            return generate();
        }
		
		public GenericEventGenerator(Event.Severity severity)
		{
			this.messageValue = "Generic Event Message";
			this.loggableValue = false;
			this.severity = severity;
		}
		
		public GenericEventGenerator(Event.Severity severity, System.String message)
		{
			this.messageValue = "Generic Event Message";
			this.loggableValue = false;
			this.severity = severity;
			// The default message set above is overwritten here, even by null when null is passed.
			this.messageValue = message;
		}
	}
}
