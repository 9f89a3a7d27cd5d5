/*
 * Each time the object is enabled, an item whose saved unlock flag is 1 shows its image and second
 * child instead of its first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDetails_Script : MonoBehaviour {

	public int id;
	public int price;
	public bool isPlayReward;

	void OnEnable(){
		UnlockItem ();
	}

	//unlocking item
	void UnlockItem(){
		// An unsaved key reads as 0, so the item's visuals stay unchanged.
		if (PlayerPrefs.GetInt("UnLocked_Nail"+ id) == 1) {
			gameObject.GetComponent<Image>().enabled = true;
			gameObject.transform.GetChild (0).gameObject.SetActive (false);
			gameObject.transform.GetChild (1).gameObject.SetActive (true);
		}
	}
}
