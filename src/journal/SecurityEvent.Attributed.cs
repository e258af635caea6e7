/*
 * Builds journal events for security matters through the same chained builder as the other journal
 * events, but with no extra state of its own. A caller creates a SecurityEvent.Generator with a
 * severity, optionally chains loggable and message on that instance, and calls generate to get a
 * new SecurityEvent. The base-typed methods near the end of the generator delegate to the typed
 * ones so callers holding the base generator type get a SecurityEvent.
 */
namespace com.intuit.cg.fs.common.journal
{
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;

	public sealed class SecurityEvent : GenericEvent
	{
		/// <summary>
		/// Has only a severity constructor, so a message has to be set through message before
		/// generate.
		/// </summary>
		[SourceFile("SecurityEvent.java")]
		[InnerClass(null, Modifiers.Public | Modifiers.Static)]
		[Signature("Lcom/intuit/cg/fs/common/journal/GenericEventGenerator<Lcom/intuit/cg/fs/common/journal/SecurityEvent;>;")]
		public class Generator : GenericEventGenerator
		{
			/// <summary>
			/// Each call constructs a new event from this generator's current settings, so repeated
			/// calls give separate events.
			/// </summary>
			[LineNumberTable(61)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override SecurityEvent generate()
			{
				return new SecurityEvent(this);
			}

			/// <summary>
			/// Casts the base result to this type so chaining keeps returning
			/// SecurityEvent.Generator; the cast succeeds only if the base hands back a
			/// SecurityEvent.Generator.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(39)]
			public virtual SecurityEvent.Generator loggable(bool value)
			{
				return (SecurityEvent.Generator)base.loggable(value);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(50)]
			public virtual SecurityEvent.Generator message(string value)
			{
				return (SecurityEvent.Generator)base.message(value);
			}

			[LineNumberTable(new byte[]
			{
				159, 170, 103
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Generator(Event.Severity severity)
				: base(severity)
			{
			}

			/// <summary>
			/// Serves the base signature returning GenericEvent by delegating to generate; the next
			/// three methods cover loggable, message and the Event-returning generate in the same
			/// way.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			[LineNumberTable(21)]
			[NameSig("generate", "()Lcom.intuit.cg.fs.common.journal.GenericEvent;")]
			public virtual GenericEvent generateGenericEvent()
			{
				return generate();
			}

			[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			[NameSig("loggable", "(Z)Lcom.intuit.cg.fs.common.journal.GenericEventGenerator;")]
			[LineNumberTable(21)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual GenericEventGenerator loggableGenerator(bool x0)
			{
				return loggable(x0);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(21)]
			[NameSig("message", "(Ljava.lang.String;)Lcom.intuit.cg.fs.common.journal.GenericEventGenerator;")]
			[EditorBrowsable(EditorBrowsableState.Never)]
			[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
			public virtual GenericEventGenerator messageGenerator(string x0)
			{
				return message(x0);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(21)]
			[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			[NameSig("generate", "()Lcom.intuit.cg.fs.common.journal.Event;")]
			public virtual Event generateEvent()
			{
				return generate();
			}
		}

		/// <summary>
		/// Adds no fields, so all event data comes from the base constructor reading the generator.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			21, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal SecurityEvent(SecurityEvent.Generator generator)
			: base(generator)
		{
		}
	}
}
