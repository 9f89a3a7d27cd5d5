using UnityEngine;

public class WatchVidReward : MonoBehaviour {

	//unlocks the first reward nail of the store that is still locked
	public void GiveReward () {
		foreach (GameObject nail in GameObject.FindGameObjectWithTag ("NailStore").GetComponent<Store> ().AllNailImages) {
			ItemDetails_Script item = nail.GetComponent<ItemDetails_Script> ();
			if (item.isPlayReward && PlayerPrefs.GetInt ("UnLocked_Nail" + item.id) != 1) {
				PlayerPrefs.SetInt ("UnLocked_Nail" + item.id, 1);
				nail.SendMessage ("UnlockItem");
				return;
			}
		}
	}
}
