using UnityEngine;

namespace Velvero.Tests.Other {
    // Shares its short name with Velvero.Tests.TestComponent.
    public class TestComponent : MonoBehaviour {
        public int Other() {
            return 0;
        }
    }
}
