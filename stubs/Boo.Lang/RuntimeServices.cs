// Stand-in for Boo.Lang.Runtime.RuntimeServices (the dynamic conversions that compiled UnityScript calls).
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public class RuntimeServices
    {
        // The value itself when it already is a toType (or null); numbers and strings are converted;
        // anything else throws InvalidCastException.
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            if (value is IConvertible && (toType.IsPrimitive || toType == typeof(string) || toType == typeof(decimal)))
            {
                try
                {
                    return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }
            }
            throw new InvalidCastException("cannot convert " + value.GetType().Name + " to " + toType.Name);
        }

        public static int UnboxInt32(object value)
        {
            if (value is int i) return i;
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public static bool UnboxBoolean(object value)
        {
            if (value is bool b) return b;
            return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        // UnityScript truth: null, false, zero and "" are false; everything else is true.
        public static bool ToBool(object value)
        {
            if (value == null) return false;
            if (value is bool b) return b;
            if (value is string s) return s.Length > 0;
            if (value is IConvertible c && IsNumber(value)) return c.ToDouble(CultureInfo.InvariantCulture) != 0;
            return true;
        }

        // Numbers are equal by value whatever their types (1 == 1.0); other values by Equals.
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == null || rhs == null) return lhs == rhs;
            if (IsNumber(lhs) && IsNumber(rhs))
                return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
            return lhs.Equals(rhs);
        }

        public static string op_Addition(string lhs, string rhs)
        {
            return lhs + rhs;
        }

        public static string op_Addition(string lhs, object rhs)
        {
            return lhs + rhs;
        }

        static bool IsNumber(object value)
        {
            return value is int || value is float || value is double || value is long || value is short
                || value is byte || value is sbyte || value is uint || value is ulong || value is ushort || value is decimal;
        }
    }
}
