/*
 * Tests timing, thread-throttling, OS-detection, system-property, target-folder and object-pool
 * helpers by asserting on the results and log text they produce. The first class touches no shared
 * state. The second is placed in the "global" xUnit collection because its tests change
 * process-wide things: the static logger, Java system properties, a cached static OS field and the
 * working directory. Each of those tests restores what it changed in a finally block or in
 * Dispose. Waiter threads are background threads, so a waiter that never wakes cannot keep the
 * test process alive.
 */
using System;
using System.IO;
using System.Reflection;
using Thread = System.Threading.Thread;
using Timer = com.intuit.cg.fs.common.Timer;
using com.intuit.cg.fs.common;
using com.intuit.services.fs.common.logging;
using Xunit;

namespace tests
{
    public class TimingAndThreadTests
    {
        [Fact]
        public void TimeToStringPicksUnitByThreshold()
        {
            // The unit is chosen by thresholds: up to 10000 ms stays in ms, and up to 600000 (ten
            // minutes) is shown in seconds. Up to 36000000 (600 minutes) is shown in minutes, and
            // anything larger in hours. Fractional units print as Java doubles, so whole values
            // keep a ".0".
            Assert.Equal("-5ms", Timer.timeToString(-5));
            Assert.Equal("10000ms", Timer.timeToString(10000));
            Assert.Equal("10.001s", Timer.timeToString(10001));
            Assert.Equal("12.0s", Timer.timeToString(12000));
            Assert.Equal("600.0s", Timer.timeToString(600000));
            // Worked case: 700000 is above the seconds limit, so it is shown in minutes, and
            // 700000 / 60000 = 11.666666666666666.
            Assert.Equal("11.666666666666666min", Timer.timeToString(700000));
            Assert.Equal("600.0min", Timer.timeToString(36000000));
            Assert.Equal("20.0hour", Timer.timeToString(72000000));
            // 36000000000000 ms / 3600000 = 10000000 hours, which Java's double formatting writes
            // in exponent form.
            Assert.Equal("1.0E7hour", Timer.timeToString(36000000000000L));
        }

        [Fact]
        public void WaitForThreadsThrottlesUntilRemoveThread()
        {
            java.util.HashSet set = new java.util.HashSet();
            java.lang.Thread t1 = new java.lang.Thread();
            java.lang.Thread t2 = new java.lang.Thread();
            set.add(t1);
            set.add(t2);
            // The set holds 2 threads and the limit is 3, so this call returns at once. A caller
            // blocks only while the set has at least as many entries as the limit.
            ThreadUtil.waitForThreads(set, 3);
            Thread belowTwo = new Thread(() => ThreadUtil.waitForThreads(set, 2)) { IsBackground = true };
            // A non-positive limit such as -5 keeps this waiter blocked until the set is empty, as
            // the asserts below show.
            Thread empty = new Thread(() => ThreadUtil.waitForThreads(set, -5)) { IsBackground = true };
            // The waiter for an empty set queues first, so only a wake-up of all waiters frees the other.
            empty.Start();
            Assert.False(empty.Join(50));
            belowTwo.Start();
            Assert.False(belowTwo.Join(100));
            // removeThread must wake the waiters. After this removal one thread is left, which is
            // below 2, so belowTwo is freed while empty keeps waiting.
            ThreadUtil.removeThread(t1, set);
            Assert.True(belowTwo.Join(500));
            Assert.False(empty.Join(50));
            ThreadUtil.removeThread(t2, set);
            Assert.True(empty.Join(500));
            Assert.Equal(0, set.size());
            // With an empty set, the overload without a limit returns at once instead of hanging
            // the test.
            ThreadUtil.waitForThreads(set);
        }
    }

    /// <summary>
    /// xUnit runs tests in one collection one at a time, so the global state changed here is never
    /// changed by two tests at once.
    /// </summary>
    [Collection("global")]
    public class GlobalTimingAndSystemTests : IDisposable
    {
        /// <summary>
        /// The field initializer runs before the constructor body swaps the logger, so this holds
        /// the logger class that was active before each test.
        /// </summary>
        private readonly java.lang.Class oldLog = LoggerFactory.log;

        public GlobalTimingAndSystemTests()
        {
            // xUnit builds a new instance for every test, so each test starts with console logging
            // that ConsoleCapture can catch.
            LoggerFactory.setLogger(typeof(SystemOutLogger).FullName);
        }

        public void Dispose()
        {
            LoggerFactory.log = oldLog;
        }

