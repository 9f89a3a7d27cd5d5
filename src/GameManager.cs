using UnityEngine;

/// <summary>
/// Persistent holder of the settings and choices that every scene reads and writes; it lives on
/// the object that DontDestoryObject keeps across scene loads.
/// </summary>
public class GameManager : MonoBehaviour {

    public static GameManager Instance;

    public bool Mute;
    public bool Vibration;
    public bool leftHand;
    public int PackId;
    public Sprite SelectedNailImage;
    public int nail_Streak;
    // Which button asked for the rewarded video: "Resume", "Cups", "Store" or "Life".
    public string RewardedVdoFrom = string.Empty;
    public bool isRewarding;

	void Awake () {
		// A destroyed earlier instance reads as null, so the newest live one takes over.
		if (Instance == null) {
			Instance = this;
		}
	}
}
