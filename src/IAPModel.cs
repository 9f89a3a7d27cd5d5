using UnityEngine;

public class IAPModel : MonoBehaviour {

    // Trophies of each pack, pack 1 first.
    public int[] PackTrophies;

	//gives the trophies of the pack just bought
	public void GiveReward () {
		int n = PackTrophies [GameManager.Instance.PackId - 1];
		if (Application.loadedLevelName == "GP_Scene") {
			GameObject.FindGameObjectWithTag ("AllPopUps").GetComponent<PopUps_Script> ().generateTrophies (n);
		} else {
			GameObject.FindGameObjectWithTag ("GameController").GetComponent<MainMenu> ().generateTrophies (n);
		}
	}
}