        [Fact]
        public void TimerLogsStartAndDoneLines()
        {
            using (ConsoleCapture capture = new ConsoleCapture())
            {
                Timer timer = new Timer(true);
                timer.start("job");
                // Read while the timer is still running. The total after stop must be at least
                // this value.
                long current = timer.getCurrentTime();
                timer.stop();
                Assert.True(current >= 0 && timer.getTime() >= current);
                string output = capture.Out.ToString();
                Assert.Contains("Starting: job", output);
                Assert.Contains("Done: job, time=" + Timer.timeToString(timer.getTime()), output);
            }
        }

        [Fact]
        public void TimerNullLabelQuietStartAndMissingLogger()
        {
            using (ConsoleCapture capture = new ConsoleCapture())
            {
                // Passing false suppresses the "Starting:" line. The output includes "Custom" from
                // the given logger's name, and a null label gives an empty label in the Done line.
                Timer timer = new Timer(false, FSLogger.getLogger("x.y.Custom"));
                timer.start(null);
                timer.stop();
                string output = capture.Out.ToString();
                Assert.DoesNotContain("Starting: ", output);
                Assert.Contains("Custom", output);
                Assert.Contains("Done: , time=", output);
            }
            // With a null logger, start with false logs nothing and succeeds, but stop writes its
            // Done line through the logger and throws.
            Timer broken = new Timer(false, null);
            broken.start("x");
            Assert.ThrowsAny<Exception>(() => { broken.stop(); });
        }

        [Fact]
        public void ContinuousTimerCollectsStatsOverRuns()
        {
            using (ConsoleCapture capture = new ConsoleCapture())
            {
                ContinuousTimer timer = new ContinuousTimer("batch");
                // Before any run every statistic is zero, and the totals use the same timeToString
                // formatting.
                Assert.Equal("batch=0ms; Count=0; Avg=0ms; Max=0ms; Min=0ms", timer.getStats());
                for (int i = 0; i < 3; i++)
                {
                    timer.start("run");
                    // stop(true) logs a per-run "Done: run=" line, and every run adds to the
                    // total, count, max and min.
                    timer.stop(true);
                }
                Assert.Contains("Done: run=", capture.Out.ToString());
                // The average is the total divided by the run count using the same long division,
                // so the two values must match exactly.
                Assert.Equal(timer.getTime() / 3, timer.getAverage());
                string stats = timer.getStats();
                Assert.StartsWith("batch=" + Timer.timeToString(timer.getTime()) + "; Count=3; Avg=" + Timer.timeToString(timer.getAverage()) + "; Max=", stats);
                timer.logStats();
                Assert.Contains(stats, capture.Out.ToString());
            }
        }

        [Fact]
        public void ContinuousTimerThresholdQuietStopAndClear()
        {
            using (ConsoleCapture capture = new ConsoleCapture())
            {
                // The second constructor argument turns on "Starting:" lines, which is why
                // "Starting: quiet" appears below.
                ContinuousTimer timer = new ContinuousTimer("batch", true);
                // A 1 ms threshold is exceeded by each 30 ms sleep. Exceeding it replaces the
                // usual Done line with an "exceeded threshold" line that names the timer and any
                // run label.
                timer.setThreshhold(1);
                timer.start("slow");
                Thread.Sleep(30);
                timer.stop(true);
                // After one run, made with (label, bool), that run is both Max and Min.
                string first = Timer.timeToString(timer.getTime());
                Assert.EndsWith("; Max=" + first + "; Min=" + first, timer.getStats());
                // An unlabeled run produces "Done: batch exceeded threshold" with no run label
                // between the timer name and "exceeded".
                timer.start();
                Thread.Sleep(30);
                timer.stop();
                // With the threshold at 0 and a plain stop(), a run logs no Done line at all, yet
                // it is still counted (Count=3).
                timer.setThreshhold(0);
                timer.start("quiet");
                timer.stop();
                string output = capture.Out.ToString();
                Assert.Contains("Done: batch slow exceeded threshold, time=", output);
                Assert.DoesNotContain("Done: slow=", output);
                Assert.Contains("Done: batch exceeded threshold, time=", output);
                Assert.Contains("Starting: quiet", output);
                Assert.DoesNotContain("Done: quiet", output);
                Assert.Contains("Count=3;", timer.getStats());

                // clear resets every statistic. The following single plain run makes the total,
                // average, max and min all equal.
                timer.clear();
                Assert.Equal("batch=0ms; Count=0; Avg=0ms; Max=0ms; Min=0ms", timer.getStats());
                timer.start("one");
                Thread.Sleep(20);
                timer.stop();
                string t = Timer.timeToString(timer.getTime());
                Assert.Equal("batch=" + t + "; Count=1; Avg=" + t + "; Max=" + t + "; Min=" + t, timer.getStats());
            }
        }

