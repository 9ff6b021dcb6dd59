/*
 * Both keys form one tuple key in a single Dictionary, so the order of the keys matters.
 */
using System.Collections.Generic;

namespace Velvero {
    // Values under two keys; a missing pair reads as default(TValue).
    public class xTable<TKey1, TKey2, TValue> {
        private Dictionary<(TKey1, TKey2), TValue> DB = new Dictionary<(TKey1, TKey2), TValue>();

        public TValue this[TKey1 Key1, TKey2 Key2] {
            get {
                TValue Value;
                // A stored default can't be told from a missing pair: an int table gives 0 either
                // way.
                return DB.TryGetValue((Key1, Key2), out Value) ? Value : default(TValue);
            }
            set { DB[(Key1, Key2)] = value; }
        }

        public void Remove(TKey1 Key1, TKey2 Key2) {
            // Removing a pair that is absent does nothing.
            DB.Remove((Key1, Key2));
        }
    }
}
