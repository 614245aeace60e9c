/*
 * Declares a share-target enum and three callback delegate types, one taking a Unity touch phase
 * and position.
 */
using UnityEngine;

namespace PelbeLor
{
    public enum ShareType
    {
        /// <summary>
        /// An unset ShareType field defaults to zero, so it reads as kInvalid.
        /// </summary>
        kInvalid = 0,
        kTwitter = 1,
        kFacebook = 2
    };

    public delegate void VoidCallback();
    public delegate void BoolCallback(bool value);
    public delegate void TouchCallbackFunction(TouchPhase phase, Vector3 pos);
}
