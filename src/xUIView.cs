/*
 * Visible reads and sets its own GameObject's active flag.
 */
namespace Velvero {
    public class xUIView : xMonoBehaviour {
        public bool Visible {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }
    }
}
