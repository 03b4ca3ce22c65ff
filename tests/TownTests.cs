using UnityEngine;
using Xunit;

public class TownTests
{
	[Fact]
	public void NewGameShowsTheIntroStoryAndResources()
	{
		GameObject canvas = Scene.NewGame();
		Assert.Equal("100", Scene.Text(canvas, "ResourcePanel/textGold"));
		GameObject story = Scene.Find("StoryPrefab(Clone)");
		Assert.StartsWith("Hah!", Scene.Text(story, "TextFrame/Text"));
		Assert.True(StoryScript.IntroStoryShown);
	}
}
