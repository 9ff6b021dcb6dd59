/*
 * Writes one colored line, then resets the console so later lines use the default colors.
 */
using System;

namespace Velvero {
    public static class xConsole {
        public static void WriteColor(string Text, ConsoleColor Fore, ConsoleColor Back) {
            Console.ForegroundColor = Fore;
            Console.BackgroundColor = Back;
            Console.WriteLine(Text);
            Console.ResetColor();
        }
    }
}
