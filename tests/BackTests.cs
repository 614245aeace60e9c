/*
 * Checks the back key, app backgrounding and pause through the Player harness. The pause screen
 * freezes the stage and the block, and back resumes them. Backgrounding pauses only a stage in
 * play that has no result screen, and back climbs to the title before it opens the exit dialog. It
 * also covers the game service screen's sign-in flow and SystemManager's pause, resume and back
 * callbacks, read from the printed show lines and the live objects.
 */
using System.Collections.Generic;
using PelbeLor;
using UnityEngine;
using Xunit;

public class BackTests
{
	[Fact]
	public void BackAndBackgroundPauseThePlayAndBackOrResumeContinue()
	{
		Player.Start();
		Player.Play(2);

		string paused = Player.Run("back", "show");
		Assert.Contains("screen UIPause", paused);
		Assert.Contains("state kPause", paused);
		Assert.Contains("ads showing: bottom banner", paused);
		// The stage's y and the block's position are sampled so that a second of waiting can prove
		// both stand still while paused.
		Transform stage = Player.Find<Stage>().transform;
		Vector3 block = Player.Find<Block1>().transform.position;
		float y = stage.position.y;
		Player.Run("wait 1");
		Assert.Equal(y, stage.position.y);
		Assert.Equal(block, Player.Find<Block1>().transform.position);

		// The short wait after the second back lets the scroll run, so the stage's y drops below
		// the paused value.
		string resumed = Player.Run("back", "wait 0.1", "show");
		Assert.Contains("state kGame", resumed);
		Assert.DoesNotContain("screen UIPause", resumed);
		Assert.Contains("ads showing: none", resumed);
		Assert.True(stage.position.y < y);

		// Backgrounding ends the analytics session and foregrounding starts a new one, and the
		// stage comes back paused.
		string background = Player.Run("background", "foreground", "show");
		Assert.Contains("[igaworks] session end", background);
		Assert.Contains("[igaworks] session start", background);
		Assert.Contains("state kPause", background);
		Assert.Contains("state kGame", Player.Run("click UIPause OnClickBtResume", "show"));
		Assert.Contains("state kPause", Player.Run("click UIGame OnClickBtPause", "show"));
	}

	[Fact]
	public void PauseDuringTheOpeningFadeStartsThePlayPaused()
	{
		Player.Start();
		// Back at 0.5 s falls inside the 2 s opening fade; the remaining 1.5 s finishes the fade
		// and play begins in kPause.
		Player.Run("click UITitle OnClickBtStart", "click UIStage/BtStage1 OnClickBt", "wait 0.5", "back");

		Assert.Contains("state kPause", Player.Run("wait 1.5", "show"));
	}

	[Fact]
	public void AppPauseOnlyPausesAStageInPlayWithNoResultScreen()
	{
		Player.Start();
		// On the title, backgrounding pauses nothing.
		Assert.DoesNotContain("kPause", Player.Run("background", "foreground", "show"));

		Player.Play(1);
		Player.Run("wait 3");
		Assert.Contains("screen UIFailed", Player.Run("show"));
		// The state is forced back to kGame with the failed screen still up, so what holds the
		// pause off is the result screen rather than the state.
		GameManager.Instance.ChangeState(GameManager.State.kGame);

		string show = Player.Run("background", "show");
		Assert.DoesNotContain("screen UIPause", show);
	}

