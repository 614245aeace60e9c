/*
 * Drives the game through failure, clear and rate-dialog flows, then asserts on the text log that
 * the Player helpers return and on objects in the scene. Each test calls Player.Start, usually
 * enters a stage with Player.Play, and then issues scripted wait, click, press and show commands
 * in order. Because every command advances the same running scene, each assertion depends on the
 * commands issued before it. Some tests call GameManager, UserManager and SoundManager directly to
 * check counting rules without going through the UI.
 */
using UnityEngine;
using Xunit;

public class ResultTests
{
	[Fact]
	public void BlockHitFailsAndRetryPlaysTheStageAgain()
	{
		Player.Start();
		Player.Play(1);

		// With no input for three seconds the run ends in failure, and show appends the current
		// screens, state and ad status to the same log.
		string fail = Player.Run("wait 3", "show");

		Assert.Contains("[animation] Main Camera Camera_Quake", fail);
		Assert.Contains("[device] vibrate", fail);
		Assert.Contains("[sound] Fx4", fail);
		Assert.Contains("screen UIFailed: STAGE1", fail);
		Assert.Contains("state kDie", fail);
		Assert.Contains("ads showing: bottom banner", fail);
		Assert.NotNull(GameObject.Find("CharacterDie(Clone)"));

		// Retry must remove the death effect object and start stage 1 again, so the attempt
		// counter reads 2 and exactly one Stage exists.
		string retry = Player.Run("click UIFailed OnClickRetry", "wait 1", "show");

		Assert.Null(GameObject.Find("CharacterDie(Clone)"));
		Assert.Contains("screen UIGame: Total Attempts : 2 | STAGE 1", retry);
		Assert.Contains("state kGame, stage 1", retry);
		Assert.Contains("ads showing: none", retry);
		Assert.Single(Object.FindObjectsOfType<Stage>());

		// UIFailed only comes back after a second failure, so the test waits it out before going
		// back; after that no Stage may remain.
		string back = Player.Run("wait 3", "click UIFailed OnClickBackStage", "wait 0.1", "show");
		Assert.Contains("screen UIStage", back);
		Assert.Null(Player.Find<Stage>());
	}

	[Fact]
	public void VibrationOffLeavesThePhoneStill()
	{
		Player.Start();
		// Vibration is switched off through the VibeEnable preference before play starts, so the
		// fail sound is still logged but vibrate is not.
		PlayerPrefs.SetInt("VibeEnable", 0);
		Player.Play(1);

		string fail = Player.Run("wait 3");

		Assert.Contains("[sound] Fx4", fail);
		Assert.DoesNotContain("vibrate", fail);
	}

	[Fact]
	public void FinishLineClearsSavesReportsAndNextPlaysTheFollowingStage()
	{
		Player.Start();
		Player.Play(1);

		// The HoldThrough log is joined with the show output so that one string holds both the
		// clear effects and the screens that follow.
		string clear = Player.HoldThrough() + Player.Run("show");
		Assert.Contains("[sound] Fx2", clear);
		Assert.Contains("[social] score 1 to YOUR_LEADERBOARD_ID_CLEARED_STAGE", clear);
		Assert.Contains("screen UICleared: STAGE1", clear);
		Assert.DoesNotContain("screen UIGame", clear);
		Assert.Contains("cleared 1", clear);
		Assert.Contains("ads showing: bottom banner", clear);
		Transform character = Player.Find<Character>().transform;
		// The character's height is sampled here and again 1.5 seconds later in kResult; a larger
		// y shows the character is still rising.
		float y = character.position.y;
		Assert.Contains("state kResult", Player.Run("wait 1.5", "show"));
		Assert.True(character.position.y > y);

		string next = Player.Run("click UICleared OnClickNextStage", "wait 2", "show");

		Assert.Contains("screen UIGame: Total Attempts : 1 | STAGE 2", next);
		Assert.Contains("state kGame, stage 2", next);
		// Getting back from stage 2 needs a failure first, which is what brings up UIFailed.
		Assert.Contains("screen UIStage", Player.Run("wait 3", "click UIFailed OnClickBackStage", "show"));
	}

	[Fact]
	public void NextAfterTheLastStageOpensTheStageSelect()
	{
		Player.Start();
		UIManager.Instance.UIStage.Open();
		// Stage 100 is started directly so the last stage is reached without playing through;
		// asking for the next stage must then land on the stage select.
		GameManager.Instance.StartStage(100);
		GameManager.Instance.StartNextStage();

		Assert.Contains("screen UIStage", Player.Run("show"));
	}

