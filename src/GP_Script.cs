using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a round in GP_Scene: makes the nails, counts the targets down, and ends the level when
/// they run out or a nail hits a stuck one.
/// </summary>
public class GP_Script : MonoBehaviour {

    public static bool isGameFinished;

    public int current_Level;
    public int nail_number;
    public int targetNails;
    public int Trophies_Count;
    // Stuck nails shown on the ball, one entry a level.
    public int[] No_Fixed_Nails;

    public GameObject Nail;
    public GameObject Fixed_Nail;
    public GameObject HitParticle;
    public GameObject DroppingNailsParent;
    public GameObject Ball;
    public GameObject BallPieces;
    public GameObject LevelCompletePanel;
    public GameObject GameOverPanel;
    public Text LevelText;

    private GameObject currentNail;
    private PopUps_Script PopUps;

	// Set in Awake, since TestBall_Script reads the level in its Start.
	void Awake () {
		isGameFinished = false;
		// Levels count from 1; past the last entry of No_Fixed_Nails the last level repeats.
		current_Level = System.Math.Min (System.Math.Max (PlayerPrefs.GetInt ("Level"), 1), No_Fixed_Nails.Length);
	}

	void Start () {
		PopUps = GameObject.FindGameObjectWithTag ("AllPopUps").GetComponent<PopUps_Script> ();
		CreateNewNail ();
	}

	// A tap shoots the waiting nail; the next one comes when this one sticks.
	void Update () {
		if (Input.GetMouseButtonDown (0) && currentNail && !isGameFinished) {
			currentNail.GetComponent<Nail_Script> ().Shoot ();
			currentNail = null;
		}
	}

	public void CreateNewNail () {
		LevelText.text = "Level " + current_Level + "  Nails " + targetNails;
		if (targetNails > 0) {
			nail_number++;
			currentNail = Instantiate (Nail, transform);
			ChangeNailImage ();
		} else {
			LevelComplete ();
		}
	}

	void LevelComplete () {
		isGameFinished = true;
		PlayerPrefs.SetInt ("Level", current_Level + 1);
		BankTrophies ();
		Ball.SetActive (false);
		BallPieces.SetActive (true);
		LevelCompletePanel.SetActive (true);
		DMAD.Instance.ShowInterstitial (current_Level.ToString ());
	}

	//a nail hit a stuck nail
	public void EndNail () {
		isGameFinished = true;
		BankTrophies ();
		GameOverPanel.SetActive (true);
		DMAD.Instance.ShowInterstitial (current_Level.ToString ());
	}

	// The count goes back to 0, so no trophy is banked twice.
	void BankTrophies () {
		PopUps.generateTrophies (Trophies_Count);
		Trophies_Count = 0;
	}

	public void ChangeNailImage () {
		if (currentNail) {
			currentNail.GetComponent<Image> ().sprite = GameManager.Instance.SelectedNailImage;
		}
	}
}
