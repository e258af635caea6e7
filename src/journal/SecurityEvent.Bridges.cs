/*
 * Builds SecurityEvent instances through a nested fluent Generator that carries severity, message
 * and loggable settings into the event. Callers chain loggable and message, then call generate,
 * which hands the generator to the SecurityEvent constructor and on to the base class. Overloads
 * typed to GenericEventGenerator, GenericEvent and Event forward to the typed methods, so this
 * generator also serves callers that only know the base types.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;

namespace com.intuit.cg.fs.common.journal
{
    using System.Runtime.CompilerServices;
    using global::com.intuit.cg.fs.common.journal;

    public sealed class SecurityEvent : GenericEvent
    {

        /// <summary>
        /// Only the base class reads the generator; this type adds no state of its own.
        /// </summary>
        [LineNumberTable(new byte[] { 21, 103 }), MethodImpl(MethodImplOptions.NoInlining)]
        protected internal SecurityEvent(Generator generator)
            : base(generator)
        {
        }

        [InnerClass(null, Modifiers.Public | Modifiers.Static)]
        [SourceFile("SecurityEvent.java")]
        [Signature("Lcom/intuit/cg/fs/common/journal/GenericEventGenerator<Lcom/intuit/cg/fs/common/journal/SecurityEvent;>;")]
        public class Generator : GenericEventGenerator
        {

            /// <summary>
            /// Each call builds a new event from the generator's current settings.
            /// </summary>
            public override SecurityEvent generate()
            {
                return new SecurityEvent(this);
            }

            /// <summary>
            /// Casts back to Generator so chained calls keep the derived type; the cast succeeds
            /// only if the base method returns this same instance.
            /// </summary>
            public virtual Generator loggable(bool value)
            {
                return (Generator)base.loggable(value);
            }

            public virtual Generator message(string value)
            {
                return (Generator)base.message(value);
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
            [LineNumberTable(21)]
            [NameSig("generate", "()Lcom.intuit.cg.fs.common.journal.GenericEvent;")]
            public virtual GenericEvent generateGenericEvent()
            {
                return generate();
            }

            /// <summary>
            /// Hidden from editors and exposed under the Java name loggable; it delegates to the
            /// typed loggable, so both entry points behave alike.
            /// </summary>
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

            /// <summary>
            /// Only a severity is taken here; a message can be set afterwards through message.
            /// </summary>
            [LineNumberTable(new byte[]
				{
					159, 170, 103
				})]
            public Generator(Event.Severity severity)
                :
                base(severity)
            {
            }
        }
    }

}