        /// <summary>
        /// Reflection handle to the private static field in which OSUtil caches the detected OS.
        /// Setting it to null forces the next call to read os.name again.
        /// </summary>
        private static readonly FieldInfo OsCache = typeof(OSUtil).GetField("os", BindingFlags.NonPublic | BindingFlags.Static);

        [Fact]
        public void OsUtilDetectsThisHostAndTranslatesPaths()
        {
            Assert.Equal(OperatingSystem.IsLinux(), OSUtil.isLinux());
            Assert.Equal(OperatingSystem.IsWindows(), OSUtil.isWindows());
            Assert.Equal(OperatingSystem.IsMacOS(), OSUtil.isMac());
            // The detected OS is cached, so repeated calls return the same instance.
            Assert.Same(OSUtil.getOS(), OSUtil.getOS());
            // translate turns "/" separators into the host's separator, so on Windows "a/b/c"
            // becomes "a\b\c".
            Assert.Equal(Path.Combine("a", "b", "c"), OSUtil.translate("a/b/c"));
        }

        [Fact]
        public void OsUtilReadsOsNameOnceAndRejectsOthers()
        {
            object cached = OsCache.GetValue(null);
            string name = java.lang.System.getProperty("os.name");
            try
            {
                // Clears the cache so that the property set on the next line is the one that gets
                // read.
                OsCache.SetValue(null, null);
                java.lang.System.setProperty("os.name", "Mac OS X");
                Assert.True(OSUtil.isMac());
                java.lang.System.setProperty("os.name", "SunOS");
                // os.name has changed to an unsupported value, but the cached MAC_OS is still
                // returned, so the property is read only once per cache fill.
                Assert.Same(OSUtil.OS.MAC_OS, OSUtil.getOS());
                OsCache.SetValue(null, null);
                java.lang.System.setProperty("os.name", "Windows 11");
                Assert.True(OSUtil.isWindows());
                Assert.False(OSUtil.isLinux());
                OsCache.SetValue(null, null);
                // Detection ignores case: "LINUX" still counts as Linux.
                java.lang.System.setProperty("os.name", "LINUX");
                Assert.True(OSUtil.isLinux());
                OsCache.SetValue(null, null);
                java.lang.System.setProperty("os.name", "SunOS");
                java.lang.RuntimeException e = Assert.Throws<java.lang.RuntimeException>(() => OSUtil.getOS());
                // The message holds the OS name in lower case.
                Assert.Equal("Unsupported OS: sunos", e.getMessage());
                // A failed detection leaves the cache empty, so every later query reads the name
                // again and throws again.
                Assert.Throws<java.lang.RuntimeException>(() => OSUtil.isMac());
            }
            finally
            {
                // The property is restored before the cache, so nothing left over from this test
                // runs against a faked os.name.
                java.lang.System.setProperty("os.name", name);
                OsCache.SetValue(null, cached);
            }
        }

        [Fact]
        public void SystemUtilReadsPropertiesHostAndFolders()
        {
            // Agencies are split on commas, then trimmed and upper-cased, so " ca, ny ,Il " yields
            // CA, NY and IL.
            java.lang.System.setProperty("agency", " ca, ny ,Il ");
            try
            {
                java.util.Set agencies = SystemUtil.getAgencyProperty();
                Assert.Equal(3, agencies.size());
                Assert.True(agencies.contains("CA") && agencies.contains("NY") && agencies.contains("IL"));
                // getProperty trims only the outer whitespace and leaves inner spacing and case as
                // they are.
                Assert.Equal("ca, ny ,Il", SystemUtil.getProperty("agency"));
            }
            finally
            {
                java.lang.System.clearProperty("agency");
            }
            // The auth id is the machine's host name, and the URL parameter prefixes it with
            // "&authid=".
            Assert.Equal(System.Net.Dns.GetHostName(), SystemUtil.getAuthId());
            Assert.Equal("&authid=" + SystemUtil.getAuthId(), SystemUtil.getAuthIdUrlParam());
            // Both folders are compared in canonical form, so links or relative parts in the raw
            // paths do not matter.
            Assert.Equal(new java.io.File("/").getCanonicalPath(), SystemUtil.ROOT_DIR.toString());
            Assert.Equal(new java.io.File(Path.GetTempPath()).getCanonicalPath(), SystemUtil.TEMP_DIR.toString());
        }

