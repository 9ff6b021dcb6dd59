namespace Velvero {
    public static class xXorByte {
        private const byte Mask = 0xA5;

        // Masking twice gives the value back.
        public static byte XOR(byte Value) {
            return (byte)(Value ^ Mask);
        }
    }
}
