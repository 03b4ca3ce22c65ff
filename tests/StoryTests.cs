/*
 * Drives the story screen through Scene helpers and the engine loop, then checks its text, which
 * buttons show and the timeline state each click leaves. Story puts the prefab under the Canvas,
 * gives it its story id and runs one zero-length frame. Rebirth first calls Scene.NewGame, then
 * sets the static PrimaryData and AlternateTimeline fields, and only then opens the screen.
 * Because that state is static, each test sets it before the screen is built. The asserts then
 * read it back after the clicks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
	// Opens the story screen as the town does, and runs the frame that starts it.
	static GameObject Story(int story)
	{
		// The cast is needed because Instantiate returns Object. Passing false to SetParent keeps
		// the prefab's layout relative to the Canvas rather than its world position.
		GameObject s = (GameObject)Object.Instantiate(Resources.Load("StoryPrefab"));
		s.transform.SetParent(GameObject.Find("Canvas").transform, false);
		s.GetComponent<StoryScript>().InitText(story);
		// A zero-length frame lets the screen's start-up run without advancing time.
		EngineLoop.RunFrame(0f);
		return s;
	}

	// A second rebirth (timeline choice) with the offer queue 3 (with offeredB) then 12.
	static GameObject Rebirth(int pickers, int offeredB = -1)
	{
		Scene.NewGame();
		// A count of 2 gives the timeline choice; FirstRebirthHasNoTimelineChoice sets 1 and gets
		// plain story pages.
		PrimaryData.timesRebirthed = 2;
		PrimaryData.StatueLevelTimelinePicker = pickers;
		// Starting at 2 lets RebirthOffers… see the seasonal currency kept at 2 when a season
		// runs, and reset to 0 when none does.
		PrimaryData.seasonalCurrency = new IdleNumber(2);
		AlternateTimeline.nextTimelineA = 3;
		// The default of -1 offers no second timeline; OnePickerDrops… passes 1 here.
		AlternateTimeline.nextTimelineB = offeredB;
		AlternateTimeline.nextTimelineA2 = 12;
		AlternateTimeline.nextTimelineB2 = -1;
		return Story(StoryScript.RANDOM_REBIRTH);
	}

	[Fact]
	public void IntroAdvancesWithNextAndFadesOut()
	{
		// NewGame opens the intro story itself, so the clone is looked up instead of built with
		// Story.
		Scene.NewGame();
		GameObject story = Scene.Find("StoryPrefab(Clone)");
		StoryScript ss = story.GetComponent<StoryScript>();
		// Next stays hidden for two frames and shows on the third; each ClickNext moves to the
		// next page and hides it again.
		Scene.Frames(2);
		Assert.False(Scene.Active(story, "TextFrame/NextButton"));
		Scene.Frames(1);
		Assert.True(Scene.Active(story, "TextFrame/NextButton"));
		ss.ClickNext();
		Assert.StartsWith("My name is Dementhos", Scene.Text(story, "TextFrame/Text"));
		Assert.False(Scene.Active(story, "TextFrame/NextButton"));
		// Four more clicks pass the last page, and the next frame brings in the fade prefab.
		for (int i = 0; i < 4; i++)
			ss.ClickNext();
		EngineLoop.RunFrame(0f);
		Scene.Find("FadePrefab(Clone)");
		Scene.Frames(1);
		// Unity's overloaded equality reports a destroyed object as null: the screen still exists
		// after 1 s and is gone by 1.5 s.
		Assert.True(story != null);
		Scene.Frames(0.5f);
		Assert.True(story == null);
	}

	[Theory]
	[InlineData(StoryScript.BOSS_1_STORY, false, "I KNEW")]
	[InlineData(StoryScript.RANDOM_DIMENSION, true, "Retracing thy steps")]
	[InlineData(StoryScript.RANDOM_DIMENSION, false, "Brave and noble")]
	public void BossAndDimensionTexts(int story, bool wentDown, string start)
	{
		Scene.NewGame();
		// This flag picks between the two RANDOM_DIMENSION texts; the boss story is only checked
		// with false.
		TownScript.wentDownDimension = wentDown;
		Assert.StartsWith(start, Scene.Text(Story(story), "TextFrame/Text"));
	}

	[Fact]
	public void FirstRebirthHasNoTimelineChoice()
	{
		Scene.NewGame();
		PrimaryData.timesRebirthed = 1;
		GameObject s = Story(StoryScript.RANDOM_REBIRTH);
		Assert.NotEqual("", Scene.Text(s, "TextFrame/Text"));
		Assert.False(Scene.Active(s, "ButtonAlternateOption"));
		Scene.Frames(3);
		Assert.True(Scene.Active(s, "TextFrame/NextButton"));
	}

	[Fact]
	public void RebirthOffersTimelinesAndTheNormalPathClearsThem()
	{
		// With no pickers, only queue head 3 is offered: one "*" line at 1.25x. PickersChoose…
		// gets 2.5x from two timelines.
		GameObject s = Rebirth(0);
		string offer = Scene.Text(s, "ButtonAlternateOption/Text");
		Assert.Contains("* Silent Wheel", offer);
		Assert.Contains("Rewards: 1.25x TM", offer);
		Assert.True(Scene.Active(s, "ButtonNormalOption") && Scene.Active(s, "RefreshGem") && Scene.Active(s, "RefreshAd"));
		Assert.False(Scene.Active(s, "DropdownA"));
		// The seasonal case depends on the current date, so both outcomes are asserted. With a
		// season, the second option shows its description and the currency stays 2. Without one,
		// the option hides, the currency drops to 0 and _timeMana reads 50.
		int season = IdleTime.SeasonalTimelineNumber();
		Assert.Equal(season > 0, Scene.Active(s, "ButtonAlternateOption2"));
		if (season > 0)
			Assert.Contains(new AlternateTimeline(season).TimelineDescription(), Scene.Text(s, "ButtonAlternateOption2/Text"));
		else
			Assert.Equal(50d, PrimaryData._timeMana.toDouble());
		Assert.Equal(season > 0 ? 2d : 0d, PrimaryData.seasonalCurrency.toDouble());
		// While a choice is pending, Next never appears. ClickNormal clears both the timeline
		// object and its index.
		Scene.Frames(3);
		Assert.False(Scene.Active(s, "TextFrame/NextButton"));
		s.GetComponent<StoryScript>().ClickNormal();
		Assert.Null(AlternateTimeline.timelineA);
		Assert.Equal(-1, AlternateTimeline.currentTimelineA);
		Scene.Frames(1.5f);
		Assert.True(s == null);
	}

	[Fact]
	public void SeasonalOptionSetsTheSeasonOrIsGone()
	{
		GameObject s = Rebirth(0);
		// This either installs the seasonal timeline with no second timeline, or shows the
		// unavailable dialog when no season runs.
		s.GetComponent<StoryScript>().ClickAlternateTimeline2();
		int season = IdleTime.SeasonalTimelineNumber();
		if (season > 0)
			Assert.True(AlternateTimeline.HasTimeline(season) && AlternateTimeline.timelineB == null);
		else
			Assert.Contains("Timeline is no longer available!", Scene.Dialogs());
	}

	[Fact]
	public void RefreshByGemsThenAdsUntilTheButtonsHide()
	{
		GameObject s = Rebirth(0);
		StoryScript ss = s.GetComponent<StoryScript>();
		// With 3 gems, two clicks open only one confirm, and confirming fails without changing the
		// offer.
		PrimaryData._gems = new IdleNumber(3);
		ss.ClickGemRefresh();
		ss.ClickGemRefresh();
		// Counting direct Canvas children by name catches a duplicate confirm from the second
		// click.
		GameObject[] confirms = GameObject.Find("Canvas").transform.Cast<Transform>().Where(t => t.name == "GemConfirmPrefab(Clone)").Select(t => t.gameObject).ToArray();
		Assert.Single(confirms);
		confirms[0].GetComponent<GemConfirmScript>().ClickYes();
		Assert.Contains("Not enough gems!", Scene.Dialogs());
		Assert.Contains("Silent Wheel", Scene.Text(s, "ButtonAlternateOption/Text"));
		// With 10 gems, a refresh costs 5 and moves the offer to queue item 12, Lone Wanderer. One
		// gem refresh plus four ad refreshes hide both buttons, and the ads leave gems at 5.
		PrimaryData._gems = new IdleNumber(10);
		ss.ClickGemRefresh();
		Scene.Find("GemConfirmPrefab(Clone)").GetComponent<GemConfirmScript>().ClickYes();
		Assert.Equal(5d, PrimaryData._gems.toDouble());
		Assert.Contains("Thank you!  4 refreshes remaining!", Scene.Dialogs());
		Assert.Contains("Lone Wanderer", Scene.Text(s, "ButtonAlternateOption/Text"));
		for (int i = 0; i < 3; i++)
			ss.ClickAdRefresh();
		Assert.True(Scene.Active(s, "RefreshAd") && Scene.Active(s, "RefreshGem"));
		ss.ClickAdRefresh();
		Assert.False(Scene.Active(s, "RefreshAd") || Scene.Active(s, "RefreshGem"));
		Assert.Equal(5d, PrimaryData._gems.toDouble());
	}

	[Fact]
	public void PickersChooseTwoDifferentTimelines()
	{
		GameObject s = Rebirth(2);
		Dropdown a = s.transform.Find("DropdownA").GetComponent<Dropdown>();
		Dropdown b = s.transform.Find("DropdownB").GetComponent<Dropdown>();
		Assert.True(Scene.Active(s, "DropdownA") && Scene.Active(s, "DropdownB"));
		// Option 11 is Lone Wanderer, which is timeline 12, so a dropdown index i picks timeline
		// i+1.
		Assert.Equal("Lone Wanderer", a.options[11].text);
		// A gets index 6, which is timeline 7. B repeats the same pick and is moved to timeline 1,
		// and the two timelines double the reward to 2.5x.
		a.value = 6;
		b.value = 6;
		s.GetComponent<StoryScript>().SetTimelinePickers();
		Assert.Equal(7, AlternateTimeline.currentTimelineA);
		Assert.Equal(1, AlternateTimeline.currentTimelineB);
		string offer = Scene.Text(s, "ButtonAlternateOption/Text");
		Assert.Contains("Strangers' Path", offer);
		Assert.Contains("Crimson Era", offer);
		Assert.Contains("Rewards: 2.5x TM", offer);
	}

	[Fact]
	public void OnePickerDropsTheOfferedSecondTimelineThatThePickRepeats()
	{
		// The single pick repeats the offered second timeline 1, so that one is dropped. The
		// reward stays 1.25x, A ends as 1, and B is cleared to null and -1.
		GameObject s = Rebirth(1, 1);
		StoryScript ss = s.GetComponent<StoryScript>();
		ss.SetTimelinePickers();
		Assert.Contains("Rewards: 1.25x TM", Scene.Text(s, "ButtonAlternateOption/Text"));
		ss.ClickAlternateTimeline();
		Assert.Equal(1, AlternateTimeline.currentTimelineA);
		Assert.Null(AlternateTimeline.timelineB);
		Assert.Equal(-1, AlternateTimeline.currentTimelineB);
	}

	[Theory]
	[InlineData(-1, 4)]
	[InlineData(11, 1)]
	public void Timeline7ReplacesTheParty(int pickB, int partySize)
	{
		GameObject s = Rebirth(2);
		// Four owned heroes fill both the party and the tavern list, so the test can see every one
		// replaced.
		HeroData[] old = new HeroData[4];
		for (int i = 0; i < 4; i++)
		{
			old[i] = HeroData.RandomHero(1, false);
			TavernScript.Heroes.Add(old[i]);
		}
		PrimaryData.hero1 = old[0];
		PrimaryData.hero2 = old[1];
		PrimaryData.hero3 = old[2];
		PrimaryData.hero4 = old[3];
		// Index 6 selects timeline 7. With B at index 11 (timeline 12), the party shrinks to one
		// hero. With pickers cut to 1, only timeline 7 applies and four new heroes result.
		s.transform.Find("DropdownA").GetComponent<Dropdown>().value = 6;
		if (pickB > 0)
			s.transform.Find("DropdownB").GetComponent<Dropdown>().value = pickB;
		else
			PrimaryData.StatueLevelTimelinePicker = 1;
		StoryScript ss = s.GetComponent<StoryScript>();
		ss.SetTimelinePickers();
		ss.ClickAlternateTimeline();
		Assert.True(AlternateTimeline.HasTimeline(7));
		Assert.Equal(partySize, PrimaryData.HeroList().Count);
		// The tavern list must match the new party exactly, and the Canvas party slot must show
		// hero1's class.
		Assert.Equal(PrimaryData.HeroList(), TavernScript.Heroes);
		Assert.DoesNotContain(old[0], TavernScript.Heroes);
		Assert.Equal(PrimaryData.hero1.ClassName(), Scene.Text(GameObject.Find("Canvas"), "PartyPanel/Slot1/textClass"));
	}
}
