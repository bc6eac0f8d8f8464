/*
 * Makes each Item with a new ItemInfo and the next ID from a static counter.
 */
using UnityEngine;

public class ItemFactory
{
	public static int ItemIDCounter = 0;

	public static Item CreateItem(SpriteInfo info)
	{
		info.itemInfo = new ItemInfo();
		Item item = TSprite.Create<Item>(info, SpriteManager.SPRITE_TYPE_ITEM, ItemIDCounter++);
		item.Init();
		return item;
	}
}
