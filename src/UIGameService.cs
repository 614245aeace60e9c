/*
 * A dialog offering the platform's game service. Initialize labels it and loads leaderboard and
 * achievement icons for Google Play on Android, or for Game Center on any other platform. Open
 * shows it with an ad banner, and Close hides it and swaps the banner for an interstitial ad. The
 * two buttons hand off to GameServiceManager, which starts a sign-in first when not connected.
 */
using UnityEngine;

public class UIGameService : UIBase
{
   override public void Initialize()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            transform.Find("LbTitle").GetComponent<UILabel>().text = "Google Play Game Service";
            UI2DSprite leaderboardSprite = transform.Find("BtLeaderboards/Icon").GetComponent<UI2DSprite>();
            leaderboardSprite.sprite2D = Resources.Load<Sprite>("google_leaderboard");
            UI2DSprite acheievementSprite = transform.Find("BtAchievements/Icon").GetComponent<UI2DSprite>();
            acheievementSprite.sprite2D = Resources.Load<Sprite>("google_acheivement");
            // Resizing after the sprite swap sizes each icon to its new sprite's native pixel
            // dimensions.
            leaderboardSprite.MakePixelPerfect();
            acheievementSprite.MakePixelPerfect();
        }
        else
        {
            transform.Find("LbTitle").GetComponent<UILabel>().text = "Game Center";
            UI2DSprite leaderboardSprite = transform.Find("BtLeaderboards/Icon").GetComponent<UI2DSprite>();
            leaderboardSprite.sprite2D = Resources.Load<Sprite>("gamecenter_leaderboard");
            UI2DSprite acheievementSprite = transform.Find("BtAchievements/Icon").GetComponent<UI2DSprite>();
            acheievementSprite.sprite2D = Resources.Load<Sprite>("gamecenter_acheievement");
            leaderboardSprite.MakePixelPerfect();
            acheievementSprite.MakePixelPerfect();
        }
        m_isInitialized = true;
    }

    public void Open()
    {
        checkInitialize();
        gameObject.SetActive(true);
        PelbeLor.DRABEROAdManager.Instance.ShowAdMobBanner();
    }

    public override void Close()
    {
        gameObject.SetActive(false);
        PelbeLor.DRABEROAdManager.Instance.HideAdMobBanner();
        PelbeLor.DRABEROAdManager.Instance.ShowAdMobInterstisial();
    }

    /// <summary>
    /// Bound to the leaderboard button; the sign-in prompt, if any, and the screen itself come from
    /// GameServiceManager.
    /// </summary>
    public void OnClickBtLeaderboard()
    {
        PelbeLor.GameServiceManager.Instance.ShowLeaderBoardsUI();
    }

    public void OnClickBtAcheievement()
    {
        PelbeLor.GameServiceManager.Instance.ShowAchivmentsUI();
    }


}
