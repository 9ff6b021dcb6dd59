using System;
using System.Collections;
using System.Collections.Generic;

namespace Velvero {
    public static class xSerialize<T> {
        // Text of a value for log lines: "null" for null, an array's items joined with ", ".
        public static string ToString(T Value) {
            if (Value == null)
                return "null";
            if (Value is Array) {
                List<string> Items = new List<string>();
                foreach (object Item in (IEnumerable)Value)
                    Items.Add(xSerialize<object>.ToString(Item));
                return string.Join(", ", Items);
            }
            return Value.ToString();
        }
    }
}
