/// <summary>
/// Item with no stats of its own; it only reports the consumable category.
/// </summary>
public class KConsumableItem : KItem
{
	public override eITEM_CATEGORY GetCategory()
	{
		return eITEM_CATEGORY.CONSUMABLE;
	}
}
