/*
 * Holds only the value XORed with a fixed mask. Implicit conversions both ways let it be used like
 * an int, and XOR with the same mask restores the value.
 */
using System;

namespace Velvero {
    // A int kept masked in memory.
    [Serializable]
    public class xXorInt {
        private const int Mask = 0x3C5AA5C3;
        private readonly int Masked;

        public xXorInt(int Value) {
            this.Masked = Value ^ Mask;
        }

        public static implicit operator xXorInt(int Value) {
            return new xXorInt(Value);
        }

        /// <summary>
        /// Converting a null reference throws a NullReferenceException.
        /// </summary>
        public static implicit operator int(xXorInt Value) {
            return Value.Masked ^ Mask;
        }

        public override string ToString() {
            return ((int)this).ToString();
        }
    }
}
