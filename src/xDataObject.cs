namespace Velvero {
    // Base of the xData types: RealValue holds the stored, masked when UseXOR, form of the value.
    public class xDataObject : xObject {
        public static bool UseXOR = true;

        protected object RealValue;
        public bool Modify;
    }
}
