/*
 * Destroys its game object timeOut seconds after Awake, one second by default. When detachChildren
 * is set, it first unparents the children so they survive.
 */
using UnityEngine;

namespace UnitySampleAssets.Utility
{
    public class TimedObjectDestructor : MonoBehaviour
    {
        private bool detachChildren;
        private float timeOut = 1.0f;

        // Use this for initialization
        private void Awake()
        {
            Invoke("DestroyNow", timeOut);
        }


        private void DestroyNow()
        {
            if (detachChildren)
            {
                transform.DetachChildren();
            }
            DestroyObject(gameObject);
        }
    }
}
