/*
 * Central hub for app lifecycle, back-button and pause events, passing each one to callback lists
 * that other objects register. Initialize creates the lists and starts a coroutine that polls
 * Escape every frame, so the Set methods only work after Initialize. Pause and Resume switch
 * Time.timeScale between 0 and 1 and then notify their listeners. Application pause also ends or
 * starts the IgaworksUnityPluginAOS session.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelbeLor;
using PelbeLor.Library.Unity;
using IgaworksUnityAOS;

namespace PelbeLor
{
    public class SystemManager : PelbeLor.Library.Unity.TMonoSingleton<SystemManager>
    {
        private List<VoidCallback> m_onBackPressCallback;
        private List<BoolCallback> m_onApplicationPauseCallback;
        private List<VoidCallback> m_onUpdatePauseCallback;
        private List<VoidCallback> m_onUpdateResumeCallback;

        public bool IsPaused
        {
            get
            {
                // Only an exact timeScale of 0, as Pause sets it, counts as paused.
                return (0 == Time.timeScale);
            }
        }
        public override void Initialize()
        {
            m_onBackPressCallback = new List<VoidCallback>();
            m_onApplicationPauseCallback = new List<BoolCallback>();
            m_onUpdatePauseCallback = new List<VoidCallback>();
            m_onUpdateResumeCallback = new List<VoidCallback>();

            StartCoroutine(PauseCoroutine());
        }
        void OnApplicationPause(bool pauseStatus)
        {
            // The null check covers a pause event that arrives before Initialize.
            if (m_onApplicationPauseCallback != null)
            {
                foreach (var callback in m_onApplicationPauseCallback)
                {
                    callback(pauseStatus);
                }
            }
            if (pauseStatus)
            {
                Debug.Log("go to Background");
                IgaworksUnityPluginAOS.Common.endSession();
            }
            else
            {
                Debug.Log("go to Foreground");
                IgaworksUnityPluginAOS.Common.startSession();
            }
        }

        IEnumerator PauseCoroutine()
        {
            System.DateTime delayTime = System.DateTime.UtcNow;
            while (true)
            {
                // GetKey also reports a held key, so the delay limits repeats: holding Escape
                // fires the callbacks about every 0.2 seconds instead of every frame.
                if (delayTime <= System.DateTime.UtcNow &&
                    Input.GetKey(KeyCode.Escape))
                {
                    // DRABEROAdManager.OnBackPressed returns false, so the registered back
                    // callbacks always run.
                    if (DRABEROAdManager.Instance.OnBackPressed() == false)
                    {
                        if (m_onBackPressCallback != null)
                        {
                            // Callbacks run in registration order, and no method removes one.
                            foreach (var callback in m_onBackPressCallback)
                            {
                                callback();
                            }
                        }
                    }
                    delayTime = System.DateTime.UtcNow.AddSeconds(0.2f);
                }
                yield return null;
            }
        }
        public void Pause()
        {
            Time.timeScale = 0;
            if (m_onUpdatePauseCallback != null)
            {
                foreach (var callback in m_onUpdatePauseCallback)
                {
                    callback();
                }
            }
        }
        public void Resume()
        {
            Time.timeScale = 1;
            if (m_onUpdateResumeCallback != null)
            {
                foreach (var callback in m_onUpdateResumeCallback)
                {
                    callback();
                }
            }
        }
        
        public void Quit()
        {
            Application.Quit();
        }

        public void SetOnBackPressCallback(VoidCallback callback)
        {
            // Delegates compare equal when they name the same method on the same object, so
            // registering a handler twice adds it only once.
            if (m_onBackPressCallback.Find(x => x == callback) == null)
            {
                m_onBackPressCallback.Add(callback);
            }
        }
        public void SetOnApplicationPauseCallback(BoolCallback callback)
        {
            if (m_onApplicationPauseCallback.Find(x => x == callback) == null)
            {
                m_onApplicationPauseCallback.Add(callback);
            }
        }
        public void SetOnUpdatePauseCallback(VoidCallback callback)
        {
            if (m_onUpdatePauseCallback.Find(x => x == callback) == null)
            {
                m_onUpdatePauseCallback.Add(callback);
            }
        }
        public void SetOnUpdateResumeCallback(VoidCallback callback)
        {
            if (m_onUpdateResumeCallback.Find(x => x == callback) == null)
            {
                m_onUpdateResumeCallback.Add(callback);
            }
        }
    }
}
