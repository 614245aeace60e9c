/*
 * Checks startup and the stage-select screen through the Player log. Start must activate the game
 * services, start the ad and analytics SDKs, sign in and load ads without showing them, and score
 * and achievement reports must go through afterward. Scripted clicks then move from the title to
 * the stage select and across its pages.
 */
using PelbeLor;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartShowsTheTitleWithAdsLoadedAndHiddenThenTheStageSelect()
	{
		string start = Player.Start();

		Assert.Contains("[play games] activated", start);
		Assert.Contains("[igaworks] start application", start);
		Assert.Contains("[social] signed in", start);
		Assert.Contains("[ads] bottom banner loaded", start);
		Assert.Contains("[ads] interstitial loaded", start);
		Assert.True(GameServiceManager.Instance.isConnected);
		// Initialize is called again while already connected, and the connection must survive it
		// so the reports that follow are not refused.
		GameServiceManager.Instance.Initialize();
		Assert.True(GameServiceManager.Instance.isConnected);
		GameServiceManager.Instance.SubmitScore(7);
		GameServiceManager.Instance.IncrementAchievement(50f);
		string reports = Player.Take();
		Assert.Contains("[social] score 7 to ", reports);
		Assert.Contains("[social] achievement ", reports);
		Assert.DoesNotContain("refused", reports);
		Assert.NotNull(Player.Find<PurchaseManager>());
		Assert.NotNull(Player.Find<ShareManager>());
		// The UI camera's orthographic size is compared exactly against 1.25.
		Assert.Equal(1.25f, Player.Find<GameMain>().m_uiCamera.orthographicSize);
		string show = Player.Run("show");
		Assert.Contains("screen UITitle", show);
		Assert.Contains("ads showing: none", show);

		show = Player.Run("click UITitle OnClickBtStart", "show");

		Assert.DoesNotContain("screen UITitle", show);
		// The first page must list stages 1 to 25.
		Assert.Contains("screen UIStage: 1 | 2 | 3 | 4 | 5 | 6 | 7 | 8 | 9 | 10 | 11 | 12 | 13 | 14 | 15 | 16 | 17 | 18 | 19 | 20 | 21 | 22 | 23 | 24 | 25", show);
	}

	[Fact]
	public void StageSelectTurnsPagesOneToFourAndBackGoesToTheTitle()
	{
		Player.Start();
		Player.Run("click UITitle OnClickBtStart");

		// Pages hold 25 stages, so page four starts at 76 (1 + 3 × 25); the fourth Next click must
		// not move past it, and in the same way four Prev clicks end on page one.
		Assert.Contains("screen UIStage: 76 |", Player.Run("click UIStage OnClickBtNext", "click UIStage OnClickBtNext", "click UIStage OnClickBtNext", "click UIStage OnClickBtNext", "show"));
		Assert.Contains("screen UIStage: 1 |", Player.Run("click UIStage OnClickBtPrev", "click UIStage OnClickBtPrev", "click UIStage OnClickBtPrev", "click UIStage OnClickBtPrev", "show"));
		string show = Player.Run("click UIStage OnClickBtBack", "show");
		Assert.Contains("screen UITitle", show);
		Assert.DoesNotContain("screen UIStage", show);
	}
}
