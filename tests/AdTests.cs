/*
 * Drives the ad manager, the reward video, the no-ads switch and the bonus share through the
 * Player harness and the AdState ad list. It checks which ads show, how they mute the sound and
 * hold the screens, and what PlayerPrefs keeps across starts. Each test begins with Player.Start,
 * so counters and stored times start as on a new install unless a test restarts with fresh set to
 * false.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using PelbeLor;
using PelbeLor.Library;
using UnityEngine;
using Xunit;

public class AdTests
{
	/// <summary>
	/// Marks stages 1 through last as cleared; a last below 1 clears nothing.
	/// </summary>
	static void clearStages(int last)
	{
		for (int stage = 1; stage <= last; stage++)
		{
			UserManager.Instance.ClearStage(stage);
		}
	}

	/// <summary>
	/// The fresh start wipes PlayerPrefs, so the timestamp has to be written after it. The second
	/// start keeps PlayerPrefs, so the game starts with that stored time of the last interstitial.
	/// </summary>
	static void startWithLastInterstitialSecondsAgo(int seconds)
	{
		Player.Start();
		PlayerPrefs.SetInt("LastAdmobInterstisialTimeAd", Utility.ConvertToUnixTimestamp(System.DateTime.UtcNow.AddSeconds(-seconds)));
		Player.Start(fresh: false);
	}

	[Fact]
	public void EveryThirdResultBringsAnInterstitialThatHoldsTheButtonsUntilClosed()
	{
		Player.Start();
		// Clearing stages 1 to 5 meets the stage condition the second test checks, so only the
		// count of results decides here.
		clearStages(5);
		Player.Play(6);
		// Each wait with no input lets stage 6 end on the failed screen. This gives three results
		// with two retries between them, and the interstitial comes with the third.
		string results = Player.Run("wait 3", "click UIFailed OnClickRetry", "wait 4", "click UIFailed OnClickRetry", "wait 4");
		Assert.Equal(1, System.Text.RegularExpressions.Regex.Matches(results, @"interstitial shown").Count);
		// Banner lines are removed so that the interstitial must be the last ad line printed.
		Assert.EndsWith("[ads] interstitial shown\n", results.Replace("[ads] bottom banner shown\n", ""));
		Assert.Equal(0f, AudioListener.volume);

		// While the interstitial is up, both buttons are swallowed: the failed screen stays and
		// both ads remain listed.
		string held = Player.Run("click UIFailed OnClickRetry", "click UIFailed OnClickBackStage", "show");
		Assert.Contains("screen UIFailed", held);
		Assert.Contains("ads showing: bottom banner, interstitial", held);

		// Closing the ad loads the next interstitial and brings the sound back; only then does
		// retry leave the failed screen.
		Assert.Contains("[ads] interstitial loaded", Player.Run("closead"));
		Assert.Equal(1f, AudioListener.volume);
		string retry = Player.Run("click UIFailed OnClickRetry", "show");
		Assert.DoesNotContain("screen UIFailed", retry);
		Assert.Contains("ads showing: none", retry);
	}

	[Fact]
	public void InterstitialNeedsStageFiveAndMoreThan45SecondsSinceTheLastOneKeptAcrossStarts()
	{
		startWithLastInterstitialSecondsAgo(50);
		clearStages(4);
		// Three requests is the count at which the first test saw an interstitial, yet with only
		// four stages cleared none shows.
		for (int i = 0; i < 3; i++)
		{
			DRABEROAdManager.Instance.ShowAdMobInterstisial();
		}
		Assert.DoesNotContain("interstitial", AdState.Showing);

		// Five stages are cleared but only 30 seconds have passed since the last one, less than
		// the 45 second gap, so still none shows.
		startWithLastInterstitialSecondsAgo(30);
		clearStages(5);
		for (int i = 0; i < 3; i++)
		{
			DRABEROAdManager.Instance.ShowAdMobInterstisial();
		}
		Assert.DoesNotContain("interstitial", AdState.Showing);

		startWithLastInterstitialSecondsAgo(50);
		clearStages(5);
		for (int i = 0; i < 3; i++)
		{
			DRABEROAdManager.Instance.ShowAdMobInterstisial();
		}
		Assert.Contains("interstitial", AdState.Showing);
		// A shown interstitial also sets the game's ad wait flag.
		Assert.True(GameManager.Instance.isAdWait);
	}

	[Fact]
	public void RewardVideoDeliversWhicheverEventComesFirstAndSaysWhenNotReady()
	{
		Player.Start();
		List<bool> results = new List<bool>();

		DRABEROAdManager.Instance.ShowRewardVideo(results.Add);
		Assert.Equal(0f, AudioListener.volume);
		// Close with both flags true still adds a single result, and Close with only the first
		// flag true adds one as well, so each request delivers once.
		RewardBasedVideoAd.Instance.Close(true, true);
		DRABEROAdManager.Instance.ShowRewardVideo(results.Add);
		RewardBasedVideoAd.Instance.Close(true, false);
		Assert.Equal(new[] { true, true }, results);
		Assert.Equal(1f, AudioListener.volume);

		DRABEROAdManager.Instance.ShowRewardVideo(results.Add);
		// A close with both flags false delivers nothing, and the video is loaded again
		// afterwards.
		RewardBasedVideoAd.Instance.Close(false, false);
		Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
		DRABEROAdManager.Instance.ShowRewardVideo(results.Add);
		DRABEROAdManager.Instance.ShowRewardVideo(results.Add);

		// The two requests with no close between them end in the not-ready message and add no
		// result.
		Assert.Contains("msg: AD Not Ready", Player.Run("show"));
		Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
		Assert.Equal(2, results.Count);
	}

	[Fact]
	public void BannerStaysWhileAResultScreenIsUpAndTheMiddleBannerOnlyWithTheExitDialog()
	{
		Player.Start();
		// On the title, with no result screen, the middle banner request shows nothing.
		DRABEROAdManager.Instance.ShowAdMobMiddleBanner();
		Assert.Empty(AdState.Showing);

		Player.Play(1);
		Player.Run("wait 3");
		// Hiding is ignored while the failed screen is up; back then removes the banner.
		DRABEROAdManager.Instance.HideAdMobBanner();
		Assert.Contains("bottom banner", AdState.Showing);

		Player.Run("back");
		Assert.Empty(AdState.Showing);
	}

	[Fact]
	public void NoAdsTurnsAdsOffAndOpensThePaidPagesAgainAtTheNextStart()
	{
		Player.Start();
		Player.Run("click UITitle OnClickBtGameService");
		Assert.Contains("bottom banner", AdState.Showing);
		// Turning no-ads on removes the banner at once. An immediate interstitial request
		// afterwards shows nothing and leaves the volume at 1.
		DRABEROAdManager.Instance.ActivateNoAds();
		Assert.Empty(AdState.Showing);
		DRABEROAdManager.Instance.ShowAdmobIntertitialNow();
		Assert.Empty(AdState.Showing);
		Assert.Equal(1f, AudioListener.volume);

		// A start that keeps PlayerPrefs keeps the no-ads state.
		Player.Start(fresh: false);

		Assert.True(DRABEROAdManager.Instance.IsNoads);
		// Back on the title opens the exit dialog; with no-ads on, its last ads line is none.
		Assert.Equal("ads showing: none", Player.Run("back", "show").Trim().Split('\n')[^1]);
		// Stage 26 is the first stage of page 2, and it starts although no stage has been cleared
		// since the fresh start.
		Assert.Contains("STAGE 26", Player.Run("click UIExit OnClickBtResume", "click UITitle OnClickBtStart", "click UIStage OnClickBtNext", "click UIStage/BtStage1 OnClickBt", "wait 2", "show"));

		// After no-ads is turned off and the game restarts, the flag is off yet stage 26 stays
		// enabled.
		DRABEROAdManager.Instance.DeActiveNoAds();
		Player.Start(fresh: false);
		Assert.False(DRABEROAdManager.Instance.IsNoads);
		Assert.True(GameManager.Instance.IsGameEnable(26));
	}

	[Fact]
	public void OneBonusSharePerHalfHourKeptAcrossStarts()
	{
		Player.Start();
		Assert.True(ShareManager.Instance.IsBonusShareEnable());

		// One share, kept in PlayerPrefs, disables the bonus at the next start; on a fresh start a
		// cancel disables it too.
		ShareManager.Instance.BonusShare(ShareType.kTwitter, "message", null);
		Player.Start(fresh: false);
		Assert.False(ShareManager.Instance.IsBonusShareEnable());

		Player.Start();
		ShareManager.Instance.CancelBonusShare();
		Assert.False(ShareManager.Instance.IsBonusShareEnable());
	}
}
