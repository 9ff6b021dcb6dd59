/*
 * Gives the current UTC time as text on a 24-hour clock, with no zone marker.
 */
using System;

namespace Velvero {
    public static class xTime {
        public static string GmtNowToString() {
            return DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
