namespace Velvero {
    public static class xXorSByte {
        private const sbyte Mask = 0x5A;

        // Masking twice gives the value back.
        public static sbyte XOR(sbyte Value) {
            return (sbyte)(Value ^ Mask);
        }
    }
}
