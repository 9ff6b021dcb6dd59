/*
 * Keeps the first awakened instance as Instance; later instances leave it unchanged.
 */
namespace Velvero {
    public class xInputManager : xMonoBehaviour {
        public static xInputManager Instance;
        public bool Active = true;

        protected override void Awake() {
            base.Awake();
            if (Instance == null)
                Instance = this;
        }
    }
}
