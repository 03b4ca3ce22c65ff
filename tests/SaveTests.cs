/*
 * Saves and loads through save.json: a game is set up, saved with SaveData, and started again the
 * way a new process would start. Saved rewrites the file's SaveTime and returns the rest, so two
 * saves can be compared. Restart clears every static and the loop before loading the scene. The
 * checks cover restored objects and screens, time spent away, and the save made on quit.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveTests
{
	[Fact]
	public void ProgressIsKeptAcrossARestart()
	{
		Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		HeroData a = HeroData.RandomHero(1, false), b = HeroData.RandomBeast(1, false), c = HeroData.RandomUndead(1, false);
		HeroData d = HeroData.RandomDragon(0, false), guest = HeroData.RandomHero(1, false);
		a.weapon = new Item("Sword", "Sharp", "", Color.white, 0, 3);
		a.LevelToLevel(4);
		c.secondsToRecover = 500f;
		TavernScript.Heroes.Add(a);
		ForestScript.Heroes.Add(b);
		GraveyardScript.Heroes.Add(c);
		NestScript.Heroes.Add(d);
		PrimaryData.hero1 = a;
		PrimaryData.hero3 = guest;
		TrainingScript.SetHero(b, 1);
		TrainingScript.SetHero(d, 2);
		InventoryScript.inventory.Add(new Item("Helm", "", "of Health", Color.red, 2, 5));
		StorageScript.inventory.Add(new Item("Iron Ore", "", "", Color.gray, 600, 1));
		PrimaryData._gold = new IdleNumber(2500);
		AlternateTimeline.currentTimelineA = 3;
		AlternateTimeline.nextTimelineB2 = 9;
		ForestScript.unlocked = true;
		TavernScript.secondsToNewHeroes = 700f;
		new SaveData().Save();
		// The save time is moved a year before DateTime.MaxValue, past the current time; the save
		// made after the restart must equal this one with SaveTime left out.
		string saved = Saved(DateTime.MaxValue.AddYears(-1));

		GameObject canvas = Restart();
		new SaveData().Save();
		Assert.Equal(saved, Saved(DateTime.MaxValue.AddYears(-1)));
		// Heroes come back as the same objects in their buildings, party and training slots, while
		// the guest in party slot 3 is not in the tavern.
		Assert.Same(TavernScript.Heroes[0], PrimaryData.hero1);
		Assert.Same(ForestScript.Heroes[0], TrainingScript.hero1);
		Assert.Same(NestScript.Heroes[0], TrainingScript.hero2);
		Assert.DoesNotContain(PrimaryData.hero3, TavernScript.Heroes);
		Assert.True(TrainingScript.hero1.training);
		Assert.Equal(3, AlternateTimeline.timelineA.timelineID);
		Assert.Equal("2.50K", Scene.Text(canvas, "ResourcePanel/textGold"));
		Assert.Equal("Lv. 4", Scene.Text(canvas, "PartyPanel/Slot1/textLevel"));
		Assert.Equal(guest.ClassName(), Scene.Text(canvas, "PartyPanel/Slot3/textClass"));
		Assert.Null(GameObject.Find("StoryPrefab(Clone)"));
		Assert.Equal("Characters/" + a.ClassName() + "_1", canvas.transform.Find("PartyPanel/Slot1/Image").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void TimeAwayIsApplied()
	{
		Scene.NewGame();
		HeroData a = HeroData.RandomHero(1, false), b = HeroData.RandomHero(1, false);
		a.secondsToRecover = 9000f;
		b.secondsToRecover = 100f;
		TavernScript.Heroes.AddRange(new[] { a, b });
		TrainingScript.SetHero(a, 1);
		TrainingScript.SetHero(b, 2);
		TavernScript.secondsToNewHeroes = 10000f;
		NestScript.secondsToNewHeroes = 60f;
		new SaveData().Save();
		// Two hours back is 7200 seconds away: the tavern goes from 10000 to 2800 and hero a from
		// 9000 to 1800, while the nest's 60 and hero b's 100 stop at 0. Only the file rewrite is
		// needed here.
		Saved(DateTime.Now.AddHours(-2));

		Restart();
		Assert.Equal(2800f, TavernScript.secondsToNewHeroes, 0);
		Assert.Equal(0f, NestScript.secondsToNewHeroes);
		Assert.Equal(1800f, TavernScript.Heroes[0].secondsToRecover, 0);
		Assert.Equal(0f, TavernScript.Heroes[1].secondsToRecover);
		// Each hero in training gains 2 TP over the two hours.
		Assert.Equal(2, TrainingScript.hero1.TP);
		Assert.Equal(2, TrainingScript.hero2.TP);
		Assert.True(TrainingScript.hero1.percentToTP < 0.01f);
	}

	[Fact]
	public void QuittingSavesAnUpgradeThatDidNotSave()
	{
		Scene.NewGame();
		StoryScript.SetFirstTutorialsTrue();
		PrimaryData._gold = new IdleNumber(1e6);
		Scene.Open("TavernPrefab").GetComponent<TavernScript>().ClickUpgrade();
		EngineLoop.RunFrame(0f);
		Scene.Find("TavernUpgradePrefab(Clone)").GetComponent<TavernUpgradeScript>().UpgradeStools();
		double gold = PrimaryData._gold.toDouble();
		// Quit is the only save step between the upgrade and the restart, so the stool level and
		// the spent gold read back after it come from that save.
		EngineLoop.Quit();

		Restart();
		Assert.Equal(2, TavernScript.StoolLevel);
		Assert.Equal(gold, PrimaryData._gold.toDouble());
		Assert.True(gold < 1e6);
	}

	// Sets the saved file's SaveTime; gives the save without it.
	static string Saved(DateTime saveTime)
	{
		string file = Path.Combine(Application.persistentDataPath, "save.json");
		JsonObject json = JsonNode.Parse(File.ReadAllText(file)).AsObject();
		// SaveTime is stored as ticks; it is written to the file first and then dropped from the
		// returned text.
		json["SaveTime"] = saveTime.Ticks;
		File.WriteAllText(file, json.ToJsonString());
		json.Remove("SaveTime");
		return json.ToJsonString();
	}

	static GameObject Restart()
	{
		Scene.ResetStatics();
		// Unlike Scene.NewGame, this picks no new save folder, so the game started here reads the
		// save just written.
		EngineLoop.Reset();
		return Scene.Start();
	}
}
