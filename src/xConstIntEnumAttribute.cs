using System;

namespace Velvero {
    // Inspector hint: the int field holds a value of EnumType.
    [AttributeUsage(AttributeTargets.Field)]
    public class xConstIntEnumAttribute : Attribute {
        public Type EnumType { get; private set; }

        public xConstIntEnumAttribute(Type EnumType) {
            this.EnumType = EnumType;
        }
    }
}
