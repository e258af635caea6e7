/*
 * Keeps a separate event journal for each thread. addEvent appends to the calling thread's list
 * only after setStoreEvents(true) has been called on that same thread, and it logs loggable events
 * either way. Readers get copies of the list, and getResponseEvents picks out the domain events
 * that are marked as in response.
 */
using System;

namespace com.intuit.cg.fs.common.journal
{
	using FSLogger = com.intuit.services.fs.common.logging.FSLogger;
	
	public sealed class EventJournal
	{
		private static FSLogger logger = FSLogger.getLogger(typeof(EventJournal));
		
		private static java.lang.ThreadLocal storeEvents = new StoreEventsThreadLocal();
		
		private static java.lang.ThreadLocal events = new EventListThreadLocal();
		
		private static void  logEvent(Event @event)
		{
			// Every logged event goes to the error level, whatever its severity.
			logger.error(@event.getMessage());
		}
		
		public static java.util.List getEvents()
		{
			// Returns a copy, so callers can modify the result without touching the journal.
			return new java.util.ArrayList((java.util.Collection)events.get());
		}
		
		private static java.util.List getEventsByType(System.Type type)
		{
			java.util.List events = new java.util.ArrayList();
			java.util.Iterator it = getEvents().iterator();
			while (it.hasNext())
			{
				Event @event = (Event) it.next();
				// Uses an exact type match, so only instances of that precise class are selected.
				if (@event.GetType().Equals(type))
				{
					events.add(@event);
				}
			}
			return events;
		}

		private EventJournal()
		{
            // EMPTY
		}
		
		public static void  setStoreEvents(bool storeEvents)
		{
			EventJournal.storeEvents.set(java.lang.Boolean.valueOf(storeEvents));
		}
		
		public static void  addEvent(Event @event)
		{
			// This casts the thread-local flag, which starts at FALSE on a thread that never set it.
			if (((java.lang.Boolean) storeEvents.get()).booleanValue())
			{
				((java.util.List) events.get()).add(@event);
			}
			if (@event.isLoggable())
			{
				logEvent(@event);
			}
		}
		
		public static void  clearEvents()
		{
			((java.util.List)events.get()).clear();
			// Removing the thread-local drops the list, and the next access on this thread creates
			// a fresh empty one. The store flag keeps whatever value was set.
			events.remove();
		}
		
		public static java.util.List getResponseEvents()
		{
			java.util.List responseEvents = new java.util.ArrayList();
			java.util.Iterator it = getEventsByType(typeof(DomainEvent)).iterator();
			while (it.hasNext())
			{
				Event @event = (Event) it.next();
				// The cast holds because getEventsByType returned only DomainEvent instances.
				if (((DomainEvent)@event).isInResponse())
				{
					responseEvents.add(@event);
				}
			}
			return responseEvents;
		}

		private sealed class StoreEventsThreadLocal : java.lang.ThreadLocal
		{
			protected override object initialValue()
			{
				return java.lang.Boolean.valueOf(false);
			}
		}

		private sealed class EventListThreadLocal : java.lang.ThreadLocal
		{
			protected override object initialValue()
			{
				return new java.util.ArrayList();
			}
		}
    }
}
