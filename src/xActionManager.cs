namespace Velvero {
    // Delayed action steps run as its coroutines.
    public class xActionManager : xMonoBehaviour {
        public static xActionManager Instance;

        protected override void Awake() {
            base.Awake();
            if (Instance == null)
                Instance = this;
        }
    }
}
