/*
 * Runs the nail store panel, keeping unlocked nails, the selected nail, trophy count and
 * ad-removal flag in PlayerPrefs. Awake finds the GameController's script for the loaded scene. In
 * MainMenu it also unlocks nail 0 and restores the selected nail's sprite into GameManager. Buying
 * a nail spends trophies and selects it. Close has the scene's controller refresh its nail image
 * before the panel's first child is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store : MonoBehaviour {

    private GP_Script gpR_Objects;
    private MainMenu MM_Objects;
    public GameObject nailWhite;

    public GameObject[] AllNailImages;
    public GameObject NotEnoughTrophies;

    //Reward Disable    
    public GameObject RV_Cups_Disable, RV_Un_Disable, RemoveAdsBtn;

    private void Awake() {

        // Any scene other than MainMenu takes the GP_Script path, but ChangeNail only calls it
        // when the scene is GP_Scene.
        if (Application.loadedLevelName == "MainMenu") {

            MM_Objects = GameObject
                .FindGameObjectWithTag("GameController")
                .GetComponent<MainMenu>();

            // GetInt returns 0 for a missing key, so on first run nail 0 becomes owned.
            if (PlayerPrefs.GetInt("UnLocked_Nail0") != 1) {

                PlayerPrefs.SetInt("UnLocked_Nail0", 1);
            }
            for (int i = 0; i < AllNailImages.Length; i++) {

                // SelectedNail also reads 0 when unset, which matches nail 0; if no id matches,
                // the sprite is left as it was.
                if (PlayerPrefs.GetInt("SelectedNail") == AllNailImages[i].GetComponent<ItemDetails_Script>().id) {

                    // Child 1 of each nail item holds the Image whose sprite is the nail's look;
                    // SelectNail reads the same child.
                    GameManager.Instance.SelectedNailImage =
                        AllNailImages[i].transform.GetChild(1).GetComponent<Image>().sprite;
                    break;
                }
            }
        } else {
            gpR_Objects = GameObject
                .FindGameObjectWithTag("GameController")
                .GetComponent<GP_Script>();
        }
        CheckPurchased_NoAds();
        DisableRvBtn();
    }

    public void BuyNoAds() {

        if (PlayerPrefs.GetInt("HideAds") != 1) {
            IAPManager.Instance.BuyRemove_Ads();
        }
    }
    public void CheckPurchased_NoAds() {

        // Any nonzero HideAds value, not just 1, hides the button.
        if (PlayerPrefs.GetInt("HideAds") != 0) {
            RemoveAdsBtn.SetActive(false);
        }
    }

    public void Close() {

        ChangeNail();
        CheckTrophiesStatus();
        NotEnoughTrophies.SetActive(false);
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }

    private void ChangeNail() {

        if (Application.loadedLevelName == "MainMenu") {
            MM_Objects.ChangeNailImage();
        } else if (Application.loadedLevelName == "GP_Scene") {
            gpR_Objects.ChangeNailImage();
        }
    }

    /// <summary>
    /// A store nail's button: an owned nail is selected; a locked one is bought and selected when
    /// the trophies cover its price, else NotEnoughTrophies shows.
    /// </summary>
    public void SelectNail(GameObject nail) {

        ItemDetails_Script item = nail.GetComponent<ItemDetails_Script>();
        // Owned nails skip payment and go straight to selection below.
        if (PlayerPrefs.GetInt("UnLocked_Nail" + item.id) != 1) {

            // With 100 trophies and price 250 only the warning shows; with 300, 50 remain and the
            // nail unlocks.
            if (PlayerPrefs.GetInt("TotalTrophies") < item.price) {
                NotEnoughTrophies.SetActive(true);
                return;
            }
            PlayerPrefs.SetInt("TotalTrophies", PlayerPrefs.GetInt("TotalTrophies") - item.price);
            PlayerPrefs.SetInt("UnLocked_Nail" + item.id, 1);
            nail.SendMessage("UnlockItem");
        }
        PlayerPrefs.SetInt("SelectedNail", item.id);
        GameManager.Instance.SelectedNailImage = nail.transform.GetChild(1).GetComponent<Image>().sprite;
    }

    // A rewarded video's button; from names the reward: "Cups", "Store", "Resume" or "Life".
    public void WatchVideo(string from) {

        GameManager.Instance.RewardedVdoFrom = from;
        DMAD.Instance.ShowRewardBasedVideo();
    }

    public void CheckTrophiesStatus() {

        // The bound is inclusive: exactly 250 trophies shows nailWhite.
        if (PlayerPrefs.GetInt("TotalTrophies") >= 250) {
            nailWhite.SetActive(true);
        } else {
            nailWhite.SetActive(false);
        }
    }

    public void DisableRvBtn() {

        // The "Disable" objects are shown while no rewarded video is loaded; this runs only from
        // Awake here.
        if (DMAD.Instance.isRV_Loaded == false) {
            RV_Cups_Disable.SetActive(true);
            RV_Un_Disable.SetActive(true);
        } else {
            RV_Cups_Disable.SetActive(false);
            RV_Un_Disable.SetActive(false);
        }
    }
}
