using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartManagerLoadsTitleOnItsSecondFrame()
	{
		Host.NewGame();
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.NotNull(SaveData.instance);
		Assert.NotNull(MainManager.instance);
	}
}
