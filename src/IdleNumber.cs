using System;
using System.Globalization;

/// <summary>
/// A game amount (gold, gems, time mana...) held as a double.
/// </summary>
[System.Serializable]
public class IdleNumber
{
	public double number;

	public IdleNumber(double n)
	{
		number = n;
	}

	public double toDouble()
	{
		return number;
	}

	public bool IsGreaterThanOrEqualTo(IdleNumber n)
	{
		return number >= n.number;
	}

	public bool IsGreaterThanOrEqualTo(double n)
	{
		return number >= n;
	}

	public void SubtractNumber(IdleNumber n)
	{
		number -= n.number;
	}

	public void SubtractNumber(double n)
	{
		number -= n;
	}

	public void AddNumber(double n)
	{
		number += n;
	}

	/// <summary>
	/// Short text: whole numbers below 1000, then K, M, B and T with two decimals
	/// (1399680 gives "1.40M"), scientific notation beyond.
	/// </summary>
	public string StringVersionC()
	{
		double a = Math.Abs(number);
		if (a < 1000)
			return Math.Floor(number).ToString("0", CultureInfo.InvariantCulture);
		string[] units = { "K", "M", "B", "T" };
		for (int i = 0; i < units.Length; i++)
		{
			double d = Math.Pow(1000, i + 1);
			if (Math.Round(a / d, 2) < 1000)
				return (number / d).ToString("0.00", CultureInfo.InvariantCulture) + units[i];
		}
		return number.ToString("0.00e0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// "m:ss" under an hour, "h:mm:ss" from an hour up; 1800 gives "30:00".
	/// </summary>
	public static string FormatTimeB(float seconds)
	{
		int s = (int)Math.Ceiling(seconds);
		if (s < 3600)
			return (s / 60) + ":" + (s % 60).ToString("00");
		return (s / 3600) + ":" + (s / 60 % 60).ToString("00") + ":" + (s % 60).ToString("00");
	}
}
