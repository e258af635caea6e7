/*
 * Builds immutable domain events through a nested fluent generator, which adds an in-response flag
 * to the shared message, severity and loggable settings. EventJournal later filters on that flag.
 */
using System;

namespace com.intuit.cg.fs.common.journal
{
	
	public sealed class DomainEvent:GenericEvent
	{
		private readonly bool inResponse;
		
		public bool isInResponse()
		{
			return inResponse;
		}
		
		private DomainEvent(Generator generator):base(generator)
		{
			// The flag is copied once here, so changing the generator afterwards does not alter
			// events it has already generated.
			this.inResponse = generator.inResponseFlag;
		}
		
        public class Generator : GenericEventGenerator
		{
			internal bool inResponseFlag;
			
			public Generator(Event.Severity severity):base(severity)
			{
                this.inResponseFlag = false;
			}
			
			public Generator(Event.Severity severity, System.String message):base(severity, message)
			{
				this.inResponseFlag = false;
			}
			
			public virtual DomainEvent.Generator inResponse(bool value)
			{
				this.inResponseFlag = value;
				return this;
			}
			
			public override DomainEvent generate()
			{
				return new DomainEvent(this);
			}
			
			public virtual DomainEvent.Generator loggable(bool value)
			{
				// The cast is sound because the base setter returns this, and it keeps the chain
				// typed so that inResponse can still follow.
				return (DomainEvent.Generator) base.loggable(value);
			}
			
			public virtual DomainEvent.Generator message(System.String value)
			{
				return (DomainEvent.Generator) base.message(value);
			}
		}
	}
}
