// Stand-in for java.util.Date: an instant in milliseconds since the epoch.
namespace java.util
{
    public class Date : java.lang.Object
    {
        private readonly long time;

        public Date()
        {
            time = java.lang.System.currentTimeMillis();
        }

        /// <summary>The instant, for SimpleDateFormat.</summary>
        internal global::System.DateTimeOffset Instant
        {
            get { return global::System.DateTimeOffset.FromUnixTimeMilliseconds(time); }
        }
    }
}
