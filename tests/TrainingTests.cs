/*
 * Exercises the Training Grounds through hero panels and the TrainingScript screen. Owned adds a
 * random hero to the tavern list, and Panel opens that hero's panel under the Canvas, so
 * ClickTrain runs as it would in play. Static training slots, BuilderScript.TrainingLevel and
 * PrimaryData gold carry the state between calls.
 */
using UnityEngine;
using Xunit;

public class TrainingTests
{
	internal static HeroData Owned()
	{
		HeroData h = HeroData.RandomHero(1, false);
		TavernScript.Heroes.Add(h);
		return h;
	}

	// The hero panel of an owned hero, opened as a bed or the Training Grounds open it.
	internal static HeroPanelScript Panel(HeroData h)
	{
		GameObject p = (GameObject)Object.Instantiate(Resources.Load("Characters/CharacterPanelPrefab"));
		p.transform.SetParent(GameObject.Find("Canvas").transform, false);
		p.GetComponent<HeroPanelScript>().SetData(h, -1);
		return p.GetComponent<HeroPanelScript>();
	}

	[Fact]
	public void TwoTraineesEarnTpOverTime()
	{
		Scene.NewGame();
		HeroData a = Owned(), b = Owned();
		PrimaryData.hero1 = a;
		// Training the party's hero1 takes it out of the party.
		Panel(a).ClickTrain();
		Panel(b).ClickTrain();
		Assert.Null(PrimaryData.hero1);
		GameObject tg = Scene.Open("TrainingGroundsPrefab");
		Assert.Equal("TP: 0", Scene.Text(tg, "Frame/HeroPanel/Hero1/textClass"));
		// Two trainees each reach 50% in 1800 s and +1 TP at 3600 s, and the screen shows both.
		EngineLoop.RunFrame(1800f);
		Assert.Equal(a.characterName + ": 50.00% to +1 TP\n\n" + b.characterName + ": 50.00% to +1 TP", Scene.Text(tg, "Frame/InfoPanel/Text"));
		EngineLoop.RunFrame(1800f);
		Assert.Equal("TP: 1", Scene.Text(tg, "Frame/HeroPanel/Hero2/textClass"));
		Assert.Equal(1, a.TP);
	}

	[Fact]
	public void TrainRefusesVisitorsAndAThirdHeroAndOneHeroDoesNotTrain()
	{
		Scene.NewGame();
		HeroData a = Owned(), b = Owned(), c = Owned();
		HeroPanelScript visitor = Panel(c);
		// With tavernObject set, the panel counts as a visitor's, and training is refused.
		visitor.tavernObject = visitor.gameObject;
		visitor.ClickTrain();
		Assert.Equal("Recruit this Hero first!", Scene.Dialogs()[0]);
		Panel(a).ClickTrain();
		// Alone, a makes no progress. Once two heroes train, a third is refused and stays
		// untrained.
		Scene.Frames(3);
		Assert.Equal(0f, a.percentToTP);
		Panel(b).ClickTrain();
		Panel(c).ClickTrain();
		Assert.False(c.training);
		Assert.Equal("The Training Grounds are full!", Scene.Dialogs()[0]);
	}

	[Theory]
	[InlineData(true, "CharacterPanelPrefab(Clone)")]
	[InlineData(false, "TavernPrefab(Clone)")]
	public void ClickHeroOpensItsPanelOrTheTavernWhenEmpty(bool filled, string opened)
	{
		Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		HeroData a = Owned();
		if (filled)
			TrainingScript.SetHero(a, 2);
		// ClickHero closes the grounds within a frame. It opens the hero's panel for a filled
		// slot, or the tavern for an empty one.
		Scene.Open("TrainingGroundsPrefab").GetComponent<TrainingScript>().ClickHero(2);
		Scene.Frames(1);
		Assert.Null(GameObject.Find("TrainingGroundsPrefab(Clone)"));
		GameObject o = Scene.Find(opened);
		if (filled)
			Assert.Equal(a.ClassName(), Scene.Text(o, "Frame/textClass"));
	}

	[Fact]
	public void UpgradeNeedsItsGoldAndShortensTheTime()
	{
		GameObject canvas = Scene.NewGame();
		GameObject tg = Scene.Open("TrainingGroundsPrefab");
		// The cost 1,399,680 shows as 1.40M. One gold short leaves level 1; the exact amount
		// leaves 0 gold, level 2 and one TP per 2863 s.
		Assert.Equal("Upgrade: 1.40M", Scene.Text(tg, "UpgradeButton/Text"));
		PrimaryData._gold = new IdleNumber(1399679);
		tg.GetComponent<TrainingScript>().ClickUpgrade();
		Assert.Equal(1, BuilderScript.TrainingLevel);
		PrimaryData._gold = new IdleNumber(1399680);
		tg.GetComponent<TrainingScript>().ClickUpgrade();
		Scene.Frames(1);
		Assert.Equal("0", Scene.Text(canvas, "ResourcePanel/textGold"));
		tg = Scene.Open("TrainingGroundsPrefab");
		Assert.Equal("Training Grounds, Lvl. 2", Scene.Text(tg, "Frame/TextTitle"));
		Assert.Equal("Currently earning TP/2863s.", Scene.Text(tg, "Frame/TextRate"));
	}

	[Fact]
	public void HelpExplainsAndCloseAnimatesOnce()
	{
		Scene.NewGame();
		GameObject tg = Scene.Open("TrainingGroundsPrefab");
		tg.GetComponent<TrainingScript>().ClickHelp();
		Assert.StartsWith("By assigning 2 Heroes", Scene.Dialogs()[0]);
		tg.GetComponent<TrainingScript>().ClickClose();
		tg.GetComponent<TrainingScript>().ClickClose();
		// The second close adds no animator trigger, and objectClicked clears at once even though
		// the screen lasts one more frame.
		Assert.Single(tg.GetComponent<Animator>().triggers);
		Assert.False(TownScript.objectClicked);
		Scene.Frames(1);
		Assert.Null(GameObject.Find("TrainingGroundsPrefab(Clone)"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void RemovedTraineeJoinsThePartyOnlyUnderTimeline7(bool t7)
	{
		GameObject canvas = Scene.NewGame();
		if (t7)
			AlternateTimeline.timelineA = new AlternateTimeline(7);
		PrimaryData.hero1 = Owned();
		HeroData a = Owned();
		Panel(a).ClickTrain();
		// A second click toggles training off and empties slot 1. Only under timeline 7 does the
		// hero then join the party, taking hero2 behind the existing hero1.
		Panel(a).ClickTrain();
		Assert.False(a.training);
		Assert.Null(TrainingScript.hero1);
		Assert.Equal(t7 ? a : null, PrimaryData.hero2);
		Assert.Equal(t7 ? a.ClassName() : "", Scene.Text(canvas, "PartyPanel/Slot2/textClass"));
	}
}
