using System.Threading;

namespace Velvero {
    // The same thread may take a lock again while it holds it.
    public static class xLock {
        public static void Lock(object Target) {
            Monitor.Enter(Target);
        }

        public static void Unlock(object Target, bool Pulse) {
            if (Pulse)
                Monitor.PulseAll(Target);
            Monitor.Exit(Target);
        }
    }
}
