/*
 * Times a UIFade fade-in and fade-out against the engine clock. The in callback fires between 0.2
 * and 0.3 s with the cover fully opaque, only it has fired at 0.8 s while the message shows, and
 * by 1.1 s, past the 1 s of all three durations, the out callback has run and the fade is
 * deactivated.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FadeTests
{
	[Fact]
	public void InCallbackRunsAtFullCoverAndOutCallbackAtTheEnd()
	{
		Player.Start();
		UIFade fade = UIManager.Instance.UIFade;
		UI2DSprite cover = fade.transform.Find("Fade").GetComponent<UI2DSprite>();
		List<string> calls = new List<string>();

		fade.DoFadeInOut(new Color(1, 0, 0), new Color(0, 0, 1), 0.25f, () => calls.Add("in " + cover.alpha), 0.25f, () => calls.Add("out"), 0.5f, "Hi");
		EngineHost.Run(0.2f);
		Assert.Empty(calls);
		EngineHost.Run(0.1f);
		Assert.Single(calls);
		Assert.True(cover.alpha >= 1f);
		EngineHost.Run(0.5f);
		Assert.Single(calls);
		Assert.Equal("Hi", fade.transform.Find("Fade/LbMessage").GetComponent<UILabel>().text);
		EngineHost.Run(0.3f);

		Assert.Equal("out", calls[1]);
		Assert.False(fade.gameObject.activeSelf);
	}
}
