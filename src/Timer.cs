/*
 * Measures wall-clock time between start and stop in milliseconds and logs the label with a
 * readable duration on stop. start can also log a "Starting" line. Call start before stop or
 * getCurrentTime, because both subtract startTime, which stays 0 until start runs.
 */
using com.intuit.services.fs.common.logging;
using ikvm.@internal;
using java.lang;

namespace com.intuit.cg.fs.common
{
	public class Timer : Object
	{
		/// <summary>
		/// Thresholds in milliseconds, 10 seconds, 10 minutes and 10 hours, above which
		/// timeToString switches to a larger unit.
		/// </summary>
		public const long MILLISECONDS_THRESHOLD = 10000L;

		public const long SECONDS_THRESHOLD = 600000L;

		public const long MINUTES_THRESHOLD = 36000000L;

		protected internal long startTime;

		protected internal long endTime;

		protected internal long totalTime;

		protected internal string label;

		private bool outputWhenStart;

		private FSLogger myLogger;

		public Timer(bool outputWhenStart)
		{
			this.startTime = 0L;
			this.endTime = 0L;
			this.totalTime = 0L;
			this.label = "";
			this.outputWhenStart = false;
			this.myLogger = FSLogger.getLogger(ClassLiteral<Timer>.Value);
			this.outputWhenStart = outputWhenStart;
		}

		/// <summary>
		/// Comparisons are strict, so 10000 gives "10000ms" while 15000 gives "15.0s" and 720000
		/// gives "12.0min".
		/// </summary>
		public static string timeToString(long time)
		{
			if (time > MINUTES_THRESHOLD)
			{
				return new StringBuilder().append(time / 3.6E+06).append("hour").toString();
			}
			if (time > SECONDS_THRESHOLD)
			{
				return new StringBuilder().append(time / 60000.0).append("min").toString();
			}
			if (time > MILLISECONDS_THRESHOLD)
			{
				return new StringBuilder().append(time / 1000.0).append("s").toString();
			}
			return new StringBuilder().append(time).append("ms").toString();
		}

		public Timer()
			: this(false)
		{
		}

		public Timer(bool outputWhenStart, FSLogger myLogger)
		{
			this.startTime = 0L;
			this.endTime = 0L;
			this.totalTime = 0L;
			this.label = "";
			this.outputWhenStart = false;
			this.myLogger = FSLogger.getLogger(ClassLiteral<Timer>.Value);
			this.outputWhenStart = outputWhenStart;
			// Replaces the default logger created just above with the one passed in.
			this.myLogger = myLogger;
		}

		public virtual void start(string label)
		{
			if (label == null)
			{
				this.label = "";
			}
			else
			{
				this.label = label;
			}
			if (outputWhenStart)
			{
				this.myLogger.info(new StringBuilder().append("Starting: ").append(this.label).toString());
			}
			// Reads the clock after the optional log call, so its cost is left out of the measured
			// time.
			this.startTime = java.lang.System.currentTimeMillis();
		}

		public virtual void stop()
		{
			this.endTime = java.lang.System.currentTimeMillis();
			// Without an earlier start, startTime is 0 and this gives the time since the epoch.
			this.totalTime = this.endTime - this.startTime;
			this.myLogger.info(new StringBuilder().append("Done: ").append(this.label).append(", time=").append(Timer.timeToString(this.totalTime)).toString());
		}

		public virtual long getTime()
		{
			return this.totalTime;
		}

		public virtual long getCurrentTime()
		{
			// Gives the elapsed time without stopping and leaves totalTime unchanged.
			return java.lang.System.currentTimeMillis() - this.startTime;
		}
	}
}
