using System;

namespace Velvero {
    // Inspector hint: the field is shown but not edited.
    [AttributeUsage(AttributeTargets.Field)]
    public class xReadOnlyAttribute : Attribute {
    }
}
