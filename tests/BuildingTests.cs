/*
 * Runs the building screens (Tavern, Forest, Graveyard, Factory, Nest) through the scripted scene
 * and checks their texts, panels, timers and saved state after clicks and elapsed time. Each test
 * starts from Scene.NewGame. Most then mark the first tutorials as shown, open a screen prefab,
 * call handlers directly or through SendMessage, and advance time with Scene.Frames or a zero-time
 * EngineLoop.RunFrame. The helpers reach each building's script class by name through reflection,
 * so one test body can cover every building. Game state sits in static fields, so Restart resets
 * them and reloads from the save before persistence is checked.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildingTests
{
	/// <summary>
	/// Callers pass the bare building name, such as "Tavern", and get the clone of
	/// "&lt;name&gt;Prefab" with the first tutorials already marked as shown.
	/// </summary>
	static GameObject Open(string building)
	{
		Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		return Scene.Open(building + "Prefab");
	}

	static Type Script(string building)
	{
		// Looks the type up in the assembly that holds TavernScript. Assembly.GetType returns null
		// for an unknown name, so a misspelt building only fails at the next member access.
		return typeof(TavernScript).Assembly.GetType(building + "Script");
	}

	static HeroData[] Visitors(string building)
	{
		// Empty visitor slots hold null and are dropped here. Length therefore counts only present
		// visitors, and an index into the result is not a slot number once an earlier slot is
		// empty.
		return ((HeroData[])Script(building).GetField("visitingHeroes").GetValue(null)).Where(h => h != null).ToArray();
	}

	static void Unlock(string building)
	{
		// Sets the first public field whose name matches "unlocked" in any letter case. First
		// throws if the script has no such field.
		Script(building).GetFields().First(f => f.Name.ToLower() == "unlocked").SetValue(null, true);
	}

	static HeroData Recovering(int classNum)
	{
		// A hero of the given class with 100 seconds of recovery left, so the tests can see which
		// refresh clears recovery and which leaves it.
		HeroData h = HeroData.RandomHero(1, false);
		h.SetClass(classNum);
		h.secondsToRecover = 100;
		return h;
	}

	// The gem button, then Yes on the confirm dialog it opens.
	static void Confirm(GameObject screen, string handler, string question)
	{
		screen.SendMessage(handler);
		GameObject dialog = Scene.Find("GemConfirmPrefab(Clone)");
		// The question shows the fixed price of 5 gems. The confirm tests set the gem count around
		// that price: 12, 4, 5 and 10.
		Assert.Equal("Spend 5 gems to " + question + "?", Scene.Text(dialog, "Text"));
		dialog.GetComponent<GemConfirmScript>().ClickYes();
		// A zero-second frame lets the Yes click take effect without advancing any countdown,
		// before the dialog is checked to be gone.
		EngineLoop.RunFrame(0f);
		Assert.Null(GameObject.Find("GemConfirmPrefab(Clone)"));
	}

	// A new process on the same save folder.
	static void Restart()
	{
		// The engine's scene and the game's statics are both cleared, so values read after
		// Scene.Start come from the save folder and not from memory.
		EngineLoop.Reset();
		Scene.ResetStatics();
		Scene.Start();
	}

	[Fact]
	public void TavernOpensWithTwoVisitorsEmptyBedsLevelsTitleAndTimer()
	{
		GameObject tavern = Open("Tavern");
		HeroData[] visitors = Visitors("Tavern");
		// At starting levels there are two visitors, so Slot2 is filled and Slot3 is hidden.
		Assert.Equal(2, visitors.Length);
		Assert.Equal(visitors[1].ClassName(), Scene.Text(tavern, "Frame/VisitingHeroPanel/Slot2/textClass"));
		Assert.Equal("Lv. " + visitors[1].Level, Scene.Text(tavern, "Frame/VisitingHeroPanel/Slot2/textLevel"));
		Assert.False(Scene.Active(tavern, "Frame/VisitingHeroPanel/Slot3"));
		Assert.Equal("Beds (0/2)", Scene.Text(tavern, "Frame/textBeds"));
		Assert.Equal("Lv. 1", Scene.Text(tavern, "Frame/DrinkImage/Text"));
		Assert.Equal("Tavern, Lv. 1", Scene.Text(tavern, "Frame/TextTitle"));
		// "30:00" is the 1800-second visitor timer. Sixty seconds of frames take it to "29:00", so
		// the argument to Scene.Frames is elapsed seconds.
		Assert.Equal("30:00", Scene.Text(tavern, "Frame/textNewHeroes"));
		// With no other building unlocked, the left arrow is hidden.
		Assert.False(Scene.Active(tavern, "LeftButton"));
		Scene.Frames(60);
		Assert.Equal("29:00", Scene.Text(tavern, "Frame/textNewHeroes"));
	}

	[Theory]
	[InlineData(3, 2, 4, 3, 4, "Beds (0/3)", "Tavern, Lv. 2")]
	[InlineData(6, 7, 4, 4, 7, "Beds (0/12)", "Tavern, Lv. MAX")]
	public void UpgradesSetVisitorsBedsAndTitle(int stools, int beds, int food, int drinks, int visitors, string bedText, string title)
	{
		Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		// Rows pair the four trait levels with the expected texts. With stools 3 and beds 2 there
		// are 4 visitors and 3 beds at "Lv. 2". With stools 6 and beds 7 there are 7 visitors, 12
		// beds and "Lv. MAX".
		TavernScript.StoolLevel = stools;
		TavernScript.BedQuantityLevel = beds;
		TavernScript.FoodLevel = food;
		TavernScript.DrinkLevel = drinks;
		GameObject tavern = Scene.Open("TavernPrefab");
		Assert.Equal(visitors, Visitors("Tavern").Length);
		// Only the highest slot is checked, the one whose number equals the visitor count.
		Assert.True(Scene.Active(tavern, "Frame/VisitingHeroPanel/Slot" + visitors));
		Assert.Equal("Lv. " + stools, Scene.Text(tavern, "Frame/StoolImage/Text"));
		Assert.Equal(bedText, Scene.Text(tavern, "Frame/textBeds"));
		Assert.Equal(title, Scene.Text(tavern, "Frame/TextTitle"));
	}

	[Fact]
	public void VisitorsStayUntilTheTimerRunsOutThenNewOnesComeNextVisit()
	{
		GameObject tavern = Open("Tavern");
		HeroData first = Visitors("Tavern")[0];
		tavern.GetComponent<TavernScript>().Close();
		// One frame after Close lets the screen go, so the next Open builds a new clone. The
		// visitors are the same objects because the timer has not run out.
		Scene.Frames(1);
		tavern = Scene.Open("TavernPrefab");
		Assert.Same(first, Visitors("Tavern")[0]);
		// 1800 seconds use up the timer. The countdown text empties and the second text announces
		// new heroes, but the visitors are replaced only when the screen is next opened.
		Scene.Frames(1800);
		Assert.Equal("", Scene.Text(tavern, "Frame/textNewHeroes"));
		Assert.Equal("New Heroes Next Visit!", Scene.Text(tavern, "Frame/textNewHeroes (1)"));
		tavern.GetComponent<TavernScript>().Close();
		Scene.Frames(1);
		Scene.Open("TavernPrefab");
		Assert.NotSame(first, Visitors("Tavern")[0]);
		// The replacement on reopening also restarts the timer at the full 1800 seconds.
		Assert.Equal(1800f, TavernScript.secondsToNewHeroes);
	}

	[Fact]
	public void FirstVisitTutorialBlocksClicksUntilAVisitorIsPicked()
	{
		// SetFirstTutorialsTrue is skipped here, so opening the tavern shows its tutorial speaker.
		Scene.NewGame();
		GameObject tavern = Scene.Open("TavernPrefab");
		Assert.StartsWith("Here you'll find visiting Heroes", Scene.Text(Scene.Find("SpeakerTextPrefab(Clone)"), "Text"));
		TavernScript script = tavern.GetComponent<TavernScript>();
		HeroData first = Visitors("Tavern")[0];
		// While the tutorial waits, the ad and Close are ignored: after two frames the same screen
		// and the same first visitor remain.
		script.ClickAd();
		script.Close();
		Scene.Frames(2);
		Assert.Same(tavern, Scene.Find("TavernPrefab(Clone)"));
		Assert.Same(first, Visitors("Tavern")[0]);
		// Picking a visitor is the step the tutorial waits for. It unblocks clicks, records the
		// tutorial as shown and removes the speaker.
		script.ClickVisitingHero(1);
		EngineLoop.RunFrame(0f);
		Assert.False(TavernScript.clickBlocked);
		Assert.True(StoryScript.TutorialsShown[StoryScript.TAVERN_TUTORIAL]);
		Assert.Null(GameObject.Find("SpeakerTextPrefab(Clone)"));
		// Scene.Find used as a bare statement serves as a presence check for the visitor's panel.
		Scene.Find("CharacterPanelPrefab(Clone)");
	}

	[Fact]
	public void PickingAVisitorOpensItsPanelOnlyOnceAndNotForAnEmptyStool()
	{
		GameObject tavern = Open("Tavern");
		TavernScript script = tavern.GetComponent<TavernScript>();
		// Slot 3 is empty when there are two visitors, so clicking it opens nothing.
		script.ClickVisitingHero(3);
		EngineLoop.RunFrame(0f);
		Assert.Null(GameObject.Find("CharacterPanelPrefab(Clone)"));
		// Two clicks before one frame give a single panel, and it is the first click's. Slot 2
		// maps to tavernIndex 1, and its text is that of Visitors[1].
		script.ClickVisitingHero(2);
		script.ClickVisitingHero(1);
		EngineLoop.RunFrame(0f);
		GameObject panel = Scene.Find("CharacterPanelPrefab(Clone)");
		Assert.Equal(Visitors("Tavern")[1].ClassName(), Scene.Text(panel, "Frame/textClass"));
		Assert.True(Scene.Active(panel, "Frame/RecruitButton"));
		Assert.True(Scene.Active(panel, "Frame/OneTimeHireButton"));
		Assert.Equal(1, GameObject.Find("Canvas").transform.Cast<Transform>().Count(t => t.name == panel.name));
		Assert.Equal(1, panel.GetComponent<HeroPanelScript>().tavernIndex);
	}

	[Fact]
	public void FiveGemsBringNewVisitorsAndAreSaved()
	{
		GameObject tavern = Open("Tavern");
		// 12 gems minus the 5-gem price leaves 7. The same 7 is shown in the resource panel and
		// read back from the save after Restart.
		PrimaryData._gems = new IdleNumber(12);
		HeroData first = Visitors("Tavern")[0];
		Confirm(tavern, "ClickGem", "bring new visitors");
		Assert.NotSame(first, Visitors("Tavern")[0]);
		Assert.Equal(2, Visitors("Tavern").Length);
		Assert.Equal("7", Scene.Text(Scene.Find("Canvas"), "ResourcePanel/textGems"));
		Assert.Contains("Thank you!  New Heroes have arrived.", Scene.Dialogs());
		Restart();
		Assert.Equal(7, PrimaryData._gems.toDouble());
	}

	[Theory]
	[InlineData("ClickGem", "bring new visitors")]
	[InlineData("ClickHeroRefreshGem", "let your Heroes recover now")]
	public void TooFewGemsCloseTheTavernAndOpenTheStore(string handler, string question)
	{
		Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		// A recovering tavern hero gives the heroes refresh something to clear, so the assertion
		// on its recovery can detect a wrong charge.
		HeroData hero = Recovering(1);
		TavernScript.Heroes.Add(hero);
		GameObject tavern = Scene.Open("TavernPrefab");
		// 4 gems are one short of the price. The confirmed purchase opens the store, closes the
		// tavern a frame later and leaves the gems, visitors and recovery unchanged.
		PrimaryData._gems = new IdleNumber(4);
		HeroData first = Visitors("Tavern")[0];
		Confirm(tavern, handler, question);
		Scene.Find("IAPStorePrefab(Clone)");
		Scene.Frames(1);
		Assert.Null(GameObject.Find("TavernPrefab(Clone)"));
		Assert.Equal(4, PrimaryData._gems.toDouble());
		Assert.Same(first, Visitors("Tavern")[0]);
		Assert.True(hero.secondsToRecover > 0);
	}

	[Fact]
	public void FiveGemsEndRecoveryAndHideTheRefreshButtons()
	{
		Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		HeroData hero = Recovering(1);
		TavernScript.Heroes.Add(hero);
		GameObject tavern = Scene.Open("TavernPrefab");
		PrimaryData._gems = new IdleNumber(5);
		// Both refresh controls are shown only while a hero recovers. Exactly 5 gems pay for the
		// refresh, which leaves 0 and hides both controls.
		Assert.True(Scene.Active(tavern, "Frame/RefreshHeroesGem"));
		Assert.True(Scene.Active(tavern, "Frame/RefreshHeroesButton"));
		Confirm(tavern, "ClickHeroRefreshGem", "let your Heroes recover now");
		Assert.Equal(0f, hero.secondsToRecover);
		Assert.Equal(0, PrimaryData._gems.toDouble());
		Assert.False(Scene.Active(tavern, "Frame/RefreshHeroesGem"));
		Assert.False(Scene.Active(tavern, "Frame/RefreshHeroesButton"));
		Assert.Contains("Thank you!  Your Heroes have recovered.", Scene.Dialogs());
		Restart();
		Assert.Equal(0f, TavernScript.Heroes[0].secondsToRecover);
		Assert.Equal(0, PrimaryData._gems.toDouble());
	}

	[Fact]
	public void WatchingAnAdGivesNewVisitorsOrRecoveryForFree()
	{
		Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		HeroData hero = Recovering(1);
		TavernScript.Heroes.Add(hero);
		GameObject tavern = Scene.Open("TavernPrefab");
		TavernScript script = tavern.GetComponent<TavernScript>();
		HeroData first = Visitors("Tavern")[0];
		Assert.True(Scene.Active(tavern, "Frame/RefreshVisitorsButton"));
		// The ad refreshes take effect at once, with no confirm dialog and no frame: slot 1's text
		// already shows the new visitor. The gem count stays at the new game's 0.
		script.ClickAd();
		Assert.NotSame(first, Visitors("Tavern")[0]);
		Assert.Equal(Visitors("Tavern")[0].ClassName(), Scene.Text(tavern, "Frame/VisitingHeroPanel/Slot1/textClass"));
		script.ClickHeroAd();
		Assert.Equal(0f, hero.secondsToRecover);
		Assert.False(Scene.Active(tavern, "Frame/RefreshHeroesButton"));
		Assert.Equal(0, PrimaryData._gems.toDouble());
		Restart();
		Assert.Equal(0f, TavernScript.Heroes[0].secondsToRecover);
	}

	[Fact]
	public void HelpExplainsTheTavernAndEachTrait()
	{
		GameObject tavern = Open("Tavern");
		// Each handler opens a text dialog. Scene.Dialogs lists them in opening order, and the
		// titles of the TextPrefab clones under Canvas follow the same order.
		foreach (string handler in new[] { "ClickHelp", "ClickBed", "ClickStool", "ClickFood", "ClickDrink" })
			tavern.SendMessage(handler);
		string[] texts = Scene.Dialogs();
		Assert.Equal(5, texts.Length);
		Assert.StartsWith("The Tavern is where", texts[0]);
		Assert.StartsWith("Beds determine", texts[1]);
		Assert.StartsWith("Stools and Tables determine", texts[2]);
		Assert.StartsWith("Food determines", texts[3]);
		Assert.StartsWith("Drinks determine", texts[4]);
		Assert.Equal(new[] { "The Tavern", "Beds", "Stools & Tables", "Food", "Drinks" }, GameObject.Find("Canvas").transform.Cast<Transform>()
			.Where(t => t.name == "TextPrefab(Clone)").Select(t => Scene.Text(t.gameObject, "TextTitle")));
	}

	// unlocked: how many buildings after the Tavern are unlocked, in order Forest, Graveyard,
	// Factory, Nest.
	[Theory]
	[InlineData("Tavern", "ClickLeft", 1, "Forest")]
	[InlineData("Tavern", "ClickLeft", 2, "Graveyard")]
	[InlineData("Tavern", "ClickLeft", 3, "Factory")]
	[InlineData("Tavern", "ClickLeft", 4, "Nest")]
	[InlineData("Tavern", "ClickRight", 4, "Forest")]
	[InlineData("Forest", "ClickLeft", 4, "Tavern")]
	[InlineData("Forest", "ClickRight", 1, "Tavern")]
	[InlineData("Forest", "ClickRight", 2, "Graveyard")]
	[InlineData("Graveyard", "ClickLeft", 4, "Forest")]
	[InlineData("Graveyard", "ClickRight", 2, "Tavern")]
	[InlineData("Graveyard", "ClickRight", 3, "Factory")]
	[InlineData("Factory", "ClickLeft", 4, "Graveyard")]
	[InlineData("Factory", "ClickRight", 3, "Tavern")]
	[InlineData("Factory", "ClickRight", 4, "Nest")]
	[InlineData("Nest", "ClickLeft", 4, "Factory")]
	[InlineData("Nest", "ClickRight", 4, "Tavern")]
	public void ArrowsCloseThisScreenAndOpenTheNextUnlockedBuilding(string from, string arrow, int unlocked, string to)
	{
		// Right moves forward through Tavern, Forest, Graveyard, Factory and Nest, and wraps to
		// Tavern after the last unlocked building. Left moves backward, and from the Tavern it
		// wraps to the last unlocked building. With two unlocked, Tavern Left gives Graveyard,
		// Forest Right gives Graveyard and Graveyard Right gives Tavern.
		Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		// Take unlocks a prefix of the order, so "unlocked = 3" means Forest, Graveyard and
		// Factory.
		foreach (string b in new[] { "Forest", "Graveyard", "Factory", "Nest" }.Take(unlocked))
			Unlock(b);
		GameObject screen = Scene.Open(from + "Prefab");
		screen.SendMessage(arrow);
		// The next screen already exists after a zero-time frame. The old screen only has a Close
		// trigger, and it is gone one frame later.
		EngineLoop.RunFrame(0f);
		Scene.Find(to + "Prefab(Clone)");
		Assert.Contains("Close", screen.GetComponent<Animator>().triggers);
		Scene.Frames(1);
		Assert.Null(GameObject.Find(from + "Prefab(Clone)"));
	}

	[Fact]
	public void CloseDestroysTheScreenAfterItsAnimation()
	{
		GameObject tavern = Open("Tavern");
		tavern.GetComponent<TavernScript>().Close();
		// The second Close adds no trigger, so the list holds "Close" once.
		tavern.GetComponent<TavernScript>().Close();
		Assert.Equal(new[] { "Close" }, tavern.GetComponent<Animator>().triggers);
		Assert.False(TownScript.objectClicked);
		// The screen is still found after half a second and gone after a full second.
		Scene.Frames(0.5f);
		Scene.Find("TavernPrefab(Clone)");
		Scene.Frames(0.5f);
		Assert.Null(GameObject.Find("TavernPrefab(Clone)"));
	}

	[Theory]
	[InlineData("Forest", 2, 101, 2, "Forest, Lv. 1", "Pens (1/2)", "beasts")]
	[InlineData("Graveyard", 3, 201, 2, "Graveyard, Lv. 1", "Coffins (1/2)", "undead")]
	[InlineData("Factory", 4, 301, 2, "Factory, Lv. 1", "Bays (1/1)", "machines")]
	[InlineData("Nest", 5, 401, 1, "Dragon's Nest", "Pens (1/1)", "dragons")]
	public void OtherBuildingsShowTheirOwnKindAndRefreshThroughGems(string building, int kind, int classNum, int visitors, string title, string beds, string word)
	{
		Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		// kind is the value HeroData.ClassType gives every visitor of the building, and classNum
		// is a class of that kind for the building's own recovering hero. The Nest title carries
		// no level.
		Unlock(building);
		HeroData own = Recovering(classNum);
		HeroData tavernHero = Recovering(1);
		((System.Collections.Generic.List<HeroData>)Script(building).GetField("Heroes").GetValue(null)).Add(own);
		TavernScript.Heroes.Add(tavernHero);
		PrimaryData._gems = new IdleNumber(10);
		GameObject screen = Scene.Open(building + "Prefab");
		Assert.Equal(visitors, Visitors(building).Length);
		Assert.All(Visitors(building), h => Assert.Equal(kind, HeroData.ClassType(h.classNum)));
		Assert.Equal(title, Scene.Text(screen, "Frame/TextTitle"));
		Assert.Equal(beds, Scene.Text(screen, "Frame/textBeds"));
		Assert.Equal("30:00", Scene.Text(screen, "Frame/textNewHeroes"));
		foreach (string handler in new[] { "ClickBed", "ClickStool", "ClickFood", "ClickDrink" })
			screen.SendMessage(handler);
		// Each of the four trait help texts mentions the building's own word for its heroes.
		Assert.Equal(4, Scene.Dialogs().Count(d => d.Contains(word)));

		HeroData first = Visitors(building)[0];
		Confirm(screen, "ClickGem", "bring new visitors");
		Assert.NotSame(first, Visitors(building)[0]);
		Assert.All(Visitors(building), h => Assert.Equal(kind, HeroData.ClassType(h.classNum)));
		Assert.True(Scene.Active(screen, "Frame/RefreshHeroesGem"));
		// The heroes refresh clears recovery only for this building's heroes, so the tavern hero
		// is still recovering.
		Confirm(screen, "ClickHeroRefreshGem", "let your Heroes recover now");
		Assert.Equal(0f, own.secondsToRecover);
		Assert.True(tavernHero.secondsToRecover > 0);
		Assert.False(Scene.Active(screen, "Frame/RefreshHeroesGem"));
		// 10 gems minus two 5-gem purchases leaves "0".
		Assert.Equal("0", Scene.Text(Scene.Find("Canvas"), "ResourcePanel/textGems"));
	}

	[Fact]
	public void TheNestDrawsDragonsByDragonsBeaten()
	{
		Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		Unlock("Nest");
		// Stool level 6 gives the Nest 6 visitors. With no dragons beaten, they are all Red or
		// Green Dragons.
		NestScript.StoolLevel = 6;
		GameObject nest = Scene.Open("NestPrefab");
		Assert.Equal(6, Visitors("Nest").Length);
		Assert.All(Visitors("Nest"), h => Assert.Contains(h.ClassName(), new[] { "Red Dragon", "Green Dragon" }));
		// With 3 dragons beaten, four ad redraws are collected, and at least one "Dragon of" name
		// is needed among them.
		PrimaryData.dragonsBeaten = 3;
		string[] seen = Enumerable.Range(0, 4).SelectMany(i =>
		{
			nest.GetComponent<NestScript>().ClickAd();
			return Visitors("Nest").Select(h => h.ClassName());
		}).ToArray();
		Assert.Contains(seen, n => n.StartsWith("Dragon of"));
	}
}
