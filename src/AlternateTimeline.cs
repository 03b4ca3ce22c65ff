/// <summary>
/// A timeline modifier chosen at rebirth. Ids 1 to numTimelines are drawn at random; 1000
/// (Halloween) and 1001 (Winter) are the seasonal ones. At most two are active, timelineA and
/// timelineB.
/// </summary>
public class AlternateTimeline
{
	public const int numTimelines = 12;

	public static AlternateTimeline timelineA;
	public static AlternateTimeline timelineB;
	// Ids, -1 for none. current* are the active ones; next* is the queue of offers.
	public static int currentTimelineA = -1;
	public static int currentTimelineB = -1;
	public static int nextTimelineA = StoryScript.RandomTimelineNumber();
	public static int nextTimelineB = -1;
	public static int nextTimelineA2 = StoryScript.RandomTimelineNumber();
	public static int nextTimelineB2 = -1;
	public static int nextTimelineA3 = StoryScript.RandomTimelineNumber();
	public static int nextTimelineB3 = -1;

	public int timelineID;

	public AlternateTimeline(int id)
	{
		timelineID = id;
	}

	public static bool HasTimeline(int id)
	{
		return (timelineA != null && timelineA.timelineID == id) || (timelineB != null && timelineB.timelineID == id);
	}

	public static string TimelineName(int id)
	{
		switch (id)
		{
		case 1: return "Crimson Era";
		case 2: return "Age of Beasts";
		case 3: return "Silent Wheel";
		case 4: return "Twilight Realm";
		case 5: return "Frozen Hour";
		case 6: return "Shattered Sands";
		case 7: return "Strangers' Path";
		case 8: return "Iron Dawn";
		case 9: return "Verdant Echo";
		case 10: return "Hollow Moon";
		case 11: return "Quickened Time";
		case 12: return "Lone Wanderer";
		case 1000: return "Halloween";
		case 1001: return "Winter";
		default: return "Timeline " + id;
		}
	}

	public string TimelineDescription()
	{
		switch (timelineID)
		{
		case 2:
			return "Age of Beasts: the Forest's paths to other buildings are closed, and a new random team is made of Beasts only.";
		case 7:
			return "Strangers' Path: your Heroes are replaced by a random new team, and a Hero leaving the Training Grounds joins the party.";
		case 11:
			return "Quickened Time: visitors keep the level they arrive with, and training is 100x faster.";
		case 12:
			return "Lone Wanderer: a new random team holds a single Hero.";
		case 1000:
			return "Halloween: trade pumpkins at the Seasonal Shop for Halloween equipment, the Jack O' Lantern and the Pumpkin Head.";
		case 1001:
			return "Winter: trade presents at the Seasonal Shop for Winter equipment, the Holiday Teddy and Sinterklaas.";
		default:
			return TimelineName(timelineID) + ": " + TMModifier() + "x TM.";
		}
	}

	/// <summary>
	/// The time mana reward multiplier of this timeline.
	/// </summary>
	public float TMModifier()
	{
		switch (timelineID)
		{
		case 2: return 1.5f;
		case 7: return 2f;
		case 11: return 0.75f;
		case 12: return 2.5f;
		case 1000:
		case 1001: return 1f;
		default: return 1.25f;
		}
	}
}
