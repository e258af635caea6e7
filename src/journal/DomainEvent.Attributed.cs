/*
 * Builds immutable journal events that record whether they were raised in response to something
 * else, through a chained builder. A caller creates a DomainEvent.Generator with a severity and
 * optionally a message, chains loggable, message and inResponse on the same instance, then calls
 * generate. The generator keeps the response flag in its own field, and the event constructor
 * copies it through a static accessor, so inResponse must be called before generate to take
 * effect. The base-typed methods near the end of the generator delegate to the typed ones.
 */
namespace com.intuit.cg.fs.common.journal
{
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;

	public sealed class DomainEvent : GenericEvent
	{
		/// <summary>
		/// Set once in the constructor from the generator and never changed afterwards, so later
		/// calls to inResponse on the same generator do not alter events already built.
		/// </summary>
		private bool inResponse;

		[SourceFile("DomainEvent.java")]
		[EnclosingMethod("com.intuit.cg.fs.common.journal.DomainEvent", null, null)]
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		[Modifiers(Modifiers.Super | Modifiers.Synthetic)]
		internal sealed class AccessTag : global::java.lang.Object
		{
			internal AccessTag()
			{
				throw null;
			}
		}

		[InnerClass(null, Modifiers.Public | Modifiers.Static)]
		[Signature("Lcom/intuit/cg/fs/common/journal/GenericEventGenerator<Lcom/intuit/cg/fs/common/journal/DomainEvent;>;")]
		[SourceFile("DomainEvent.java")]
		public class Generator : GenericEventGenerator
		{
			/// <summary>
			/// Starts false in both constructors, so an event is "not in response" unless
			/// inResponse(true) is called before generate.
			/// </summary>
			private bool responding;

			/// <summary>
			/// Static accessor through which the outer event's constructor reads this generator's
			/// private flag.
			/// </summary>
			[LineNumberTable(21)]
			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			internal static bool getInResponse(DomainEvent.Generator generator)
			{
				return generator.responding;
			}

			/// <summary>
			/// Each call builds a new event from the generator's current state, so one generator
			/// can produce several events. The null passed for the tag is not read by that
			/// constructor.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(85)]
			public override DomainEvent generate()
			{
				return new DomainEvent(this, null);
			}

			/// <summary>
			/// Casts the base result back to this nested type so a chain can continue with
			/// inResponse; the cast holds only if the base returns a DomainEvent.Generator, such as
			/// this one.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(53)]
			public virtual DomainEvent.Generator loggable(bool value)
			{
				return (DomainEvent.Generator)base.loggable(value);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(64)]
			public virtual DomainEvent.Generator message(string value)
			{
				return (DomainEvent.Generator)base.message(value);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 174, 233, 56, 231, 73
			})]
			public Generator(Event.Severity severity)
				: base(severity)
			{
				responding = false;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 184, 234, 46, 231, 83
			})]
			public Generator(Event.Severity severity, string message)
				: base(severity, message)
			{
				responding = false;
			}

			/// <summary>
			/// Returns this same instance rather than a copy, so settings accumulate along a chain
			/// such as new Generator(s).message(m).inResponse(true).generate().
			/// </summary>
			public virtual DomainEvent.Generator inResponse(bool value)
			{
				responding = value;
				return this;
			}

			/// <summary>
			/// Exposes generate under the base signature returning GenericEvent so base-typed
			/// callers reach the DomainEvent version; the three methods after it do the same for
			/// loggable, message and the Event-returning generate.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
			[LineNumberTable(21)]
			[NameSig("generate", "()Lcom.intuit.cg.fs.common.journal.GenericEvent;")]
			[EditorBrowsable(EditorBrowsableState.Never)]
			public virtual GenericEvent generateGenericEvent()
			{
				return generate();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(21)]
			[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
			[NameSig("loggable", "(Z)Lcom.intuit.cg.fs.common.journal.GenericEventGenerator;")]
			[EditorBrowsable(EditorBrowsableState.Never)]
			public virtual GenericEventGenerator loggableGenerator(bool x0)
			{
				return loggable(x0);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(21)]
			[NameSig("message", "(Ljava.lang.String;)Lcom.intuit.cg.fs.common.journal.GenericEventGenerator;")]
			[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			public virtual GenericEventGenerator messageGenerator(string x0)
			{
				return message(x0);
			}

			[LineNumberTable(21)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[NameSig("generate", "()Lcom.intuit.cg.fs.common.journal.Event;")]
			[EditorBrowsable(EditorBrowsableState.Never)]
			[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
			public virtual Event generateEvent()
			{
				return generate();
			}
		}

		/// <summary>
		/// Base construction runs first with the generator, then the response flag is copied,
		/// giving a value that reflects the generator at this moment.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			41, 105, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private DomainEvent(DomainEvent.Generator generator)
			: base(generator)
		{
			inResponse = DomainEvent.Generator.getInResponse(generator);
		}

		/// <summary>
		/// Only forwards to the private constructor; the tag argument is ignored here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic)]
		[LineNumberTable(13)]
		internal DomainEvent(DomainEvent.Generator generator, DomainEvent.AccessTag tag)
			: this(generator)
		{
		}

		public bool isInResponse()
		{
			return inResponse;
		}
	}
}
