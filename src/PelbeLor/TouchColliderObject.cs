/*
 * A touch target that accepts a touch only when the world point lies inside the Collider2D on its
 * own GameObject. A miss returns false, so TouchManager offers the touch to the next target.
 */
using UnityEngine;

namespace PelbeLor
{
    public class TouchColliderObject : TouchObjectBase
    {
        public override bool NotifyTouch(TouchPhase phase, Vector3 pos)
        {
            if (GetComponent<Collider2D>().OverlapPoint(pos))
            {
                touch(phase, pos);
                return true;
            }
            return false;
        }
    }
}
