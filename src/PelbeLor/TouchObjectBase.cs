/*
 * A base for touch targets that stay registered with TouchManager while enabled and pass accepted
 * touches to a settable callback. Subclasses decide in NotifyTouch whether a touch lands on them
 * and call touch to deliver it. Priority orders the targets, and the force flag decides whether
 * accepting a touch stops delivery to the rest. TouchUtility sets a callback and a priority on a
 * GameObject found by name.
 */
using UnityEngine;
using PelbeLor;
using PelbeLor.Library.Unity;

namespace PelbeLor
{
    public abstract class TouchObjectBase : MonoBehaviour, ITouchable
    {
        /// <summary>
        /// Defaults to 0. A change takes effect only after TouchManager.SetNeedSort.
        /// </summary>
        private int m_priority;
        /// <summary>
        /// Defaults to true, so by default the first target that accepts a touch consumes it.
        /// </summary>
        private bool m_isForce = true;
        private TouchCallbackFunction m_touchCallbackFunction;

        void OnEnable()
        {
            TouchManager.Instance.AddTouchObject(this);
        }
        void OnDisable()
        {
            TouchManager.Instance.RemoveTouchObject(this);
        }
        void OnApplicationQuit()
        {
            Destroy(this);
        }
        public abstract bool NotifyTouch(TouchPhase phase, Vector3 pos);

        public virtual int GetPriority()
        {
            return m_priority;
        }
        public void SetPriority(int priority)
        {
            m_priority = priority;
        }
        public bool IsForce()
        {
            return m_isForce;
        }
        public void SetForce(bool isForce)
        {
            m_isForce = isForce;
        }
        public void SetCallbackFunction(TouchCallbackFunction callback)
        {
            m_touchCallbackFunction = callback;
        }
        /// <summary>
        /// Without a callback, an accepted touch is still reported as handled but does nothing.
        /// </summary>
        protected virtual void touch(TouchPhase phase, Vector3 pos)
        {
            if (m_touchCallbackFunction != null)
            {
                m_touchCallbackFunction(phase, pos);
            }
        }
    }
}
public class TouchUtility
{
    /// <summary>
    /// Prefers a TouchColliderObject over a TouchAllObject. Returns silently when the object or
    /// both components are missing.
    /// </summary>
    public static void SetCallback(string name, PelbeLor.TouchCallbackFunction callback, int priority = 0)
    {
        GameObject gb = GameObject.Find(name);
        if (null == gb)
        {
            return;
        }
        PelbeLor.ITouchable touchObject = null;
        if (null != gb.GetComponent<PelbeLor.TouchColliderObject>())
        {
            touchObject = gb.GetComponent<PelbeLor.TouchColliderObject>();
        }
        else if (null != gb.GetComponent<PelbeLor.TouchAllObject>())
        {
            touchObject = gb.GetComponent<PelbeLor.TouchAllObject>();
        }
        if (touchObject == null)
        {
            return;
        }

        touchObject.SetCallbackFunction(callback);
        touchObject.SetPriority(priority);
        // Flags a re-sort so the new priority takes effect on the next touch.
        TouchManager.Instance.SetNeedSort();
    }
}
