/*
 * Builds immutable security events through a nested fluent generator that adds no state beyond the
 * shared message, severity and loggable settings.
 */
using System;

namespace com.intuit.cg.fs.common.journal
{
	
	public sealed class SecurityEvent:GenericEvent
	{
		protected internal SecurityEvent(Generator generator):base(generator)
		{
		}
		
        public class Generator : GenericEventGenerator
		{
			
			
			public Generator(Event.Severity severity):base(severity)
			{
			}
			
			public override SecurityEvent generate()
			{
				return new SecurityEvent(this);
			}
			
			public virtual SecurityEvent.Generator loggable(bool value)
			{
				// The cast is sound because the base setter returns this, and it keeps the chain
				// typed as this generator.
				return (SecurityEvent.Generator) base.loggable(value);
			}
			
			public virtual SecurityEvent.Generator message(System.String value)
			{
				return (SecurityEvent.Generator) base.message(value);
			}
		}
	}
}
