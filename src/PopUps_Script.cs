using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The dialogs of GP_Scene: game over, level complete, purchases and the offer buttons.
/// </summary>
public class PopUps_Script : MonoBehaviour {

    public Text TrophiesText;
    public GameObject TrophieEffect;
    public GameObject RemoveAdsBtn;
    public GameObject GameOverPanel;
    public GameObject IAP_Dialog;
    public GameObject Congrats_IAP_Dialog;
    public GameObject[] OfferBtns;

	void Start () {
		CheckPurchased_NoAds ();
	}

	void Update () {
		TrophiesText.text = PlayerPrefs.GetInt ("TotalTrophies").ToString ();
	}

	public void generateTrophies (int n) {
		PlayerPrefs.SetInt ("TotalTrophies", PlayerPrefs.GetInt ("TotalTrophies") + n);
		Instantiate (TrophieEffect, transform);
	}

	public void CheckPurchased_NoAds () {
		if (PlayerPrefs.GetInt ("HideAds") != 0) {
			RemoveAdsBtn.SetActive (false);
		}
	}

	public void Hide_IAP_Dialogs () {
		IAP_Dialog.SetActive (false);
	}

	public void Show_Congrats_IAP_Dialog () {
		Congrats_IAP_Dialog.SetActive (true);
	}

	//the rewarded video lets the round go on
	public void ResumeWith_RV () {
		GameOverPanel.SetActive (false);
		GP_Script.isGameFinished = false;
		GameObject.FindGameObjectWithTag ("GameController").GetComponent<GP_Script> ().CreateNewNail ();
	}

	//hides the offer button named btnName and shows another one at random
	public void ShowRandomBtn (string btnName) {
		List<GameObject> others = new List<GameObject> ();
		foreach (GameObject btn in OfferBtns) {
			if (btn.name == btnName) {
				btn.SetActive (false);
			} else {
				others.Add (btn);
			}
		}
		others [Random.Range (0, others.Count)].SetActive (true);
	}

	//next level or again: the saved level plays
	public void PlayAgain () {
		SceneManager.LoadScene ("GP_Scene");
	}

	public void Home () {
		SceneManager.LoadScene ("MainMenu");
	}
}
