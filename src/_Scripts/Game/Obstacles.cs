/*
 * Records the children of the obstacle group at Start. ActivateChild later switches them back on,
 * re-enables colliders and models, returns coins and stars to their starting spots and hides
 * leftover effects. DeactivateChild switches them off.
 */
using UnityEngine;
using System.Collections.Generic;

public class Obstacles : MonoBehaviour {
	public List<GameObject> elements = new List<GameObject>();
	public List<Vector3> posList = new List<Vector3>();
	public List<GameObject> CoinStarGOList = new List<GameObject>();
	public List<GameObject> ObsGOList = new List<GameObject>();

	void Start()
	{
		foreach(Transform t in transform)
		{
			// The two trigger children are never toggled, and elements and posList stay parallel,
			// index for index.
			if (!t.name.Equals("obsfronttrigger") && !t.name.Equals("obsbacktrigger"))
			{
				elements.Add(t.gameObject);
				posList.Add(new Vector3(t.position.x, t.position.y, t.position.z));
			}

			// This test is independent of the one above, so the trigger children also land in
			// ObsGOList.
			if (t.name.Equals("coin") || t.name.Equals("coin2") ||t.name.Equals("star") || t.name.Equals("star2")) {
					CoinStarGOList.Add (t.gameObject);
			} else {
					ObsGOList.Add (t.gameObject);
			}
		}
	}
	
	void EnableDisable(GameObject what, bool activate)
	{
		what.SetActive(activate);
	}

	public void DeactivateChild()
	{
		for (int i = 0; i < elements.Count; i++)
		{
			EnableDisable(elements[i], false);
		}
	}

	public void ActivateChild()
	{
		for(int i = 0; i < elements.Count; i++)
		{
						EnableDisable (elements [i], true);

						if (elements [i].collider2D != null)
								elements [i].collider2D.enabled = true;

						// Each element needs a child named "modle", which is used without a null
						// check.
						elements [i].transform.FindChild ("modle").gameObject.SetActive (true);
						if (elements [i].tag.Equals ("tagcoin") || elements [i].tag.Equals ("tagstar")) {
								// Collected coins and stars are moved back to the world position
								// saved at Start.
								elements [i].transform.position = posList [i];
								elements [i].transform.FindChild ("eff").gameObject.SetActive (false);
						}

						Transform eff = elements [i].transform.FindChild("eff");
						if(null != eff)
						{
							Transform bombeff = eff.FindChild("bombeff");
							if(null != bombeff && bombeff.gameObject.activeSelf)
							{
								bombeff.gameObject.SetActive(false);
							}
						}
		}
	}
}
