/*
 * Base class whose helpers join their values with spaces. Log goes through xDebug at the Release
 * level, so it is written in every build, while Print, Warning and Error write colored console
 * lines.
 */
using System;

namespace Velvero {
    public class xObject {
        protected virtual void Log(params object[] Values) {
            xDebug.Log(xDebug.eLogLevel.Release, ValueToString(Values));
        }

        protected virtual void Print(params object[] Values) {
            xConsole.WriteColor(ValueToString(Values), ConsoleColor.White, ConsoleColor.Black);
        }

        protected virtual void Warning(params object[] Values) {
            // Skip 2 passes over the frames of CallFunctionPos and Warning, so the prefix names
            // Warning's caller, as in "Foo.Bar > text".
            xConsole.WriteColor(string.Format("{0} > {1}", xDebug.CallFunctionPos(2, false), ValueToString(Values)), ConsoleColor.Yellow, ConsoleColor.Black);
        }

        protected virtual void Error(params object[] Values) {
            xConsole.WriteColor(string.Format("{0} > {1}", xDebug.CallFunctionPos(2, false), ValueToString(Values)), ConsoleColor.Red, ConsoleColor.Black);
        }

        public static string ValueToString(object[] Values) {
            return string.Join(" ", Values);
        }
    }
}
