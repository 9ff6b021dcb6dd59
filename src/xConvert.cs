/*
 * Every typed wrapper funnels into one generic Convert, built on Convert.ChangeType. Any
 * IConvertible value can reach any of these types, and every failure is turned into the caller's
 * Default instead of an exception.
 */
using System;
using System.Globalization;

namespace Velvero {
    // Each converter gives Default when Value is null or doesn't convert; text is written and parsed with the invariant culture.
    public static class xConvert {
        public static bool ToBoolean(object Value, bool Default) {
            return Convert(Value, Default);
        }

        public static sbyte ToSByte(object Value, sbyte Default) {
            return Convert(Value, Default);
        }

        public static byte ToByte(object Value, byte Default) {
            return Convert(Value, Default);
        }

        public static short ToInt16(object Value, short Default) {
            return Convert(Value, Default);
        }

        public static ushort ToUInt16(object Value, ushort Default) {
            return Convert(Value, Default);
        }

        public static int ToInt32(object Value, int Default) {
            return Convert(Value, Default);
        }

        public static uint ToUInt32(object Value, uint Default) {
            return Convert(Value, Default);
        }

        public static long ToInt64(object Value, long Default) {
            return Convert(Value, Default);
        }

        public static ulong ToUInt64(object Value, ulong Default) {
            return Convert(Value, Default);
        }

        public static float ToSingle(object Value, float Default) {
            return Convert(Value, Default);
        }

        public static double ToDouble(object Value, double Default) {
            return Convert(Value, Default);
        }

        public static string ToString(object Value, string Default) {
            return Convert(Value, Default);
        }

        public static DateTime ToDateTime(object Value, DateTime Default) {
            return Convert(Value, Default);
        }

        static T Convert<T>(object Value, T Default) {
            // This null check is needed because ChangeType returns null, not Default, for a
            // reference target: ToString(null, "x") would otherwise give null.
            if (Value == null)
                return Default;
            try {
                // Fractions round to the nearest even integer, so ToInt32(3.7, 0) gives 4 and
                // ToInt32(2.5, 0) gives 2. ToByte(300, 0) overflows and gives 0.
                return (T)System.Convert.ChangeType(Value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception) {
                // This catches InvalidCastException for a non-IConvertible value, FormatException
                // for bad text, and OverflowException for an out-of-range value.
                return Default;
            }
        }
    }
}
