/*
 * Removes the GameObject this component sits on once LifeTime seconds have passed after it starts.
 */
using UnityEngine;

namespace Velvero
{
    //////////////////////////////////////////////////////////////////////////
    // gameObject destroy after LifeTime class xAutoDestroy
    //////////////////////////////////////////////////////////////////////////
    public class xAutoDestroy : xMonoBehaviour
    {
        /// <summary>
        /// Seconds, read once in Start.
        /// </summary>
        public float LifeTime = 1f;

        public void Start()
        {
            Destroy(gameObject, LifeTime);
        }
    }
}
