// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
using System;
using System.Linq;

namespace UnityEngine {
    public class GameObject : Object {
        public int layer;
        public bool activeSelf { get; private set; }

        public GameObject(string Name) {
            this.name = Name;
            this.activeSelf = true;
            StandIn.GameObjects.Add(this);
        }

        /// <summary>
        /// Unlike Unity, which calls Awake inside AddComponent, this stub defers Awake to the next
        /// StandIn.PlayFrame.
        /// </summary>
        public T AddComponent<T>() where T : Component {
            T Component = (T)Activator.CreateInstance(typeof(T), true);
            Component.name = this.name;
            Component.gameObject = this;
            StandIn.Components.Add(Component);
            return Component;
        }

        public T[] GetComponents<T>() {
            return StandIn.Components.Where(Component => ReferenceEquals(Component.gameObject, this)).OfType<T>().ToArray();
        }

        public void SetActive(bool Value) {
            this.activeSelf = Value;
        }
    }
}