	[Fact]
	public void ClearIsCountedOnceHoweverOftenTheFinishLineIsTouched()
	{
		Player.Start();
		Player.Play(1);

		// Two Clear calls in a row must play Fx2 once and record only one cleared stage.
		GameManager.Instance.Clear();
		GameManager.Instance.Clear();

		string output = Player.Take();
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, @"\[sound\] Fx2"));
		Assert.Equal(1, UserManager.Instance.LastClearStage());
	}

	[Fact]
	public void RateDialogOnEveryTenthStageUntilRated()
	{
		Player.Start();
		// Stages 1 to 9 are marked cleared so that clearing stage 10 counts as the tenth clear and
		// brings up the rate dialog.
		for (int stage = 1; stage <= 9; stage++)
		{
			UserManager.Instance.ClearStage(stage);
		}
		Player.Play(10);
		string clear = Player.HoldThrough() + Player.Run("show");
		Assert.Contains("screen UIRate", clear);
		// Answering No does not record a rating, so the dialog shows up again when stage 10 is
		// cleared a second time.
		Assert.Contains("screen UIStage", Player.Run("click UIRate OnClickNo", "click UICleared OnClickBackStage", "show"));

		Player.Run("click UIStage/BtStage10 OnClickBt", "wait 2");
		Player.HoldThrough();
		string yes = Player.Run("click UIRate OnClickYes", "show");
		Assert.Contains("[app] open url", yes);
		Assert.DoesNotContain("screen UIRate", yes);
		// Answering Yes opens a URL and stores the rate key, and with that key set the third clear
		// of stage 10 shows no dialog.
		Assert.True(PlayerPrefs.HasKey(GameManager.m_kRatePrefsKey));

		Player.Run("click UICleared OnClickBackStage", "click UIStage/BtStage10 OnClickBt", "wait 2");
		Assert.DoesNotContain("screen UIRate", Player.HoldThrough() + Player.Run("show"));
	}

	[Fact]
	public void ProgressSurvivesARestartAndAttemptsShowOnUnplayedStages()
	{
		Player.Start();
		Player.Play(1);
		Player.Run("wait 3", "click UIFailed OnClickRetry", "wait 1");
		Player.HoldThrough();

		Player.Start(fresh: false);

		Assert.Contains("attempts 2, cleared 1", Player.Run("show"));
		Assert.Contains("Total Attempts : 3 | STAGE 2", Player.Play(2) + Player.Run("show"));
		GameObject attempts = GameObject.Find("UI Root").transform.Find("UIGame/LbTotalAttempts").gameObject;
		Assert.True(attempts.activeSelf);
		Player.Run("wait 3", "click UIFailed OnClickBackStage", "click UIStage/BtStage1 OnClickBt", "wait 2");
		Assert.False(attempts.activeSelf);
	}

	[Fact]
	public void UserManagerRecordsAFirstClearOnceAndReportsEachMilestoneReached()
	{
		Player.Start();
		// The first clear of stage 30 reports a score of 30 and completes the stage 10 and stage
		// 25 achievements but not the stage 50 one; clearing the same stage again logs nothing.
		UserManager.Instance.ClearStage(30);
		string first = Player.Take();
		UserManager.Instance.ClearStage(30);

		Assert.Empty(Player.Take());
		Assert.Equal(1, UserManager.Instance.LastClearStage());
		Assert.Contains("[social] score 30 to YOUR_LEADERBOARD_ID_CLEARED_STAGE", first);
		Assert.Contains("YOUR_ACHIEVEMENT_ID_STAGE_10 100", first);
		Assert.Contains("YOUR_ACHIEVEMENT_ID_STAGE_25 100", first);
		Assert.DoesNotContain("STAGE_50", first);
		Assert.DoesNotContain("TOTAL_ATTEMPTS", first);

		// One attempt recorded before a clear sends 1 to the total-attempts leaderboard.
		UserManager.Instance.IncreaseAttempts();
		UserManager.Instance.ClearStage(100);
		Assert.Contains("[social] score 1 to YOUR_LEADERBOARD_ID_TOTAL_ATTEMPTS", Player.Take());
	}

	[Fact]
	public void SoundManagerIgnoresAnUnregisteredType()
	{
		Player.Start();

		// Casting 99 to SoundFxType gives an unregistered type; because only the kFx5 line may
		// appear, that call must produce no output.
		SoundManager.Instance.PlayFx((SoundFxType)99);
		SoundManager.Instance.PlayFx(SoundFxType.kFx5);

		Assert.Equal("[sound] Fx5", Player.Take().Trim());
	}
}
