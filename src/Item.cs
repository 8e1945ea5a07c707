/// <summary>
/// How many of an item type the bag holds.
/// </summary>
public class Item
{
	public ItemType type;
	public int count;
}
