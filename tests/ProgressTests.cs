/*
 * Checks that a stage cleared before a non-fresh restart is still reported as cleared afterward.
 */
using Xunit;

public class ProgressTests
{
	[Fact]
	public void ClearedStageIsReadBackByTheNextStart()
	{
		Player.Start();
		UserManager.Instance.ClearStage(1);

		Player.Start(fresh: false);

		Assert.True(UserManager.Instance.IsClearStage(1));
		Assert.Equal(1, UserManager.Instance.LastClearStage());
	}
}
