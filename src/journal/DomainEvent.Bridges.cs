/*
 * Builds DomainEvent instances through a nested fluent Generator that carries severity, an
 * optional message, a loggable setting and an in-response flag. Callers chain the setters, then
 * call generate, which passes the generator to the private DomainEvent constructor through the
 * internal overload taking an Accessor. That constructor hands the generator to the base class and
 * copies the in-response flag through readInResponse. Overloads typed to the base types forward to
 * the typed methods, so the generator also works where only GenericEventGenerator or Event is
 * expected.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;

namespace com.intuit.cg.fs.common.journal
{
    using System.Runtime.CompilerServices;
    using global::java.lang;
    using global::java.util;
    using global::com.intuit.cg.fs.common.journal;

    public sealed partial class DomainEvent : GenericEvent
    {

        /// <summary>
        /// Empty marker type whose only use is to tell the internal constructor apart from the
        /// private one; generate passes null for it.
        /// </summary>
        [InnerClass(null, Modifiers.Super | Modifiers.Synthetic)]
        [SourceFile("DomainEvent.java")]
        [Modifiers(Modifiers.Super | Modifiers.Synthetic)]
        internal sealed class Accessor : global::java.lang.Object
        {
        }

        [LineNumberTable(new byte[] { 41, 105, 108 }), MethodImpl(MethodImplOptions.NoInlining)]
        private DomainEvent(Generator generator)
            :
            base(generator)
        {
         // The flag is copied at construction, so changing the generator afterwards does not
         // affect an event already generated.
         inResponse = Generator.readInResponse(generator);
        }

        public bool isInResponse()
        {
            return inResponse;
        }

        /// <summary>
        /// Lets Generator reach the private constructor; the accessor argument is ignored, so null
        /// is acceptable.
        /// </summary>
        [Modifiers(Modifiers.Synthetic)]
        [LineNumberTable(13), MethodImpl(MethodImplOptions.NoInlining)]
        internal DomainEvent(Generator generator, Accessor accessor)
            :
            this(generator)
        {
        }

        [InnerClass(null, Modifiers.Public | Modifiers.Static)]
        [SourceFile("DomainEvent.java")]
        [Signature("Lcom/intuit/cg/fs/common/journal/GenericEventGenerator<Lcom/intuit/cg/fs/common/journal/DomainEvent;>;")]
        public partial class Generator : GenericEventGenerator
        {
            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            [LineNumberTable(21)]
            internal static bool readInResponse(Generator generator)
            {
                return generator.inResponseFlag;
            }

            
            /// <summary>
            /// Each call builds a new event from the generator's current settings, so one generator
            /// can produce several events.
            /// </summary>
            public override DomainEvent generate()
            {
                return new DomainEvent(this, null);
            }

            
            /// <summary>
            /// Casts the base result back to Generator so a chain can still reach inResponse; the
            /// cast succeeds only if the base method returns this same instance.
            /// </summary>
            public virtual Generator loggable(bool value)
            {
                return (Generator)base.loggable(value);
            }

            
            public virtual Generator message(string value)
            {
                return (Generator)base.message(value);
            }


            /// <summary>
            /// Hidden from editors and exposed under the Java name generate with a GenericEvent
            /// return type; it only delegates to the typed generate.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
            [LineNumberTable(21)]
            [NameSig("generate", "()Lcom.intuit.cg.fs.common.journal.GenericEvent;")]
            public virtual GenericEvent generateGenericEvent()
            {
                return generate();
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
            [LineNumberTable(21)]
            [NameSig("loggable", "(Z)Lcom.intuit.cg.fs.common.journal.GenericEventGenerator;")]
            public virtual GenericEventGenerator loggableGenerator(bool x0)
            {
                return loggable(x0);
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
            [LineNumberTable(21)]
            [NameSig("message", "(Ljava.lang.String;)Lcom.intuit.cg.fs.common.journal.GenericEventGenerator;")]
            public virtual GenericEventGenerator messageGenerator(string x0)
            {
                return message(x0);
            }
            
            [EditorBrowsable(EditorBrowsableState.Never)]
            [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
            [LineNumberTable(21)]
            [NameSig("generate", "()Lcom.intuit.cg.fs.common.journal.Event;")]
            public virtual Event generateEvent()
            {
                return generate();
            }
            
            [LineNumberTable(new byte[]
				{
					159, 174, 233, 56, 231, 73
				})]
            public Generator(Event.Severity severity)
                :
                base(severity)
            {
              // The flag starts false, so an event is marked in response only if inResponse(true)
              // is called before generate.
              inResponseFlag = false;
            }
            
            [LineNumberTable(new byte[]
				{
					159, 184, 234, 46, 231, 83
				})]
            public Generator(Event.Severity severity, string message)
                :
                base(severity, message)
            {
              inResponseFlag = false;
            }

            /// <summary>
            /// Returns this so the call can be chained with loggable and message before generate.
            /// </summary>
            public virtual Generator inResponse(bool value)
            {
              inResponseFlag = value;
              return this;
            }
        }
    }

}