	[Fact]
	public void BackOnTheTitleOpensTheExitDialogWhoseExitQuits()
	{
		Player.Start();

		string exit = Player.Run("back", "show");
		Assert.Contains("screen UIExit", exit);
		// The exit dialog brings both the bottom and the middle banner, and resume removes both.
		Assert.Contains("ads showing: bottom banner, middle banner", exit);

		string resumed = Player.Run("click UIExit OnClickBtResume", "show");
		Assert.DoesNotContain("screen UIExit", resumed);
		Assert.Contains("ads showing: none", resumed);

		// Back opens the dialog again and the exit click quits; the two commands must not both
		// report true.
		Assert.False(Program.Run("back") && Program.Run("click UIExit OnClickBtExit"));
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void BackGoesToTheTopScreenAndOpensTheExitDialogOnlyOnTheTitle()
	{
		Player.Start();

		// From the stage select, back goes to the title without the exit dialog, just as back on
		// the service screen closes that screen.
		string stageSelect = Player.Run("click UITitle OnClickBtStart", "back", "show");
		Assert.Contains("screen UITitle", stageSelect);
		Assert.DoesNotContain("UIExit", stageSelect);

		string service = Player.Run("click UITitle OnClickBtGameService", "back", "show");
		Assert.DoesNotContain("UIGameService", service);
		Assert.DoesNotContain("UIExit", service);

		Player.Play(1);
		// Back on a result screen returns to the stage select.
		string result = Player.Run("wait 3", "back", "show");
		Assert.Contains("screen UIStage", result);
		Assert.DoesNotContain("UIExit", result);
	}

	[Fact]
	public void GameServiceScreenShowsThePlatformAndOpensTheServiceScreens()
	{
		Player.Start();

		string open = Player.Run("click UITitle OnClickBtGameService", "show");
		Assert.Contains("screen UIGameService: Google Play Game Service", open);
		Assert.Contains("ads showing: bottom banner", open);
		Transform service = UIManager.Instance.UIGameService.transform;
		// Both icons are the sprites loaded from Resources under those names.
		Assert.Equal(Resources.Load<Sprite>("google_leaderboard"), service.Find("BtLeaderboards/Icon").GetComponent<UI2DSprite>().sprite2D);
		Assert.Equal(Resources.Load<Sprite>("google_acheivement"), service.Find("BtAchievements/Icon").GetComponent<UI2DSprite>().sprite2D);

		Assert.Contains("[social] leaderboard UI", Player.Run("click UIGameService OnClickBtLeaderboard"));
		Assert.Contains("[social] achievements UI", Player.Run("click UIGameService OnClickBtAcheievement"));
		// Signing out, cancelling the sign-in and initialising again make both buttons show
		// nothing.
		Social.localUser.authenticated = false;
		Social.localUser.cancelSignIn = true;
		GameServiceManager.Instance.Initialize();
		string cancelled = Player.Run("click UIGameService OnClickBtLeaderboard", "click UIGameService OnClickBtAcheievement");
		Assert.DoesNotContain("leaderboard UI", cancelled);
		Assert.DoesNotContain("achievements UI", cancelled);
		Social.localUser.cancelSignIn = false;
		// With cancel off, the click signs in, opens its screen exactly once and leaves the
		// service connected. The next click opens its screen without signing in again.
		string signIn = Player.Run("click UIGameService OnClickBtAcheievement");
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(signIn, "achievements UI"));
		Assert.True(GameServiceManager.Instance.isConnected);
		signIn = Player.Run("click UIGameService OnClickBtLeaderboard");
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(signIn, "leaderboard UI"));
		Assert.DoesNotContain("signed in", signIn);

		Assert.Contains("ads showing: none", Player.Run("back", "show"));
	}

	[Fact]
	public void SystemManagerPausesGameTimeAndCallsEachCallbackOnce()
	{
		Player.Start();
		List<string> calls = new List<string>();
		VoidCallback paused = () => calls.Add("pause");
		VoidCallback resumed = () => calls.Add("resume");
		// The pause callback is set twice but is called only once on pause.
		SystemManager.Instance.SetOnUpdatePauseCallback(paused);
		SystemManager.Instance.SetOnUpdatePauseCallback(paused);
		SystemManager.Instance.SetOnUpdateResumeCallback(resumed);

		SystemManager.Instance.Pause();
		Assert.True(SystemManager.Instance.IsPaused);
		// While paused, the frame delta is zero.
		Assert.Equal(0f, Time.deltaTime);
		SystemManager.Instance.Resume();

		Assert.False(SystemManager.Instance.IsPaused);
		Assert.Equal(new[] { "pause", "resume" }, calls);
		// With UIManager's back handler set, back on the title opens the exit dialog.
		SystemManager.Instance.SetOnBackPressCallback(UIManager.Instance.OnBackPressed);
		Assert.Contains("screen UIExit", Player.Run("back", "show"));
	}
}
