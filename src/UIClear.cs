/*
 * Stage-clear screen. Open closes the exit and pause popups, offers either the rating dialog or an
 * interstitial, shows the bottom banner and labels the stage. Close hides the screen and the
 * banner, deletes the stage and puts the game in the wait state. The buttons ignore clicks while
 * GameManager.isAdWait marks an interstitial on screen.
 */
using UnityEngine;
using PelbeLor.Library.Unity;
using PelbeLor;

public class UIClear : UIBase
{
    private UILabel m_lbStage;
    private UILabel m_lbCleared;

    public override void Initialize()
    {
        m_lbStage = transform.Find("LbStage").GetComponent<UILabel>();
    }
    public override void Close()
    {
        // The screen is hidden before HideAdMobBanner, which refuses to hide while this screen
        // reports itself active.
        gameObject.SetActive(false);
        DRABEROAdManager.Instance.HideAdMobBanner();
        GameManager.Instance.DeleteStage();
        GameManager.Instance.DeleteDieEffect();
        GameManager.Instance.ChangeState(GameManager.State.kWait);
    }
    public void Open(int stage)
    {
        checkInitialize();

        if (UIManager.Instance.UIExit.IsActive())
        {
            UIManager.Instance.UIExit.ObjectSet(false);
        }
        if(UIManager.Instance.UIPause.IsActive())
        {
            UIManager.Instance.UIPause.ObjectSet(false);
        }

        // Every tenth stage with no saved rating shows the rating dialog instead of an
        // interstitial: an unrated stage 20 opens UIRate, while stage 7 tries the interstitial.
        if (GameManager.Instance.GetCurrentStage() != 0 && 
            GameManager.Instance.GetCurrentStage() % 10 == 0 &&
            !UnityEngine.PlayerPrefs.HasKey(GameManager.m_kRatePrefsKey))
        {
            UIManager.Instance.UIRate.Open();
        }
        else
        {
            DRABEROAdManager.Instance.ShowAdMobInterstisial();
        }
        DRABEROAdManager.Instance.ShowAdMobBanner();

        gameObject.SetActive(true);
        // Produces text such as STAGE12, with no space.
        m_lbStage.text = @"STAGE" + stage;
    }
    public void OnClickNextStage()
    {
        if (GameManager.Instance.isAdWait)
        {
            return;
        }

        Close();
        GameManager.Instance.StartNextStage();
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
    public override bool OnBackPressed()
    {
        if (IsActive())
        {
            // Back works like the back button, and true tells the caller it was handled.
            OnClickBackStage();
            return true;
        }

        return false;
    }
}
