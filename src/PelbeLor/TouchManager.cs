/*
 * Routes single-finger touches and left mouse presses to registered world-space touch targets,
 * highest priority first. Targets add and remove themselves, which flags the list for a lazy
 * re-sort on the next touch. Each frame, Update turns input into a phase and a screen position and
 * skips it if UICamera.Raycast hits the UI. Otherwise it converts the position to a world point on
 * the z = 0 plane and offers it to the targets.
 */
using UnityEngine;
using System.Collections.Generic;
using PelbeLor;
using PelbeLor.Library.Unity;

namespace PelbeLor
{
    public class TouchManager : PelbeLor.Library.Unity.TMonoSingleton<TouchManager>
    {
        private List<ITouchable> m_touchObjectList = new List<ITouchable>();
        private bool m_isNeedSort;

        /// <summary>
        /// Nothing is delivered until this is set to true.
        /// </summary>
        private bool m_isTouchEnabled;
        private float m_delay;
        public bool isTouchEnabled
        {
            set
            {
                m_isTouchEnabled = value;
            }
            get
            {
                return m_isTouchEnabled;
            }
        }

        void OnDestroy()
        {
            clearTouchList();
        }
        public void SetDelay()
        {
            // Blocks touches for half a second, counted down in Update by frame time.
            m_delay = 0.5f;
        }

        void Update()
        {
            if (!m_isTouchEnabled)
            {
                return;
            }

            if (0 < m_delay)
            {
                m_delay -= Time.deltaTime;
                return;
            }

            bool isNeedCheck = false;
            Vector3 pos = new Vector3();
            TouchPhase phase = TouchPhase.Canceled;
            // Only exactly one touch is read, so with two or more fingers only mouse input can
            // trigger delivery. A mouse press or release in the same frame overrides the touch
            // data.
            if (Input.touchCount == 1)
            {
                isNeedCheck = true;
                pos = Input.GetTouch(0).position;
                phase = Input.GetTouch(0).phase;
            }
            // Only the left button's press and release frames count, so holding the mouse gives no
            // Moved phase.
            if (Input.GetMouseButtonDown(0))
            {
                isNeedCheck = true;
                pos = Input.mousePosition;
                phase = TouchPhase.Began;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                isNeedCheck = true;
                pos = Input.mousePosition;
                phase = TouchPhase.Ended;
            }

            if (isNeedCheck)
            {
                if (m_isNeedSort)
                {
                    sortTouchList();
                }

                RaycastHit hitInfo;
                if (!UICamera.Raycast(pos, out hitInfo))
                {
                    // Using the near clip plane as depth gives a point on that plane. z is then
                    // zeroed to match 2D colliders at z = 0.
                    pos.z = Camera.main.nearClipPlane;
                    Vector3 searchPoint = Camera.main.ScreenToWorldPoint(pos);
                    searchPoint.z = 0.0f;
                    foreach (var info in m_touchObjectList.ToArray())
                    {
                        // Delivery stops at the first object that takes the touch and is forcing.
                        // Objects that take it without forcing let it pass to lower priorities.
                        // A copy is walked, since a callback may add or remove touch objects.
                        if (info.NotifyTouch(phase, searchPoint) && info.IsForce())
                        {
                            break;
                        }
                    }
                }
            }
        }

        public void AddTouchObject(ITouchable touchObject)
        {
            // Duplicates are ignored, and any change flags a re-sort instead of sorting at once.
            if (m_touchObjectList.Find(x => x == touchObject) == null)
            {
                m_touchObjectList.Add(touchObject);
                m_isNeedSort = true;
            }
        }
        public void RemoveTouchObject(ITouchable touchObject)
        {
            if (m_touchObjectList.Find(x => x == touchObject) != null)
            {
                m_touchObjectList.Remove(touchObject);
                m_isNeedSort = true;
            }
        }
        private void sortTouchList()
        {
            // Sorts by descending priority: comparing 5 with 1 gives 1 - 5 = -4, so 5 comes first.
            m_touchObjectList.Sort((x, y) => { return y.GetPriority() - x.GetPriority(); });
            m_isNeedSort = false;
        }
        /// <summary>
        /// Needed after a target's priority changes, because the list only re-sorts when flagged.
        /// </summary>
        public void SetNeedSort()
        {
            m_isNeedSort = true;
        }

        private void clearTouchList()
        {
            m_touchObjectList.Clear();
        }
    }
}
