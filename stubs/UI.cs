// Stand-in for Unity's UI components, not the real engine: they only hold what the scripts set.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	// Clicks come from the host calling the scripts' handlers.
	public class Button : MonoBehaviour
	{
	}

	public class Dropdown : MonoBehaviour
	{
		public int value;
		public List<OptionData> options = new List<OptionData>();

		public void AddOptions(List<string> options)
		{
			this.options.AddRange(options.ConvertAll(o => new OptionData(o)));
		}

		public class OptionData
		{
			public string text;

			public OptionData(string text)
			{
				this.text = text;
			}
		}
	}
}
