/*
 * Component base whose Log joins values with spaces; without a level it uses DebugNormal, written
 * in debug builds only.
 */
using UnityEngine;

namespace Velvero {
    public class xMonoBehaviour : MonoBehaviour {
        protected virtual void Awake() {
        }

        protected void Log(xDebug.eLogLevel Level, params object[] Values) {
            xDebug.Log(Level, xObject.ValueToString(Values));
        }

        protected void Log(params object[] Values) {
            Log(xDebug.eLogLevel.DebugNormal, Values);
        }
    }
}
