// Stand-in of the Unity engine (a host that is not rebuilt): only the members the project calls.
using System;
using System.Collections;

namespace UnityEngine {
    public class Coroutine {
        internal MonoBehaviour Owner;
        IEnumerator Routine;
        object Wait;
        int Frame;
        float Until;

        internal Coroutine(MonoBehaviour Owner, IEnumerator Routine) {
            this.Owner = Owner;
            this.Routine = Routine;
        }

        // Runs to the next yield; false once the routine has ended, by its end or by an exception.
        internal bool Step() {
            try {
                if (!Routine.MoveNext())
                    return false;
            }
            catch (Exception e) {
                Debug.Log(e);
                return false;
            }
            Wait = Routine.Current;
            Frame = StandIn.FrameCount;
            if (Wait is WaitForSeconds)
                Until = Time.time + ((WaitForSeconds)Wait).Seconds;
            return true;
        }

        // Whatever it waits for, a coroutine goes on in a later frame than the one it yielded in.
        internal bool Ready() {
            if (StandIn.FrameCount == Frame)
                return false;
            if (Wait is WaitForSeconds)
                return Time.time >= Until;
            if (Wait is WWW)
                return ((WWW)Wait).isDone;
            return true;
        }
    }
}
