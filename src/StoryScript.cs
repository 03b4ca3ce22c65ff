/*
 * Runs a story overlay that fades in a queue of narration lines. After a rebirth it also lets the
 * player choose the normal path, a randomly drawn alternate timeline pair, a pair picked from
 * statue-unlocked dropdowns, or a seasonal timeline. InitText fills the text list for a story
 * number and shows the first line. Update fades that line in and, when no timeline is on offer,
 * reveals the Next button, whose ClickNext walks the list. Timeline choices are written to
 * AlternateTimeline's static fields, saved, and applied through TownScript.GlobalSetTimelineData
 * before FadeOut destroys the overlay.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class StoryScript : MonoBehaviour 
{
	/// <summary>
	/// Story numbers passed to InitText; no case uses the value 2.
	/// </summary>
	public const int INTRO_STORY = 0;
	public const int BOSS_1_STORY = 1;
	public const int BOSS_2_STORY = 3;
	public const int BOSS_3_STORY = 4;
	public const int RANDOM_REBIRTH = 5;
	public const int BOSS_4_STORY = 6;
	public const int BOSS_5_STORY = 7;
	public const int RANDOM_DIMENSION = 8;
	/// <summary>
	/// Refresh limit per overlay. The initial draw in InitText already counts as one, so with 5 the
	/// refresh buttons disappear after five refreshes beyond that draw.
	/// </summary>
	public static int maxTimelineRefreshes = 5;

	public static bool RebirthStoryShown;
	public static bool IntroStoryShown;
	public static bool Boss1StoryShown;
	public static bool Boss2StoryShown;
	public static bool Boss3StoryShown;
	public static bool Boss4StoryShown;
	public static bool Boss5StoryShown;

	/// <summary>
	/// Indexed by the tutorial constants below. It stays null until InitTutorials runs, so
	/// SetFirstTutorialsTrue needs that call first.
	/// </summary>
	public static bool[] TutorialsShown;

	public const int FIRST_TUTORIAL = 0;
	public const int TAVERN_TUTORIAL = 1;
	public const int HERO_RECRUIT_TUTORIAL = 2;
	public const int MAP_TUTORIAL = 3;
	public const int POST_RUN_TUTORIAL = 4;
	public const int NUM_TUTORIALS = 5;

	/// <summary>
	/// Index into texts of the line on screen; only ClickNext advances it.
	/// </summary>
	int currentTextIndex;
	/// <summary>
	/// Time since the current line appeared. It drives the fade and the Next button in Update and
	/// is reset to zero by ClickNext.
	/// </summary>
	float secondsSinceText;
	List<string> texts = new List<string>();
	Text textObject;
	/// <summary>
	/// The timelines offered on the alternate button. atlb is null when only one is offered, and
	/// atla stays null for plain stories, which is what lets Update show the Next button.
	/// </summary>
	AlternateTimeline atla;
	AlternateTimeline atlb;
	public int timesRefreshed;
	/// <summary>
	/// Static latch so only one gem confirmation opens at a time; ClickGemRefresh sets it, and
	/// TryGem and Start clear it.
	/// </summary>
	public static bool gemClicked;

	public static void InitTutorials()
	{
		TutorialsShown = new bool[NUM_TUTORIALS];
	}

	public static void SetFirstTutorialsTrue()
	{
		// Marks every tutorial except the post-run one as shown.
		TutorialsShown[FIRST_TUTORIAL] = true;
		TutorialsShown[TAVERN_TUTORIAL] = true;
		TutorialsShown[HERO_RECRUIT_TUTORIAL] = true;
		TutorialsShown[MAP_TUTORIAL] = true;
	}

	/// <summary>
	/// Writes the given seasonal timeline's description and reward multiplier onto the second
	/// alternate button, without changing any static timeline state.
	/// </summary>
	public void SetSeasonalTimeline(int number)
	{
		AlternateTimeline a = new AlternateTimeline(number);

		string text = "Seasonal Timeline\n\n";
		text += "* " + a.TimelineDescription() + "\n";

		float tm = a.TMModifier();

		text += "\n\nRewards: " + tm + "x TM, Unique Equipment and/or Modifiers";

		transform.Find("ButtonAlternateOption2").transform.Find("Text").transform.GetComponent<Text>().text = text;
	}

	public void SetNewRandomTimeline()
	{
		// Counted first, so the initial draw from InitText brings this to 1.
		timesRefreshed++;

		texts = AlternatePathText();

		// Promotes the queued pair to current and shifts the queue one place: next2 becomes next,
		// next3 becomes next2, and a fresh pair is rolled into next3. A B value of zero or less
		// means there is no second timeline.
		atla = new AlternateTimeline(AlternateTimeline.nextTimelineA);
		AlternateTimeline.currentTimelineA = AlternateTimeline.nextTimelineA;

		if(AlternateTimeline.nextTimelineB > 0)
		{
			atlb = new AlternateTimeline(AlternateTimeline.nextTimelineB);
			AlternateTimeline.currentTimelineB = AlternateTimeline.nextTimelineB;
		}
		else
		{
			atlb = null;
			AlternateTimeline.currentTimelineB = -1;
		}

		AlternateTimeline.nextTimelineA = AlternateTimeline.nextTimelineA2;
		AlternateTimeline.nextTimelineB = AlternateTimeline.nextTimelineB2;

		AlternateTimeline.nextTimelineA2 = AlternateTimeline.nextTimelineA3;
		AlternateTimeline.nextTimelineB2 = AlternateTimeline.nextTimelineB3;

		AlternateTimeline.nextTimelineA3 = RandomTimelineNumber();

		// B3 is present half the time and is dropped when it equals A3, so a newly queued pair
		// does not name one timeline twice.
		if(PrimaryData.Rand.NextDouble() < 0.50d)
		{
			AlternateTimeline.nextTimelineB3 = RandomTimelineNumber();
		}
		else
		{
			AlternateTimeline.nextTimelineB3 = -1;
		}

		if(AlternateTimeline.nextTimelineB3 == AlternateTimeline.nextTimelineA3)
		{
			AlternateTimeline.nextTimelineB3 = -1;
		}

		string text = "Alternate Timeline\n\n";
		text += "* " + atla.TimelineDescription() + "\n";

		if(atlb != null)
		{
			text += "* " + atlb.TimelineDescription();
		}

		// The reward multiplier is the product of both modifiers; for example, 1.5 and 2 give 3x.
		float tm = atla.TMModifier();

		if(atlb != null)
		{
			tm *= atlb.TMModifier();
		}

		text += "\n\nRewards: " + tm + "x TM, Unique Equipment and/or Modifiers";

		transform.Find("ButtonAlternateOption").transform.Find("Text").transform.GetComponent<Text>().text = text;

		// With a max of 5, this hides the buttons once timesRefreshed reaches 6.
		if(timesRefreshed > maxTimelineRefreshes)
		{
			transform.Find("RefreshAd").gameObject.SetActive(false);
			transform.Find("RefreshGem").gameObject.SetActive(false);
		}

		// Saved at once so the shifted queue is stored.
		new SaveData().Save();
	}

	public void ClickAdRefresh()
	{
		transform.GetComponent<AdScript>().ShowAd("Timeline", gameObject);
	}

	public void ClickGemRefresh()
	{
		if(!gemClicked)
		{
			// Opens the gem confirmation for this overlay and latches gemClicked, so further taps
			// open nothing until the latch is cleared.
			GemConfirmScript.ShowConfirm("Timeline", gameObject);

			gemClicked = true;
		}
	}

	public void TryGem()
	{
		gemClicked = false;

		// A refresh costs 5 gems. On success the timeline is redrawn and the town's resource
		// display is updated.
		if(PrimaryData._gems.IsGreaterThanOrEqualTo(5d))
		{
			PrimaryData._gems.SubtractNumber(new IdleNumber(5));

			TextScript.ShowTempLabel("Thank you!  " + (maxTimelineRefreshes - timesRefreshed) + " refreshes remaining!", 3f);

			SetNewRandomTimeline();

			TownScript.SetResourceTextGlobal();
		}
		else
		{
			TextScript.ShowTempLabel("Not enough gems!", 1.5f);
		}
	}

	/// <summary>
	/// Fills texts for the story number, sets that story's shown flag, and shows the first line if
	/// there is one. A number with no case leaves texts as it was.
	/// </summary>
	public void InitText(int storyNumber)
	{
		switch(storyNumber)
		{
			case INTRO_STORY:
				texts.Add("Hah!  I've found you!  ... You're surely disoriented, but please do not be alarmed.  All will be explained, in due time.");
				texts.Add("My name is Dementhos, and I am the Wizard of Dimension.  My unique talents allow me to traverse dimensional rifts, at will.  At times, I do so for entertainment.  This time, however, I have done it out of necessity.");
				texts.Add("One of the dimensions I travel houses a land called Figaro, which has been overrun with foes immune to my magic.  Heroes of Figaro have not the strength to handle these evils.  It is too late...");
				texts.Add("This is where you come in!  The rift travel has likely impeded your memory, so I'll fill you in.  YOU are the Wizard of Time.  While I may travel to distant worlds - YOU have the Time Wizard's Wheel, and the ability to change history.");
				texts.Add("Come...  Let me show you Figaro...");

				IntroStoryShown = true;
				break;

			case BOSS_1_STORY:
				texts.Add("I KNEW that the one-eyed giant would be no match for the Wizard of Time.  You felled him within the blink of an eye!");
				texts.Add("...  And now, I see that he's not only granted you additional Time Mana, but the Beasts are now within your command.");
				texts.Add("Visit the taming grounds, in the north-east of Figaro's village, and you'll find new potential recruits to aid in your quest to gain strength.");
				texts.Add("This is only the first step in your journey, but it is a promising one.  Next, you'll face darker perils in the graveyards.  Do not fail this dimension now, Time Wizard!");

				Boss1StoryShown = true;
				break;

			case BOSS_2_STORY:
				texts.Add("The Beast of Death was powerful - but clearly held no dominion over the powers of Time.");
				texts.Add("In fact, with this new defeat, you've now gained access to the realm of the Undead, and can conjure spirits, as well!");
				texts.Add("However, do not let this victory weaken your resolve, for the road ahead lies through otherwordly technologies, and will prove your greatest challenge, yet...");

				Boss2StoryShown = true;
				break;

			case BOSS_3_STORY:
				texts.Add("Neither animal nor machine is a match for your growing powers.  You impress, yet again, Time Wizard!");
				texts.Add("These machines are powerful, and will surely aid you in your task.  A factory has been built in the village, and will serve for building and recruiting them.");
				texts.Add("Now, however, we must look to the West, to a realm of Magic that knows not yet to fear you...");

				Boss3StoryShown = true;
				break;

			case BOSS_4_STORY:
				texts.Add("You've collected and and reunited the realms of Nature, Spirit, Machine and Magic...  Truly remarkable!");
				texts.Add("I feel that, at last, we are near to gaining the strength necessary to turn the tides of Time, and strike at the greatest evils yet known.");
				texts.Add("Do not falter now, great Time Wizard!  The end of evil is nigh, and YOU are the key to this realm's survival!");

				Boss4StoryShown = true;
				break;

			case BOSS_5_STORY:
				texts.Add("You've done it!!!  You've vanquished the evil that was looming over this dimension!");
				texts.Add("However...  You've seen the Wheel turn.  And so, you know that evil does not truly die - it merely slumbers.");
				texts.Add("There is another dimension - more terrible, and more powerful...");
				texts.Add("If you truly possess the valor and good that it seems, will you not do battle, once again, oh master of Time???");

				Boss5StoryShown = true;
				break;

			case RANDOM_REBIRTH:

				//Init texts
				texts = RandomRebirthText();

				// Timeline choices appear only from the second rebirth on; before that, only the
				// rebirth line is shown.
				if(PrimaryData.timesRebirthed > 1)
				{
					transform.Find("ButtonAlternateOption").gameObject.SetActive(true);
					transform.Find("ButtonNormalOption").gameObject.SetActive(true);

					// Statue level 1 unlocks picker A, and level 2 also unlocks picker B.
					if(PrimaryData.StatueLevelTimelinePicker > 0)
					{
						transform.Find("DropdownA").gameObject.SetActive(true);

						SetPickerData();
					}

					if(PrimaryData.StatueLevelTimelinePicker > 1)
					{
						transform.Find("DropdownB").gameObject.SetActive(true);
					}

					if(timesRefreshed < maxTimelineRefreshes)
					{
						transform.Find("RefreshAd").gameObject.SetActive(true);
						transform.Find("RefreshGem").gameObject.SetActive(true);
					}

					// The Next button stays hidden; the player leaves through one of the timeline
					// buttons.
					transform.Find("TextFrame").transform.Find("NextButton").gameObject.SetActive(false);

					SetNewRandomTimeline();

					// A positive seasonal number offers the seasonal button. Otherwise, when the
					// clock's year is past 2000, leftover seasonal currency becomes Time Mana at
					// 25 per unit and is then zeroed; for example, 4 units give 100.
					if(IdleTime.SeasonalTimelineNumber() > 0)
					{
						transform.Find("ButtonAlternateOption2").gameObject.SetActive(true);

						SetSeasonalTimeline(IdleTime.SeasonalTimelineNumber());
					}

					else if(IdleTime.GetTime().Year > 2000)
					{
						if(PrimaryData.seasonalCurrency.IsGreaterThanOrEqualTo(1d))
						{
							TextScript.ShowText("Seasonal Currency Converted", "Seasonal Currency Converted: " + (new IdleNumber(PrimaryData.seasonalCurrency.toDouble() * 25d)).StringVersionC() + " Time Mana acquired!");

							PrimaryData._timeMana.AddNumber(PrimaryData.seasonalCurrency.toDouble() * 25d);
						}

						PrimaryData.seasonalCurrency = new IdleNumber(0);
					}
				}

				break;

			case RANDOM_DIMENSION:

				//Init texts
				texts = RandomDimensionText();

				break;
		}

		//Show Text
		if(texts.Count > 0)
		{
			ShowText(0);
		}
	}

	/// <summary>
	/// Fills the dropdowns with timeline names 1 to numTimelines, so option index i stands for
	/// timeline i + 1. B starts on index 1 so that its default differs from A's index 0.
	/// </summary>
	void SetPickerData()
	{
		Dropdown dropDownOne = transform.Find("DropdownA").transform.GetComponent<Dropdown>();
		Dropdown dropDownTwo = transform.Find("DropdownB").transform.GetComponent<Dropdown>();

		List<string> a = new List<string>();

		for(int i = 1; i < AlternateTimeline.numTimelines + 1; i++)
		{
			a.Add(AlternateTimeline.TimelineName(i));
		}

		dropDownOne.AddOptions(a);

		if(PrimaryData.StatueLevelTimelinePicker > 1)
		{
			dropDownTwo.AddOptions(a);
			dropDownTwo.value = 1;
		}
	}

	float ChanceForAlternate()
	{
		return 0.50f;
	}

	/// <summary>
	/// Uniform over 1 to numTimelines, since Next(n) returns 0 to n - 1.
	/// </summary>
	public static int RandomTimelineNumber()
	{
		return (PrimaryData.Rand.Next(AlternateTimeline.numTimelines) + 1);
	}

	List<string> AlternatePathText()
	{
		List<string> s = new List<string>();

		switch(PrimaryData.Rand.Next(2))
		{
			case 0:
				s.Add("Before you lay two parallel timelines.  Which will you choose?");
				break;
			case 1:
				s.Add("You must make a choice, Time Wizard!");
				break;
			default:
				break;
		}

		return s;
	}

	List<string> RandomRebirthText()
	{
		List<string> s = new List<string>();

		// Next(6) yields 0 to 5, so every case is reachable and the list always holds exactly one
		// line.
		switch(PrimaryData.Rand.Next(6))
		{
			case 0:
				s.Add("Your powers over time grow!  You'll no doubt rid this land of evil, soon...");
				break;
			case 1:
				s.Add("Every Time Warp you perform, the powers of evil in this Dimension grow weaker!");
				break;
			case 2:
				s.Add("Congratulations, Time Wizard!  Safe travels, until we meet again...");
				break;
			case 3:
				s.Add("The Wheel is ever spinning.  Fantastic work!");
				break;
			case 4:
				// Shows spendable and waiting Time Mana added together as one number.
				s.Add((new IdleNumber(PrimaryData._timeMana.toDouble() + PrimaryData._timeManaWaiting.toDouble())).StringVersionC() + " Time Mana to spend...  What powers will you gain, now?");
				break;
			case 5:
				s.Add("The enemies of this dimension are crushed beneath your wheel!");
				break;
			default:
				break;
		}
		return s;
	}

	List<string> RandomDimensionText()
	{
		List<string> s = new List<string>();

		//Returning to a dimension
		if(TownScript.wentDownDimension)
		{
			// Next(1) always returns 0, so each branch always yields its two lines.
			switch(PrimaryData.Rand.Next(1))
			{
				case 0:
					s.Add("Retracing thy steps, on order to gain more power for the challenges ahead?");
					s.Add("A wise strategy, mighty Wizard.  Grow in power, until the Time is right!");
					break;

				default:
					break;
			}
		}

		//New Dimension
		else
		{
			switch(PrimaryData.Rand.Next(1))
			{
				case 0:
					s.Add("Brave and noble, indeed...  Of the Universe's wizards, you are undoubtedly one of import.");
					s.Add("The enemies in this dimension may be stronger than the last.  But do not fret!  Your powers are staggering!");
					break;

				default:
					break;
			}
		}

		return s;
	}

	/// <summary>
	/// Applies the seasonal timeline alone. A negative seasonal number only shows a notice.
	/// Otherwise every choice control is hidden, A is set to the seasonal timeline with no B, and
	/// the state is saved and applied before the fade.
	/// </summary>
	public void ClickAlternateTimeline2()
	{
		int seasonalTimeline = IdleTime.SeasonalTimelineNumber();

		if(seasonalTimeline < 0)
		{
			TextScript.ShowTempLabel("Timeline is no longer available!", 1f);
			return;
		}

		transform.Find("ButtonNormalOption").gameObject.SetActive(false);
		transform.Find("ButtonAlternateOption").gameObject.SetActive(false);
		transform.Find("ButtonAlternateOption2").gameObject.SetActive(false);

		transform.Find("DropdownA").gameObject.SetActive(false);
		transform.Find("DropdownB").gameObject.SetActive(false);

		AlternateTimeline.timelineA = new AlternateTimeline(seasonalTimeline);
		AlternateTimeline.timelineB = null;
		AlternateTimeline.currentTimelineA = seasonalTimeline;
		AlternateTimeline.currentTimelineB = 0;

		new SaveData().Save();

		//Game State Changes
		TownScript.GlobalSetTimelineData();

		FadeOut();
	}

	/// <summary>
	/// Reads the dropdowns into currentTimelineA and currentTimelineB (option index plus one) and
	/// rebuilds the alternate button's text. If B equals A, B moves to timeline 1, or to timeline 2
	/// when A is 1. For example, both dropdowns on index 3 give A 4 and B 1.
	/// </summary>
	public void SetTimelinePickers()
	{
		if(PrimaryData.StatueLevelTimelinePicker > 0)
		{
			// With no statue level, currentTimelineA keeps the value set by SetNewRandomTimeline.
			AlternateTimeline.currentTimelineA = transform.Find("DropdownA").transform.GetComponent<Dropdown>().value + 1;
		}

		if(PrimaryData.StatueLevelTimelinePicker > 1)
		{
			AlternateTimeline.currentTimelineB = transform.Find("DropdownB").transform.GetComponent<Dropdown>().value + 1;

			if(AlternateTimeline.currentTimelineB == AlternateTimeline.currentTimelineA)
			{
				if(AlternateTimeline.currentTimelineA > 1)
				{
					transform.Find("DropdownB").transform.GetComponent<Dropdown>().value = 0;
				}
				else
				{
					transform.Find("DropdownB").transform.GetComponent<Dropdown>().value = 1;
				}

				AlternateTimeline.currentTimelineB = transform.Find("DropdownB").transform.GetComponent<Dropdown>().value + 1;
			}
		}

		//Text Stuff
		texts = AlternatePathText();

		atla = new AlternateTimeline(AlternateTimeline.currentTimelineA);

		// atlb keeps its earlier value when the statue level allows only one picker, unless A now
		// repeats it: then it is dropped, as a drawn B equal to A is.
		if(PrimaryData.StatueLevelTimelinePicker > 1)
		{
			atlb = new AlternateTimeline(AlternateTimeline.currentTimelineB);
			
		}
		else if(atlb != null && atlb.timelineID == atla.timelineID)
		{
			atlb = null;
			AlternateTimeline.currentTimelineB = -1;
		}

		string text = "Alternate Timeline\n\n";
		text += "* " + atla.TimelineDescription() + "\n";

		if(atlb != null)
		{
			text += "* " + atlb.TimelineDescription();
		}

		float tm = atla.TMModifier();

		if(atlb != null)
		{
			tm *= atlb.TMModifier();
		}
		
		text += "\n\nRewards: " + tm + "x TM, Unique Equipment and/or Modifiers";
		
		transform.Find("ButtonAlternateOption").transform.Find("Text").transform.GetComponent<Text>().text = text;
	}

	/// <summary>
	/// Commits atla and atlb as the active timelines and applies them. When atlb is null,
	/// currentTimelineB keeps whatever value it already had.
	/// </summary>
	public void ClickAlternateTimeline()
	{
		transform.Find("ButtonNormalOption").gameObject.SetActive(false);
		transform.Find("ButtonAlternateOption").gameObject.SetActive(false);
		transform.Find("ButtonAlternateOption2").gameObject.SetActive(false);

		AlternateTimeline.timelineA = atla;
		AlternateTimeline.timelineB = atlb;
		AlternateTimeline.currentTimelineA = atla.timelineID;

		if(atlb != null)
		{
			AlternateTimeline.currentTimelineB = atlb.timelineID;
		}

		//Game State Changes
		TownScript.GlobalSetTimelineData();

		//Unique Timeline Changes
		if(AlternateTimeline.HasTimeline(7))
		{
			//Remove current Heroes
			TavernScript.Heroes = new List<HeroData>();
			// Every building roster is emptied, so the only heroes left are the ones generated
			// below.
			ForestScript.Heroes = new List<HeroData>();
			GraveyardScript.Heroes = new List<HeroData>();
			FactoryScript.Heroes = new List<HeroData>();
			NestScript.Heroes = new List<HeroData>();

			//Count the unlocked creature types
			int creatureKinds = 0;

			// For example, with forest and graveyard unlocked, creatureKinds is 2 and kind is
			// drawn from 0, 1 or 2.
			if(ForestScript.unlocked)
			{
				creatureKinds++;
			}

			if(GraveyardScript.unlocked)
			{
				creatureKinds++;
			}

			if(FactoryScript.Unlocked)
			{
				creatureKinds++;
			}

			if(NestScript.unlocked)
			{
				creatureKinds++;
			}

			// The old party goes too, so timeline 12's single slot leaves a one-hero party.
			PrimaryData.hero1 = PrimaryData.hero2 = PrimaryData.hero3 = PrimaryData.hero4 = null;
			for(int s = 1; s < 5; s++)
				TownScript.SetHero(null, s);

			//Random Team
			for(int i = 1; i < 5; i++)
			{
				//Create a random new hero
				HeroData h = HeroData.RandomHero(1, true);

				// Picks 0 for a plain hero, or one of the creatureKinds unlocked kinds. The
				// cases assume unlocking goes forest, graveyard, factory, nest.
				int kind = PrimaryData.Rand.Next(creatureKinds + 1);

				// Timeline 2 overrides the roll, so every slot gets a beast.
				if(AlternateTimeline.HasTimeline(2))
				{
					kind = 1;
				}

				switch(kind)
				{
				case 0: //Nothin'
					h = HeroData.RandomHero(1, true);
					TownScript.SetHero(h, i);
					TavernScript.Heroes.Add(h);
					break;

				case 1: //Beast
					h = HeroData.RandomBeast(1, true);
					TownScript.SetHero(h, i);
					ForestScript.Heroes.Add(h);
					break;

				case 2: //Undead
					h = HeroData.RandomUndead(1, true);
					TownScript.SetHero(h, i);
					GraveyardScript.Heroes.Add(h);
					break;

				case 3: //Machine
					h = HeroData.RandomMachine(1, true);
					TownScript.SetHero(h, i);
					FactoryScript.Heroes.Add(h);
					break;

				case 4: //Dragon
					h = HeroData.RandomDragon(1, true);
					TownScript.SetHero(h, i);
					NestScript.Heroes.Add(h);
					break;
				}

				// Mirrors the slot's hero into PrimaryData's party fields after TownScript.SetHero
				// has placed it.
				switch(i)
				{
				case 1:
					PrimaryData.hero1 = h;
					break;
				case 2:
					PrimaryData.hero2 = h;
					break;
				case 3:
					PrimaryData.hero3 = h;
					break;
				case 4:
					PrimaryData.hero4 = h;
					break;
				default:
					break;
				}

				//Limit to a single hero
				if(AlternateTimeline.HasTimeline(12))
				{
					// Setting i to 5 ends the loop after slot 1 is filled.
					i = 5;
				}
			}

			// Saves the rebuilt roster and party.
			new SaveData().Save();
		}

		FadeOut();
	}

	/// <summary>
	/// Declines any alternate. It clears the active timelines, rolls a fresh next pair (B half the
	/// time, dropped if equal to A), saves, and continues through ClickNext. With the single prompt
	/// line on screen, that finishes and fades out.
	/// </summary>
	public void ClickNormal()
	{
		transform.Find("DropdownA").gameObject.SetActive(false);
		transform.Find("DropdownB").gameObject.SetActive(false);

		AlternateTimeline.timelineA = null;
		AlternateTimeline.timelineB = null;
		AlternateTimeline.currentTimelineA = -1;
		AlternateTimeline.currentTimelineB = -1;

		AlternateTimeline.nextTimelineA = RandomTimelineNumber();

		if(PrimaryData.Rand.NextDouble() < 0.50d)
		{
			AlternateTimeline.nextTimelineB = RandomTimelineNumber();
		}
		else
		{
			AlternateTimeline.nextTimelineB = -1;
		}

		if(AlternateTimeline.nextTimelineB == AlternateTimeline.nextTimelineA)
		{
			AlternateTimeline.nextTimelineB = -1;
		}

		new SaveData().Save();

		ClickNext();
	}

	/// <summary>
	/// Advances to the next line and restarts its fade. After the last line, it applies the
	/// timeline data and fades out.
	/// </summary>
	public void ClickNext()
	{
		transform.Find("TextFrame").transform.Find("NextButton").gameObject.SetActive(false);

		transform.Find("ButtonNormalOption").gameObject.SetActive(false);

		//Next Text
		if(currentTextIndex < (texts.Count - 1))
		{
			secondsSinceText = 0;

			currentTextIndex++;

			ShowText(currentTextIndex);
		}

			//No more Text!
		else
		{
			//Game State Changes
			TownScript.GlobalSetTimelineData();

			FadeOut();
		}
	}

	/// <summary>
	/// Starts the screen fade and destroys the overlay 1.5 seconds later.
	/// </summary>
	public void FadeOut()
	{
		GraphicFunctions.FadeOutIn();

		Destroy(this.gameObject, 1.5f);
	}

	public void ShowText(int index)
	{
		if(textObject == null)
		{
			textObject = transform.Find("TextFrame").transform.Find("Text").transform.GetComponent<Text>();
		}

		//Start slowly fading back in
		textObject.color = new Color(1, 1, 1, 0);

		textObject.text = texts[currentTextIndex];
	}

	void Start () 
	{
		// Clears the static gem latch, which may still be set from an earlier overlay.
		gemClicked = false;

		transform.Find("TextFrame").transform.Find("NextButton").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Acts only during the first 3 seconds of each line. Alpha rises linearly toward 1 over 2
	/// seconds (0.5 at 1 second). On the frame that crosses 3 seconds, the Next button appears
	/// unless a timeline is on offer.
	/// </summary>
	void Update () 
	{
		//3 seconds per label
		if(secondsSinceText < 3f)
		{
			secondsSinceText += Time.deltaTime;

			//Fade first part
			if(secondsSinceText < 2f)
			{
				textObject.color = new Color(1, 1, 1, secondsSinceText / 2f);
			}

			if(secondsSinceText >= 3f && atla == null)
			{
				transform.Find("TextFrame").transform.Find("NextButton").gameObject.SetActive(true);
			}
		}
	}
}
