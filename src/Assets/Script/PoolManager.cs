/*
 * Keeps inactive GameObjects for reuse, matched by a name string. Put parents an object under the
 * pool's transform and deactivates it. Get takes the first entry with that name out of the list
 * and reactivates it. Clear destroys everything stored. Init must run before Put so the pool
 * transform is set.
 */
using UnityEngine;
using System.Collections.Generic;


public class PoolGo
{
	public string name;
	public GameObject go;
}

public class PoolManager : MonoBehaviour {
	
	
	private Transform trmPool;
	private List<PoolGo> FreeGoList = new List<PoolGo>();
	public static int cnum = 0;
	
	private static PoolManager ins = null;
	
	void Awake()
	{
		ins = this;
	}

	void OnDestroy()
	{
		ins = null;
	}

    public static PoolManager GetIns()
	{
		return ins;
	}

	public void Init()
	{
		trmPool = this.transform;
	}



	public void Put(string name, GameObject gameObj)
	{
		PoolGo poolGo = null;
		// Searches by object reference, so putting the same object twice updates its entry instead
		// of adding a duplicate.
		for (int i = 0; i < FreeGoList.Count; i++)
		{
			if (FreeGoList[i].go == gameObj)
			{
				poolGo = FreeGoList[i];
				break;
			}
			
		}


		if (poolGo == null)
		{
			poolGo = new PoolGo();
			FreeGoList.Add(poolGo);
		}

		poolGo.name = name;
		poolGo.go = gameObj;
		
		gameObj.transform.parent = trmPool;
		gameObj.SetActive(false);
	}

	/// <summary>
	/// Returns the wrapper, or null when no free entry has that name, so callers must check.
	/// </summary>
	public PoolGo Get(string name)
	{
		PoolGo obtainPoolGo = null;
		//query
		for (int i = 0; i < FreeGoList.Count; i++)
		{
			obtainPoolGo = FreeGoList[i];

            if (obtainPoolGo.name.Equals(name))
			{
				// Removed from the list so the same object is not handed out twice until it is Put
				// back.
				FreeGoList.RemoveAt(i);
                obtainPoolGo.go.SetActive(true);
				return obtainPoolGo;
			}
			obtainPoolGo = null;
        }

        return obtainPoolGo;
	}
    public void Clear()
	{
        // Walks backwards so RemoveAt does not shift entries that have not yet been visited.
        for (int i = FreeGoList.Count - 1; i >= 0; i--)
        {
            DestroyImmediate(FreeGoList[i].go);
            FreeGoList.RemoveAt(i);
        }
    }
}
