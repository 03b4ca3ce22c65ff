/*
 * Checks the town's starting state and how frames advance its timers. Scene.NewGame builds the
 * canvas and the intro story; tests then put heroes in the static tavern, nest, party and training
 * slots and run Scene.Frames. Two theories cover IdleNumber's amount and time formatting.
 */
using UnityEngine;
using Xunit;

public class TownTests
{
	[Fact]
	public void NewGameShowsTheIntroStoryAndResources()
	{
		GameObject canvas = Scene.NewGame();
		Assert.Equal("100", Scene.Text(canvas, "ResourcePanel/textGold"));
		Assert.Equal("0", Scene.Text(canvas, "ResourcePanel/textGems"));
		Assert.False(Scene.Active(canvas, "PartyPanel/Slot1/Image"));
		Assert.Equal("", Scene.Text(canvas, "PartyPanel/Slot4/textClass"));
		GameObject story = Scene.Find("StoryPrefab(Clone)");
		Assert.StartsWith("Hah!", Scene.Text(story, "TextFrame/Text"));
		Assert.True(StoryScript.IntroStoryShown);
	}

	[Fact]
	public void FramesCountTimersRecoveryAndTrainingDown()
	{
		GameObject canvas = Scene.NewGame();
		// These are the recovery times: bed is a tavern hero at 30 s, guest a party hero at 100 s,
		// and a and b are trainees at 0. After 60 s, the tavern timer goes 100→40, and the factory
		// timer and bed both stop at 0. The guest goes 100→40, and each trainee gains 60/3600 of a
		// TP.
		HeroData bed = Hero(30f), guest = Hero(100f), a = Hero(0f), b = Hero(0f);
		TavernScript.Heroes.Add(bed);
		NestScript.Heroes.AddRange(new[] { a, b });
		PrimaryData.hero1 = guest;
		TownScript.SetHero(guest, 1);
		TrainingScript.SetHero(a, 1);
		TrainingScript.SetHero(b, 2);
		TavernScript.secondsToNewHeroes = 100f;
		FactoryScript.secondsToNewHeroes = 20f;
		Scene.Frames(60f);
		Assert.Equal(40f, TavernScript.secondsToNewHeroes, 3);
		Assert.Equal(0f, FactoryScript.secondsToNewHeroes);
		Assert.Equal(0f, bed.secondsToRecover);
		Assert.Equal(40f, guest.secondsToRecover, 3);
		Assert.Equal(60f / 3600f, a.percentToTP, 5);
		Assert.Equal(a.percentToTP, b.percentToTP);
		Assert.Equal(guest.ClassName(), Scene.Text(canvas, "PartyPanel/Slot1/textClass"));
	}

	[Fact]
	public void OneTraineeAloneGainsNothing()
	{
		Scene.NewGame();
		HeroData a = Hero(0f);
		TavernScript.Heroes.Add(a);
		TrainingScript.SetHero(a, 1);
		// A lone trainee gains neither TP nor progress, even over a full hour.
		Scene.Frames(3600f);
		Assert.Equal(0, a.TP);
		Assert.Equal(0f, a.percentToTP);
	}

	[Fact]
	public void AfterTheTavernTutorialOnlyTheMapCanBeClicked()
	{
		GameObject canvas = Scene.NewGame();
		// Recruiting the visitor and closing the tavern starts the Map tutorial, during which
		// other buildings won't open. Tapping the Map removes the prompt within a second and
		// unblocks them.
		GameObject tavern = Scene.Open("TavernPrefab");
		tavern.GetComponent<TavernScript>().ClickVisitingHero(1);
		EngineLoop.RunFrame(0f);
		Scene.Find("CharacterPanelPrefab(Clone)").GetComponent<HeroPanelScript>().ClickRecruit();
		Assert.Single(TavernScript.Heroes);
		tavern.GetComponent<TavernScript>().Close();
		EngineLoop.RunFrame(0f);
		Assert.Contains("tap the Map", Scene.Text(Scene.Find("SpeakerTextPrefab(Clone)"), "Text"));
		Assert.Null(Scene.Open("ForestPrefab"));
		Assert.Null(Scene.Open("TrainingGroundsPrefab"));

		canvas.GetComponent<TownScript>().ClickMap();
		Scene.Frames(1f);
		Assert.Null(GameObject.Find("SpeakerTextPrefab(Clone)"));
		Assert.NotNull(Scene.Open("ForestPrefab"));
	}

	[Theory]
	[InlineData(999.7, "999")]
	[InlineData(1500, "1.50K")]
	[InlineData(1399680, "1.40M")]
	[InlineData(7e12, "7.00T")]
	[InlineData(1.5e15, "1.50e15")]
	public void AmountsAreShortened(double amount, string text)
	{
		// Amounts under 1000 are truncated (999.7 shows 999), 1399680 rounds to 1.40M, and 1.5e15
		// switches to e-notation.
		Assert.Equal(text, new IdleNumber(amount).StringVersionC());
	}

	[Theory]
	[InlineData(59f, "0:59")]
	[InlineData(1800f, "30:00")]
	[InlineData(3725f, "1:02:05")]
	public void TimersShowMinutesOrHours(float seconds, string text)
	{
		// Under an hour the format is m:ss; from an hour on it is h:mm:ss, so 3725 s is 1 h 2 min
		// 5 s.
		Assert.Equal(text, IdleNumber.FormatTimeB(seconds));
	}

	static HeroData Hero(float recovery)
	{
		// The hero is not added to any list; callers place it.
		HeroData h = HeroData.RandomHero(1, false);
		h.secondsToRecover = recovery;
		return h;
	}
}
