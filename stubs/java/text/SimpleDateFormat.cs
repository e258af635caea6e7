// Stand-in for java.text.DateFormat and SimpleDateFormat: formats a Date in the local zone (letters y M d H m s S z).
using System;
using System.Globalization;
using System.Text;

namespace java.text
{
    public abstract class DateFormat : java.lang.Object
    {
    }

    public class SimpleDateFormat : DateFormat
    {
        private const string Letters = "yMdHmsSz";

        private readonly string pattern;

        public SimpleDateFormat(string pattern)
        {
            if (pattern == null)
            {
                throw new java.lang.NullPointerException();
            }
            foreach (char c in pattern)
            {
                // Java also accepts letters such as E, a, h and Z; here any other ASCII letter
                // throws.
                if (char.IsAsciiLetter(c) && Letters.IndexOf(c) < 0)
                {
                    throw new java.lang.IllegalArgumentException("Illegal pattern character '" + c + "'");
                }
            }
            this.pattern = pattern;
        }

        /// <summary>Each run of a pattern letter is a field; other chars are kept.</summary>
        public string format(java.util.Date date)
        {
            if (date == null)
            {
                throw new java.lang.NullPointerException();
            }
            DateTimeOffset t = TimeZoneInfo.ConvertTime(date.Instant, TimeZoneInfo.Local);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < pattern.Length; )
            {
                char c = pattern[i];
                // Apostrophes are copied as they stand, unlike Java, where they quote literal
                // text.
                if (Letters.IndexOf(c) < 0)
                {
                    sb.Append(c);
                    i++;
                }
                else
                {
                    int n = 1;
                    while (i + n < pattern.Length && pattern[i + n] == c)
                    {
                        n++;
                    }
                    sb.Append(field(c, n, t));
                    i += n;
                }
            }
            return sb.ToString();
        }

        private static string field(char c, int n, DateTimeOffset t)
        {
            switch (c)
            {
                case 'y':
                    // A run of yy gives the full year here, where Java writes two digits.
                    return pad(t.Year, n);
                case 'M':
                    // MMM and longer give a padded number here; Java writes the month's name.
                    return pad(t.Month, n);
                case 'd':
                    return pad(t.Day, n);
                case 'H':
                    return pad(t.Hour, n);
                case 'm':
                    return pad(t.Minute, n);
                case 's':
                    return pad(t.Second, n);
                case 'S':
                    return pad(t.Millisecond, n);
                default:
                    return zone(t);
            }
        }

        private static string pad(int value, int width)
        {
            return value.ToString(CultureInfo.InvariantCulture).PadLeft(width, '0');
        }

        /// <summary>The zone's abbreviation when .NET has one, else "UTC"/"GMT" or Java's custom form "GMT+hh:mm".</summary>
        private static string zone(DateTimeOffset t)
        {
            TimeZoneInfo local = TimeZoneInfo.Local;
            string name = local.IsDaylightSavingTime(t) ? local.DaylightName : local.StandardName;
            if (name.Length >= 2 && name.Length <= 5 && char.IsAsciiLetterUpper(name[0]) && name.IndexOf(' ') < 0)
            {
                return name;
            }
            if (t.Offset == TimeSpan.Zero)
            {
                return local.HasSameRules(TimeZoneInfo.Utc) ? "UTC" : "GMT";
            }
            return "GMT" + (t.Offset < TimeSpan.Zero ? "-" : "+") + t.Offset.ToString("hh\\:mm", CultureInfo.InvariantCulture);
        }
    }
}
