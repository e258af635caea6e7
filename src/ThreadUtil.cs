/*
 * Limits how many entries a shared Set may hold, using the set itself as the lock. waitForThreads
 * blocks while the set is full, and removeThread removes an entry and wakes every waiter.
 */
using System.Threading;
using java.util;

namespace com.intuit.cg.fs.common
{
    public class ThreadUtil
    {
        public static void waitForThreads(Set threads, int maxThreadsAllowed)
        {
            // A limit below 1 is raised to 1, so the one-argument overload waits until the set is
            // empty.
            int num = maxThreadsAllowed;
            if (num < 1)
            {
                num = 1;
            }
            Set set;
            Monitor.Enter(set = threads);
            try
            {
                // Loops instead of waiting once, because notifyAll wakes every waiter and each
                // must recheck the size.
                while (threads.size() >= num)
                {
                    java.lang.Object.instancehelper_wait(threads);
                }
            }
            finally
            {
                Monitor.Exit(set);
            }
        }

        public ThreadUtil()
        {
        }

        public static void waitForThreads(Set threads)
        {
            waitForThreads(threads, 0);
        }

        public static void removeThread(java.lang.Thread thread, Set threads)
        {
            Set set;
            Monitor.Enter(set = threads);
            try
            {
                threads.remove(thread);
                java.lang.Object.instancehelper_notifyAll(threads);
            }
            finally
            {
                Monitor.Exit(set);
            }
        }
    }
}
