/*
 * XORs every char with one 16-bit mask, and applying the mask again unmasks it. A null string
 * stays null.
 */
using System;

namespace Velvero {
    // A string kept masked in memory.
    [Serializable]
    public class xXorString {
        private const char Mask = (char)0x5AA5;
        private readonly char[] Masked;

        public xXorString(string Value) {
            // ToCharArray returns a new array, so masking it in place leaves Value untouched.
            this.Masked = (Value == null) ? null : Apply(Value.ToCharArray());
        }

        private static char[] Apply(char[] Chars) {
            for (int i = 0; i < Chars.Length; i++)
                Chars[i] = (char)(Chars[i] ^ Mask);
            return Chars;
        }

        public static implicit operator xXorString(string Value) {
            return new xXorString(Value);
        }

        public static implicit operator string(xXorString Value) {
            // Clone keeps the stored array masked; applying the mask to Masked itself would unmask
            // it for good.
            return (Value.Masked == null) ? null : new string(Apply((char[])Value.Masked.Clone()));
        }

        public override string ToString() {
            return this;
        }
    }
}
