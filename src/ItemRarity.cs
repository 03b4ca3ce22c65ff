/// <summary>
/// Two named rarity grades; epic's value is one below legendary's.
/// </summary>
public enum ItemRarity
{
	epic = 2,
	legendary = 3
}
