/*
 * Keeps a pool of reusable objects. checkOut hands back an idle one from the front of the list, or
 * makes a new one through the factory while fewer than maxSize exist. Otherwise it waits on the
 * pool's own monitor, which checkIn signals after adding an item. Both methods lock the instance,
 * so the list and the created count change only under that lock.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;
using com.intuit.services.fs.common.logging;

namespace com.intuit.cg.fs.common
{
	public class ObjectPool : java.lang.Object
	{
		internal FSLogger logger;

		private java.util.List myPool;
		private int createdObjects;
		private int maxSize;
		private int maxWait;

		private PoolItemFactory loader;

		public ObjectPool(int maxSize, int maxWaitMs, PoolItemFactory loader)
		{
			logger = FSLogger.getLogger(ClassLiteral<ObjectPool>.Value);
			myPool = new java.util.LinkedList();
			createdObjects = 0;
			this.maxSize = maxSize;
			this.loader = loader;
			maxWait = maxWaitMs;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual object checkOut()
		{
			if (!myPool.isEmpty())
			{
				return myPool.remove(0);
			}
			if (createdObjects < maxSize)
			{
				object result = loader.createPoolItem();
				createdObjects++;
				return result;
			}
			// A maxWait of 0 waits with no limit. Otherwise checkOut returns null once the time is
			// used up: with maxWait 500, after 520 ms waitingTime is -20.
			long start = java.lang.System.currentTimeMillis();
			long waitingTime = maxWait;
			while (true)
			{
				if (!myPool.isEmpty() || (maxWait != 0 && waitingTime <= 0))
				{
					break;
				}
				try
				{
					java.lang.Object.instancehelper_wait(this, waitingTime);
				}
				catch (java.lang.InterruptedException ex)
				{
					logger.error(ex);
				}
				waitingTime = maxWait != 0 ? maxWait - (java.lang.System.currentTimeMillis() - start) : 0L;
			}
			if (myPool.isEmpty())
			{
				return null;
			}
			return myPool.remove(0);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void checkIn(object @object)
		{
			myPool.add(@object);
			java.lang.Object.instancehelper_notifyAll(this);
		}

		public abstract class PoolItemFactory : java.lang.Object
		{
			public abstract object createPoolItem();

			public PoolItemFactory()
			{
			}
		}
	}
}
