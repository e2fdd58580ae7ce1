using Xunit;

public class SmokeTests : GameTest
{
	[Fact]
	public void GameStarts ()
	{
		StartGame ();
		Assert.NotNull (DataCenter.Instance.CurrentProfile);
		Assert.Equal (15, DataCenter.Instance.CurrentShop.gunList.Count);
	}
}
