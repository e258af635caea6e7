// Stand-in for the java.lang boxes Boolean, Long and Double (Java's Double text form), and NumberFormatException.
using System.Globalization;

namespace java.lang
{
    public sealed class Boolean : Object
    {
        public static readonly Boolean TRUE = new Boolean(true);

        public static readonly Boolean FALSE = new Boolean(false);

        private readonly bool value;

        private Boolean(bool value)
        {
            this.value = value;
        }

        public static Boolean valueOf(bool b)
        {
            return b ? TRUE : FALSE;
        }

        public bool booleanValue()
        {
            return value;
        }

        public override string toString()
        {
            return value ? "true" : "false";
        }

        public override bool equals(object obj)
        {
            return obj is Boolean other && other.value == value;
        }

        public override int hashCode()
        {
            return value ? 1231 : 1237;
        }
    }

    /// <summary>
    /// Long has no equals or hashCode of its own here, so two Longs with the same value are equal
    /// only when they are the same object, unlike Java's Long, which compares values; valueOf also
    /// always makes a new instance.
    /// </summary>
    public sealed class Long : Object
    {
        private readonly long value;

        public Long(long value)
        {
            this.value = value;
        }

        public static Long valueOf(long l)
        {
            return new Long(l);
        }

        public int compareTo(Long other)
        {
            if (other == null)
            {
                throw new NullPointerException();
            }
            return value.CompareTo(other.value);
        }

        public override string toString()
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Double likewise keeps Object's reference equality here, where Java's Double compares the
    /// bits of the two values.
    /// </summary>
    public sealed class Double : Object
    {
        private readonly double value;

        public Double(double value)
        {
            this.value = value;
        }

        /// <summary>Java's parsing: surrounding chars &lt;= U+0020 ignored, "NaN", "Infinity", an optional d/f suffix.</summary>
        public static double parseDouble(string s)
        {
            string t = String.instancehelper_trim(s);
            bool negative = t.StartsWith('-');
            string body = negative || t.StartsWith('+') ? t.Substring(1) : t;
            if (body == "NaN")
            {
                return double.NaN;
            }
            if (body == "Infinity")
            {
                return negative ? double.NegativeInfinity : double.PositiveInfinity;
            }
            if (t.Length > 1 && "dDfF".IndexOf(t[t.Length - 1]) >= 0)
            {
                t = t.Substring(0, t.Length - 1);
            }
            NumberStyles style = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent;
            bool numeric = body.Length > 0 && (char.IsAsciiDigit(body[0]) || body[0] == '.');
            // Hex strings such as "0x1p3" throw NumberFormatException here, though Java's
            // parseDouble accepts them.
            if (!numeric || !double.TryParse(t, style, CultureInfo.InvariantCulture, out double d))
            {
                throw new NumberFormatException("For input string: \"" + s + "\"");
            }
            return d;
        }

        /// <summary>Java's Double.toString: shortest round-trip digits, plain for 1e-3 &lt;= |d| &lt; 1e7, else d.dddE±n.</summary>
        public static string toString(double d)
        {
            if (double.IsNaN(d))
            {
                return "NaN";
            }
            if (double.IsInfinity(d))
            {
                return d > 0 ? "Infinity" : "-Infinity";
            }
            if (d == 0)
            {
                return double.IsNegative(d) ? "-0.0" : "0.0";
            }
            string r = global::System.Math.Abs(d).ToString("R", CultureInfo.InvariantCulture);
            int e = r.IndexOf('E');
            string mantissa = e < 0 ? r : r.Substring(0, e);
            int dot = mantissa.IndexOf('.');
            string digits = dot < 0 ? mantissa : mantissa.Remove(dot, 1);
            // The decimal point sits after 'point' digits: value = 0.digits * 10^point.
            int point = (dot < 0 ? mantissa.Length : dot) + (e < 0 ? 0 : int.Parse(r.Substring(e + 1), CultureInfo.InvariantCulture));
            int lead = 0;
            while (digits[lead] == '0')
            {
                lead++;
            }
            digits = digits.Substring(lead).TrimEnd('0');
            point -= lead;
            string sign = d < 0 ? "-" : "";
            double abs = global::System.Math.Abs(d);
            if (abs >= 1e-3 && abs < 1e7)
            {
                if (point <= 0)
                {
                    return sign + "0." + new string('0', -point) + digits;
                }
                if (point >= digits.Length)
                {
                    return sign + digits + new string('0', point - digits.Length) + ".0";
                }
                return sign + digits.Substring(0, point) + "." + digits.Substring(point);
            }
            string fraction = digits.Length > 1 ? digits.Substring(1) : "0";
            return sign + digits[0] + "." + fraction + "E" + (point - 1).ToString(CultureInfo.InvariantCulture);
        }

        public override string toString()
        {
            return toString(value);
        }
    }

    public class NumberFormatException : IllegalArgumentException
    {
        public NumberFormatException(string message) : base(message)
        {
        }
    }
}
