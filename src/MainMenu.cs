/*
 * Drives the main menu. Each frame it shows the saved TotalTrophies, and generateTrophies adds to
 * that total and spawns a copy of the trophy effect. It hides the remove-ads button once HideAds
 * is nonzero and shows GameManager's selected nail, so Splash must already have created
 * GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

    public Text TrophiesText;
    public Image NailImage;
    public GameObject RemoveAdsBtn;
    public GameObject TrophieEffect;

	void Start () {
		CheckPurchased_NoAds ();
		ChangeNailImage ();
	}

	void Update () {
		// This is read every frame, so trophies that IAPModel adds through generateTrophies show
		// at once.
		TrophiesText.text = PlayerPrefs.GetInt ("TotalTrophies").ToString ();
	}

	//adds n trophies to the total and pops the trophy effect
	public void generateTrophies (int n) {
		PlayerPrefs.SetInt ("TotalTrophies", PlayerPrefs.GetInt ("TotalTrophies") + n);
		Instantiate (TrophieEffect, transform);
	}

	public void CheckPurchased_NoAds () {
		if (PlayerPrefs.GetInt ("HideAds") != 0) {
			RemoveAdsBtn.SetActive (false);
		}
	}

	public void ChangeNailImage () {
		NailImage.sprite = GameManager.Instance.SelectedNailImage;
	}

	public void Play () {
		SceneManager.LoadScene ("GP_Scene");
	}

	public void RateUs () {
		Application.OpenURL (DMAD.Instance.ShowRateUs ());
	}

	public void MoreGames () {
		Application.OpenURL (DMAD.Instance.ShowMoreFun ());
	}
}
