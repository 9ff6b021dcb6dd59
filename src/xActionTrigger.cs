using UnityEngine;

namespace Velvero {
    [System.Serializable]
    public class xActionTrigger : xMonoBehaviour {
        public Camera Camera;

        /// <summary>
        /// Camera.main is the first enabled camera tagged MainCamera; if there is none, Camera
        /// stays null.
        /// </summary>
        public void Start() {
            // In the inspector select your Camera in order have good result.  if MousePad is the same this value isnt usefull.
            if (Camera == null) {
                Camera = Camera.main;
            }
        }

        public void Update() {
            if (!xInputManager.Instance.Active)
                return;

            if (Input.GetMouseButtonDown(0)) {
                RaycastHit hit; // Collision
                // Only layers in the camera's cullingMask can be hit.
                Ray ray = Camera.ScreenPointToRay(Input.mousePosition); // we convert the position of the Mouse in a 3D Point in 3D Space
                                                                        // If a collider with cast ray , return a collider witch can have some interactions
                if (Physics.Raycast(ray, out hit, float.PositiveInfinity, Camera.cullingMask)) {
                    // In the inspector the gameobject attached with this script need to be the same call this script.
                    if (hit.collider.gameObject == gameObject) {
                        // The exact comparison means a hit on a child's collider does not trigger
                        // OnClick. Missing receivers raise no error.
                        SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }
}
