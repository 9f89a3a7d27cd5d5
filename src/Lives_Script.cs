using UnityEngine;

public class Lives_Script : MonoBehaviour {

	//one more second chance, the counter that the XP bar fills too
	public void CallBuyPowerUp () {
		PlayerPrefs.SetInt ("SecondChance", PlayerPrefs.GetInt ("SecondChance") + 1);
	}
}
