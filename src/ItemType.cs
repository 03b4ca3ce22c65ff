/// <summary>
/// Named item type codes; Equip puts a rune in the rune slot.
/// </summary>
public enum ItemType
{
	shard = 8,
	rune = 500,
	egg = 700,
	schematic = 701
}
