/*
 * Central registry for the UI panels under "UI Root". Initialize looks each panel up by name,
 * keeps it in a field with a read-only property, and collects most of them into a list sorted by
 * depth. A back press walks that list from the highest depth down and is consumed by the first
 * panel that handles it; if none does and the title screen is showing, the exit dialog opens. It
 * also pauses a running game when the application pause callback fires, shows transient messages
 * and plays camera animations. Initialize must run before any other member, since every field is
 * set there.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIManager :  PelbeLor.Library.Unity.TMonoSingleton<UIManager>
{
    private UITitle m_uiTitle;

    public UITitle UITitle
    {
        get { return m_uiTitle; }
    }

    private UIStage m_uiStage;

    public UIStage UIStage
    {
        get { return m_uiStage; }
    }

    private UIFade m_uiFade;

    public UIFade UIFade
    {
        get { return m_uiFade; }
    }

    private UIGame m_uiGame;

    public UIGame UIGame
    {
        get { return m_uiGame; }
    }

    private UIPause m_uiPause;

    public UIPause UIPause
    {
        get { return m_uiPause; }
    }

    private UIExit m_uiExit;

    public UIExit UIExit
    {
        get { return m_uiExit; }
    }

    private UIGameService m_uiGameService;

    public UIGameService UIGameService
    {
        get { return m_uiGameService; }
    }

    private UIClear m_uiClear;

    public UIClear UIClear
    {
        get { return m_uiClear; }
    }

    private UIFail m_uiFail;

    public UIFail UIFail
    {
        get { return m_uiFail; }
    }

    private UIRate m_uiRate;

    public UIRate UIRate
    {
        get { return m_uiRate; }
    }

    private Transform m_uiRoot;

    /// <summary>
    /// Sorted highest depth first in Initialize; UIFade is not in it, so it never sees back
    /// presses.
    /// </summary>
    private List<IUI> m_uiList;


    private Animator m_mainCameraAnimator;

    private Object m_backPressedLock;

    override public void Initialize()
    {
        m_uiList = new List<IUI>();

        m_uiRoot = GameObject.Find("UI Root").transform;

        m_uiTitle = m_uiRoot.Find("UITitle").GetComponent<UITitle>();
        // Only the title panel is initialized eagerly here.
        m_uiTitle.Initialize();
        m_uiList.Add(m_uiTitle);

        m_uiStage = m_uiRoot.Find("UIStage").GetComponent<UIStage>();
        m_uiList.Add(m_uiStage);

        m_uiFade = m_uiRoot.Find("UIFade").GetComponent<UIFade>();

        m_uiGame = m_uiRoot.Find("UIGame").GetComponent<UIGame>();
        m_uiList.Add(m_uiGame);

        m_uiClear = m_uiRoot.Find("UICleared").GetComponent<UIClear>();
        m_uiList.Add(m_uiClear);

        m_uiFail = m_uiRoot.Find("UIFailed").GetComponent<UIFail>();
        m_uiList.Add(m_uiFail);

        
        
        m_uiPause = m_uiRoot.Find("UIPause").GetComponent<UIPause>();
        m_uiList.Add(m_uiPause);

        m_uiExit = m_uiRoot.Find("UIExit").GetComponent<UIExit>();
        m_uiList.Add(m_uiExit);

        m_uiRate = m_uiRoot.Find("UIRate").GetComponent<UIRate>();
        m_uiList.Add(m_uiRate);

        m_uiGameService = m_uiRoot.Find("UIGameService").GetComponent<UIGameService>();
        m_uiList.Add(m_uiGameService);


        // y minus x orders depths descending: depths 3 and 7 sort as 7 then 3, so the
        // highest-depth panel is asked first.
        m_uiList.Sort((IUI x, IUI y) => {
            return y.GetDepth() - x.GetDepth();
        });

        PelbeLor.SystemManager.Instance.SetOnBackPressCallback(OnBackPressed);
        PelbeLor.SystemManager.Instance.SetOnApplicationPauseCallback(OnApplicationPauseCallback);

        m_mainCameraAnimator = GameObject.Find("Main Camera").GetComponent<Animator>();
    }
	
    public void OnBackPressed()
    {
        foreach(IUI item in m_uiList)
        {
            if(item.OnBackPressed())
            {
                return;
            }
        }

        // Reached only when no panel consumed the press.
        if(UIManager.Instance.UITitle.IsActive())
        {
            m_uiExit.Open();
        }
    }

    public void OnApplicationPauseCallback(bool pauseStatus)
    {
        // The pause status argument is not consulted; the game is paused whenever it is in play
        // and neither result panel is showing.
        if (GameManager.Instance.GetState() == GameManager.State.kGame && !UIClear.IsActive() && !UIFail.IsActive())
        {
            GameManager.Instance.Pause();
        }
    }

    public void Message(string msg)
    {
        UILabel label = GameObject.Find("Msg/Label").GetComponent<UILabel>();
        label.text = msg;

        TweenAlpha tweenAlpha = GameObject.Find("Msg").GetComponent<TweenAlpha>();
        // Rewinding first restarts the fade even if a previous message is still animating.
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
    }

    public void ShakeCameraAction()
    {
        m_mainCameraAnimator.Play("Camera_Quake");
    }

    public void DefaultCameraAction()
    {
        m_mainCameraAnimator.Play("Camera_Default");
    }
}
