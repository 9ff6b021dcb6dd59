/*
 * Stores the long only in masked form and is immutable once built. Because XOR undoes itself, the
 * implicit conversion back applies the same mask again.
 */
using System;

namespace Velvero {
    // A long kept masked in memory.
    [Serializable]
    public class xXorLong {
        private const long Mask = 0x3C5AA5C35AC33CA5L;
        private readonly long Masked;

        public xXorLong(long Value) {
            this.Masked = Value ^ Mask;
        }

        public static implicit operator xXorLong(long Value) {
            return new xXorLong(Value);
        }

        public static implicit operator long(xXorLong Value) {
            // A null xXorLong throws a NullReferenceException here.
            return Value.Masked ^ Mask;
        }

        public override string ToString() {
            return ((long)this).ToString();
        }
    }
}
