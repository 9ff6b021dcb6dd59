/*
 * Holds one Dictionary, made in the constructor and exposed as DB, which outside code can't
 * reassign.
 */
using System.Collections.Generic;

namespace Velvero {
    public class xSafeDictionary<TKey, TValue> : xObject {
        public Dictionary<TKey, TValue> DB {
            get;
            private set;
        }

        public xSafeDictionary() {
            DB = new Dictionary<TKey, TValue>();
        }
    }
}
