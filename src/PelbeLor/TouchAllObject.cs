/*
 * A touch target that accepts every touch wherever it lands, passes it to its callback and reports
 * it handled. With forcing on, it stops delivery to all lower-priority targets.
 */
using UnityEngine;

namespace PelbeLor
{
    public class TouchAllObject : TouchObjectBase
    {
        public override bool NotifyTouch(TouchPhase phase, Vector3 pos)
        {
            touch(phase, pos);
            return true;
        }
    }
}
