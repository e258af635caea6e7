/*
 * Accumulates repeated timings of one job. Each stop measures the interval since startTime in
 * milliseconds, adds it to the total, bumps the count and updates max and min, and can warn when
 * the interval exceeds a set threshold. getStats and logStats report these figures, and clear
 * resets them for a new run, so calls should pair start before stop.
 */
#region Imports

using com.intuit.services.fs.common.logging;
using IKVM.Attributes;
using java.lang;
using Modifiers = IKVM.Attributes.Modifiers;

#endregion

namespace com.intuit.cg.fs.common
{
    public partial class ContinuousTimer : Timer
    {
        #region Fields

        internal static FSLogger classLogger;

        /// <summary>
        /// Longest interval seen, starting at 0.
        /// </summary>
        private long max;

        /// <summary>
        /// Shortest interval seen; long.MaxValue means no stop has been recorded yet.
        /// </summary>
        private long min;

        /// <summary>
        /// Number of stop calls since construction or the last clear; it divides totalTime in
        /// getAverage.
        /// </summary>
        private int count;

        protected internal string totalJobLabel;

        /// <summary>
        /// Warning limit in milliseconds; 0 or a negative value turns the warning off.
        /// </summary>
        private long threshold;

        #endregion

        #region Constructors and Destructors

        [LineNumberTable(7)]
	static ContinuousTimer()
        {
            classLogger = FSLogger.getLogger(ikvm.@internal.ClassLiteral<ContinuousTimer>.Value);
        }

        [LineNumberTable(new byte[] { 
            159, 158, 106
        })]
        public ContinuousTimer(string label) : this (label, false)
        {
        }

        public ContinuousTimer(string label, bool outputWhenStart) : base(outputWhenStart)
        {
            totalJobLabel = label;
            // The sentinel lets the first interval always replace min, whatever its size.
            min = long.MaxValue;
        }

        #endregion

        #region Public Properties

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static FSLogger logger
        {
            [HideFromJava]
            get
            {
                return classLogger;
            }
        }

        #endregion

        #region Public Methods

        [LineNumberTable(new byte[] 
                {
                    159, 130, 98, 107, 110, 110, 142, 137, 135, 137, 167, 153, 154, 223, 36, 127, 
                    32, 47, 199, 131, 159, 33
                })]
        public virtual void stop(bool log)
        {

            endTime = java.lang.System.currentTimeMillis();
            long num = endTime - startTime;
            totalTime += num;
            count++;
            if (num > max)
            {
                max = num;
            }
            if (num < min)
            {
                min = num;
            }
            // A threshold warning replaces the info line, so with log true an over-limit interval
            // still logs only once, as a warning.
            if (threshold > 0 && num > threshold)
            {
                // The warning names the job and adds label only when it is non-empty.
                if (this.label == null || this.label.Equals(""))
                {
                    logger.warn("Done: " + totalJobLabel + " exceeded threshold, time=" + timeToString(num));
                }
                else
                {
                    logger.warn("Done: " + totalJobLabel + " " + label +
                            " exceeded threshold, time=" + timeToString(num));
                }
            }
            else if (log)
            {
                logger.info("Done: " + label + "=" + timeToString(num));
            }
        }

        [LineNumberTable(new byte[] 
                {
                    43, 124, 127, 43, 63, 38
                })]
        public virtual string getStats()
        {
            // Before any stop, min still holds the sentinel, so 0 is shown instead.
            long minSec = min != long.MaxValue ? min : 0;
            return totalJobLabel + "=" + timeToString(totalTime) + "; Count=" +
                count + "; Avg=" + timeToString(getAverage()) + "; Max=" + timeToString(max) +
                "; Min=" + timeToString(minSec);
        }

        [LineNumberTable(83)]
        public virtual long getAverage()
        {
            long average;
            // With no intervals the average is 0 rather than a division by zero.
            if (count == 0)
            {
                average = 0;
            }
            else
            {
                long total = totalTime;
                long divisor = count;
                if (divisor == -1)
                {
                    average = -total;
                }
                else
                {
                    // Integer division truncates; for example a total of 1000 over 3 stops gives
                    // 333.
                    average = total / divisor;
                }
            }
            return average;
        }

        [LineNumberTable(new byte[] 
                {
                    159, 180, 105
                })]
        public virtual void start()
        {
            start(null);
        }

        [LineNumberTable(new byte[] 
                {
                    159, 186, 105
                })]
        public override void stop()
        {
            // Same as stop(false): there is no info line, but a threshold warning can still fire.
            stop(false);
        }

        [LineNumberTable(new byte[] 
                {
                    38, 114
                })]
        public virtual void logStats()
        {
            logger.info(getStats());
        }

        public virtual void setThreshhold(long millis)
        {
            threshold = millis;
        }

        /// <summary>
        /// Restores the constructed state but keeps threshold and the labels.
        /// </summary>
        public virtual void clear()
        {
            max = 0;
            min = long.MaxValue;
            totalTime = 0;
            count = 0;
            endTime = 0;
        }

        #endregion
    }
}
