/*
 * Plays stages through the Player harness and checks the stage start, the page lock, holding and
 * scrolling, the block's bounce limits and the shadow's life. It reads both the printed show lines
 * and the scene objects. Every test starts fresh, so attempts and cleared stages begin at zero.
 */
using System.Linq;
using PelbeLor;
using UnityEngine;
using Xunit;

public class PlayTests
{
	[Fact]
	public void StageButtonCountsAnAttemptFadesInBuildsTheStageAndPlays()
	{
		Player.Start();
		// Before the fade ends, the stage button has played its sound and the fade shows the
		// level, with the stage select gone.
		string fade = Player.Run("click UITitle OnClickBtStart", "click UIStage/BtStage1 OnClickBt", "show");
		Assert.Contains("[sound] Fx3", fade);
		Assert.Contains("screen UIFade: Level 1", fade);
		Assert.DoesNotContain("screen UIStage", fade);

		string show = Player.Run("wait 2", "show");

		// The first attempt counts as 1, and the bar and background colours come from settings[0],
		// the entry for stage 1.
		Assert.Contains("screen UIGame: Total Attempts : 1 | STAGE 1", show);
		Assert.Contains("state kGame, stage 1", show);
		Color bar = GameManager.Instance.settings[0].barColor;
		Assert.Equal(bar, Player.Find<Block1>().GetComponent<SpriteRenderer>().color);
		Assert.Equal(bar, GameObject.Find("box").GetComponent<SpriteRenderer>().color);
		Assert.Equal(bar, GameObject.Find("GoalLine(Clone)").GetComponent<SpriteRenderer>().color);
		Assert.Equal(bar, GameObject.Find("LbTutorial").GetComponent<TextMesh>().color);
		Assert.Equal(GameManager.Instance.settings[0].bgColor, Camera.main.backgroundColor);
		Assert.True(TouchManager.Instance.isTouchEnabled);
	}

	[Fact]
	public void LockedStageShowsTheMessageAndTheStageSelectAtTheNextUnplayedPage()
	{
		Player.Start();
		for (int stage = 1; stage <= 25; stage++)
		{
			UserManager.Instance.ClearStage(stage);
		}
		// Stage 26 is the first on page 2, and clearing 1 to 25 does not open it, so the message
		// shows and no stage is built.
		string show = Player.Run("click UITitle OnClickBtStart", "click UIStage OnClickBtNext", "click UIStage/BtStage1 OnClickBt", "show");

		Assert.Contains("msg: The stage needs to be opened.", show);
		Assert.Contains("screen UIStage: 26 |", show);
		Assert.Null(Player.Find<Stage>());

		// With every stage cleared the next unplayed page would be 5; it is pulled back to 4.
		for (int stage = 26; stage <= 100; stage++)
		{
			UserManager.Instance.ClearStage(stage);
		}
		// Pages hold 25 stages, so page 4 starts at stage 76.
		Assert.Contains("screen UIStage: 76 |", Player.Run("click UIStage/BtStage1 OnClickBt", "show"));
	}

	[Fact]
	public void HoldingStopsTheScrollAndReleasingResumesIt()
	{
		Player.Start();
		Player.Play(1);
		Transform stage = Player.Find<Stage>().transform;
		Transform box = GameObject.Find("box").transform;
		float boxAngle = box.eulerAngles.z;

		// The stage's y is read after the press, so the 1.1 s wait must leave it unchanged.
		string held = Player.Run("press");
		float y = stage.position.y;
		held += Player.Run("wait 1.1");

		Assert.Equal(y, stage.position.y);
		Assert.Contains("[animation] Character Character_Stop7", held);
		// While the hold lasts, the box turns and shadows are spawned.
		Assert.NotEqual(boxAngle, box.eulerAngles.z);
		Assert.NotEmpty(Object.FindObjectsOfType<Shadow>());
		Assert.Contains("[animation] Character Character_End7", Player.Run("release", "wait 0.1"));
		// After release the scroll resumes and the stage moves down.
		Assert.True(stage.position.y < y);
	}

	[Fact]
	public void BlockBouncesWithinTheScreenEdges()
	{
		Player.Start();
		Player.Play(1);
		Block1 block = Player.Find<Block1>();
		// The edge is 750/1334 of 5 world units, about 2.811, less GetWidth()/200; a width of 100
		// gives about 2.311.
		float edge = 750f / 1334f * 5f - block.GetWidth() / 200f;
		// Because both start at 0, the 200 frames must reach each side, and match the edge to
		// three decimals.
		float lowest = 0, highest = 0;
		for (int i = 0; i < 200; i++)
		{
			EngineHost.Frame();
			lowest = System.Math.Min(lowest, block.transform.position.x);
			highest = System.Math.Max(highest, block.transform.position.x);
		}
		Assert.Equal(-edge, lowest, 3);
		Assert.Equal(edge, highest, 3);
	}

	[Fact]
	public void ShadowFadesAndShrinksOverItsLife()
	{
		Player.Start();
		Player.Play(1);
		Shadow[] before = Object.FindObjectsOfType<Shadow>();
		Shadow shadow;
		do
		{
			EngineHost.Frame();
			// The last shadow counts as new only once it is absent from the first list, which
			// fixes its start time.
			shadow = Object.FindObjectsOfType<Shadow>().Last();
		}
		while (before.Contains(shadow));
		EngineHost.Run(0.375f);

		// At 0.375 s both the alpha and the x scale sit near 0.5, and 0.4 s later the shadow is
		// destroyed, which Unity's null comparison reports.
		Assert.InRange(shadow.GetComponent<SpriteRenderer>().color.a, 0.45f, 0.55f);
		Assert.InRange(shadow.transform.localScale.x, 0.45f, 0.55f);
		EngineHost.Run(0.4f);
		Assert.True(shadow == null);
	}
}