        [Fact]
        public void SystemUtilBlankNullAndMultiValueRules()
        {
            try
            {
                Assert.Null(SystemUtil.getProperty("fs.never.set"));
                Assert.Null(SystemUtil.getFormsetProperty());
                java.lang.System.setProperty("formset", "  ");
                Assert.Null(SystemUtil.getFormsetProperty());
                // A value of "null" in any case is treated like an unset or blank property and
                // gives null.
                java.lang.System.setProperty("formset", "NuLl");
                Assert.Null(SystemUtil.getProperty("formset"));
                // Formsets are split on whitespace and upper-cased.
                java.lang.System.setProperty("formset", " usIndividual  caIndividual ");
                java.util.Set formsets = SystemUtil.getFormsetProperty();
                Assert.Equal(2, formsets.size());
                Assert.True(formsets.contains("USINDIVIDUAL") && formsets.contains("CAINDIVIDUAL"));
                // File names keep their case. A tab separates them, as the next case shows a comma
                // does, while a space inside a name is kept.
                java.lang.System.setProperty("file", "a.txt\tB.txt");
                java.util.Set files = SystemUtil.getFileProperty();
                Assert.Equal(2, files.size());
                Assert.True(files.contains("a.txt") && files.contains("B.txt"));
                java.lang.System.setProperty("file", "one two, three");
                files = SystemUtil.getFileProperty();
                Assert.Equal(2, files.size());
                Assert.True(files.contains("one two") && files.contains("three"));
            }
            finally
            {
                java.lang.System.clearProperty("formset");
                java.lang.System.clearProperty("file");
            }
        }

        [Fact]
        public void TargetFolderIsSearchedUpToTwoLevels()
        {
            string cwd = Directory.GetCurrentDirectory();
            using (TempDir dir = new TempDir())
            {
                // The root is canonicalized because getTargetFolder reports canonical paths, so
                // the expected strings must use the same form.
                string root = new java.io.File(dir.Path).getCanonicalPath();
                string here = Path.Combine(root, "a", "b");
                Directory.CreateDirectory(here);
                try
                {
                    Directory.SetCurrentDirectory(here);
                    // The working directory is root/a/b. When no "target" folder exists at any
                    // level, the result is the one two levels up, even though it does not exist.
                    Assert.Equal(Path.Combine(root, "target"), SystemUtil.getTargetFolder().toString());
                    Directory.CreateDirectory(Path.Combine(root, "target"));
                    Assert.Equal(Path.Combine(root, "target"), SystemUtil.getTargetFolder().toString());
                    Directory.CreateDirectory(Path.Combine(root, "a", "target"));
                    // The search goes from the working directory upward through at most two
                    // parents, and the nearest existing "target" wins.
                    Assert.Equal(Path.Combine(root, "a", "target"), SystemUtil.getTargetFolder().toString());
                    Directory.CreateDirectory(Path.Combine(here, "target"));
                    Assert.Equal(Path.Combine(here, "target"), SystemUtil.getTargetFolder().toString());
                }
                finally
                {
                    // The working directory belongs to the whole process, so it must be restored
                    // before TempDir deletes the folder it points into.
                    Directory.SetCurrentDirectory(cwd);
                }
            }
        }

        /// <summary>
        /// Counts creations, so the tests can prove that items checked back in are reused rather
        /// than created again.
        /// </summary>
        private sealed class CountingFactory : ObjectPool.PoolItemFactory
        {
            public int Made;

            public override object createPoolItem()
            {
                return "item" + (++Made);
            }
        }

        [Fact]
        public void ObjectPoolCreatesUpToMaxThenReuses()
        {
            CountingFactory factory = new CountingFactory();
            // At most 2 items are created. The second argument of 50 lets checkOut give up and
            // return null when the pool is exhausted, as the third call shows.
            ObjectPool pool = new ObjectPool(2, 50, factory);
            object a = pool.checkOut();
            object b = pool.checkOut();
            Assert.Equal("item1", a);
            Assert.Equal("item2", b);
            Assert.Null(pool.checkOut());
            pool.checkIn(b);
            pool.checkIn(a);
            // Items come back out in the order they were checked in: b before a.
            Assert.Same(b, pool.checkOut());
            Assert.Same(a, pool.checkOut());
            Assert.Equal(2, factory.Made);
        }

        [Fact]
        public void ObjectPoolWaiterIsReleasedByCheckIn()
        {
            // With a second argument of 0, checkOut on an exhausted pool blocks until an item is
            // returned instead of giving up with null.
            ObjectPool pool = new ObjectPool(1, 0, new CountingFactory());
            object item = pool.checkOut();
            object got = null;
            Thread waiter = new Thread(() => got = pool.checkOut()) { IsBackground = true };
            waiter.Start();
            // The waiter is still blocked after 100 ms, and it is then freed only by the checkIn
            // below, which hands it the same object.
            Assert.False(waiter.Join(100));
            pool.checkIn(item);
            Assert.True(waiter.Join(500));
            Assert.Same(item, got);
        }
    }
}
