// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
using System.Collections.Generic;

namespace UnityEngine {
    public class WWWForm {
        internal List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string FieldName, string Value) {
            Fields.Add(new KeyValuePair<string, string>(FieldName, Value));
        }
    }
}
