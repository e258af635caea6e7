// Stand-in for java.lang.Thread over System.Threading.Thread, and java.lang.ThreadLocal with Java's lazy initialValue and remove.
using System.Threading;

namespace java.lang
{
    public class Thread : Object
    {
        private static int threadCount;

        private readonly string name;

        private global::System.Threading.Thread thread;

        public Thread()
        {
            name = "Thread-" + (Interlocked.Increment(ref threadCount) - 1);
        }

        public virtual void run()
        {
        }

        public void start()
        {
            lock (this)
            {
                if (thread != null)
                {
                    throw new IllegalThreadStateException();
                }
                thread = new global::System.Threading.Thread(runAndReport);
                thread.Name = name;
                thread.Start();
            }
        }

        /// <summary>Waits for the thread to end; returns at once if it was never started.</summary>
        public void join()
        {
            global::System.Threading.Thread t;
            lock (this)
            {
                t = thread;
            }
            try
            {
                t?.Join();
            }
            catch (ThreadInterruptedException)
            {
                throw new InterruptedException();
            }
        }

        /// <summary>Like Java's default uncaught-exception handler: an escaping exception is printed and ends only this thread.</summary>
        private void runAndReport()
        {
            try
            {
                run();
            }
            catch (global::System.Exception e)
            {
                try
                {
                    byte[] prefix = String.instancehelper_getBytes("Exception in thread \"" + name + "\" ");
                    System.err.write(prefix, 0, prefix.Length);
                    Throwable.instancehelper_printStackTrace(e, System.err);
                }
                catch (global::System.Exception)
                {
                }
            }
        }
    }

    public class IllegalThreadStateException : IllegalArgumentException
    {
    }

    public class ThreadLocal : Object
    {
        /// <summary>Per thread: null until the first get or set, and again after remove; else a one-slot box.</summary>
        private readonly global::System.Threading.ThreadLocal<object[]> slot = new global::System.Threading.ThreadLocal<object[]>();

        public ThreadLocal()
        {
        }

        protected virtual object initialValue()
        {
            return null;
        }

        public virtual object get()
        {
            object[] box = slot.Value;
            if (box == null)
            {
                object value = initialValue();
                box = slot.Value ??= new object[] { value };
            }
            return box[0];
        }

        public virtual void set(object value)
        {
            slot.Value = new object[] { value };
        }

        public virtual void remove()
        {
            slot.Value = null;
        }
    }
}
