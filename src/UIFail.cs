/*
 * Stage-fail screen that works like the clear screen. Open closes the exit and pause popups,
 * requests an interstitial and the bottom banner, then shows the stage label. Close hides the
 * screen and the banner, deletes the stage and its death effect and returns the game to the wait
 * state. Retry restarts the stage and back stops it; both are ignored while an interstitial is on
 * screen.
 */
using UnityEngine;
using PelbeLor.Library.Unity;
using PelbeLor;

public class UIFail : UIBase
{
    private UILabel m_lbStage;
    private UILabel m_lbFail;
    
    public override void Close()
    {
        // The screen is hidden before the banner call, since HideAdMobBanner skips hiding while
        // the fail screen is active.
        gameObject.SetActive(false);
        DRABEROAdManager.Instance.HideAdMobBanner();
        GameManager.Instance.DeleteStage();
        GameManager.Instance.DeleteDieEffect();
        GameManager.Instance.ChangeState(GameManager.State.kWait);
    }
    public override void Initialize()
    {
        m_lbStage = transform.Find("LbStage").GetComponent<UILabel>();
    }
    public void Open(int stage)
    {
        checkInitialize();

        if (UIManager.Instance.UIExit.IsActive())
        {
            UIManager.Instance.UIExit.ObjectSet(false);
        }
        if (UIManager.Instance.UIPause.IsActive())
        {
            UIManager.Instance.UIPause.ObjectSet(false);
        }

        // Unlike the clear screen, every failure requests an interstitial; the ad manager's stage,
        // count and time checks still decide whether one shows.
        DRABEROAdManager.Instance.ShowAdMobInterstisial();
        DRABEROAdManager.Instance.ShowAdMobBanner();
        
        gameObject.SetActive(true);
        m_lbStage.text = @"STAGE" + stage;
    }
    public void OnClickRetry()
    {
        if (GameManager.Instance.isAdWait)
        {
            return;
        }

        Close();
        GameManager.Instance.Restart();
    }
    public void OnClickBackStage()
    {
        if (GameManager.Instance.isAdWait)
        {
            return;
        }

        Close();
        GameManager.Instance.Stop();
    }
    /// <summary>
    /// Depth 2 puts this screen above the game bar, which stays open under it, so back leaves
    /// the stage instead of pausing it.
    /// </summary>
    public override int GetDepth()
    {
        return 2;
    }
    /// <summary>
    /// Returns true only when the screen was open and back was handled by leaving the stage.
    /// </summary>
    public override bool OnBackPressed()
    {
        if (IsActive())
        {
            OnClickBackStage();
            return true;
        }

        return false;
    }
}
