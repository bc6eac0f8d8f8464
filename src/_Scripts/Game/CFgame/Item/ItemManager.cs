/*
 * Shows one randomly chosen item from a pool each time a Timer reports ready; StartGenerateItem
 * starts the timer and tUpdate polls it. The shown item leaves the pool until Reset returns it
 * marked BE_GET. Awake and OnDestroy set and clear the static instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemManager : MonoBehaviour 
{
	private Timer ItemTimer = new Timer();
	private List<Item> itemList = new List<Item>();
	private Item curItem;
	
	private static ItemManager ins;   
	public static ItemManager GetIns()
	{
		return ins;
	}
	
	private void Awake()
	{
		ins = this;
	}
	
	private void OnDestroy()
	{
		ins = null;
	}
	
	//-------------------------------------------------
	
	public void StartGenerateItem(float durSec)
	{
		ItemTimer.Start(durSec);
	}
	
	public void tUpdate()
	{
		if(ItemTimer.IsOK())
		{
			int index = Random.Range(0, itemList.Count);
			// An empty pool yields index 0, which fails this check, so the timer is not reset.
			if(index < 0 || index > itemList.Count - 1)
				return;
			
			itemList[index].State = Item.SHOW;
			
			curItem = itemList[index];
			itemList.RemoveAt(index);
			
			ItemTimer.Reset();
		}
	}
	
	public void AddItem(Item item)
	{
		itemList.Add(item);
	}
	
	public void ClearItemList()
	{
		itemList.Clear();
	}
	
	public void Reset()
	{
		if(null != curItem)
		{
			curItem.State = Item.BE_GET;
			AddItem(curItem);
			curItem = null;
		
			
		}
	}
}
