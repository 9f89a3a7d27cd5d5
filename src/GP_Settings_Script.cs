/*
 * Runs the settings menu: each toggle writes a flag to GameManager and swaps a pair of buttons,
 * and Start restores the buttons from those flags. The Facebook and YouTube buttons open a page
 * and grant trophies once, using PlayerPrefs flags. The trophies go to a popup component in
 * GP_Scene or to the main menu in any other scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GP_Settings_Script : MonoBehaviour
{
    public GameObject MusicOffBtn;
    public GameObject MusicOnBtn;

    public GameObject VibrationOffBtn;
    public GameObject VibrationOnBtn;

    public GameObject LeftHandOffBtn;
    public GameObject LeftHandOnBtn;

    public GameObject Fb_Btn;
    public GameObject YT_Btn;
    void Start()
    {
        SetPreviousValues();
        FB_YT_Liked();
    }

    /// <summary>
    /// Silences all audio by setting listener volume to zero and records Mute so SetPreviousValues
    /// shows the same state later.
    /// </summary>
    public void MusicOn()
    {
        AudioListener.volume = 0f;
        MusicOffBtn.SetActive(true);
        MusicOnBtn.SetActive(false);
        GameManager.Instance.Mute = true;
    }
    public void MusicOff()
    {
        AudioListener.volume = 1;
        MusicOffBtn.SetActive(false);
        MusicOnBtn.SetActive(true);
        GameManager.Instance.Mute = false;
    }



    public void VibrationOn()
    {
        GameManager.Instance.Vibration = false;
        VibrationOffBtn.SetActive(true);
        VibrationOnBtn.SetActive(false);
    }
    public void VibrationOff()
    {
        GameManager.Instance.Vibration = true;
        VibrationOffBtn.SetActive(false);
        VibrationOnBtn.SetActive(true);
        // Vibrates once when vibration is enabled.
        Handheld.Vibrate();
    }


    public void LeftHandOn()
    {
        GameManager.Instance.leftHand = false;
        LeftHandOffBtn.SetActive(true);
        LeftHandOnBtn.SetActive(false);
    }
    public void LeftHandOff()
    {
        GameManager.Instance.leftHand = true;
        LeftHandOffBtn.SetActive(false);
        LeftHandOnBtn.SetActive(true);
    }

    public void BuyNoAds()
    {
        // HideAds set to 1 means removal is already bought, so no purchase is started.
        if (PlayerPrefs.GetInt("HideAds") != 1)
        {
            IAPManager.Instance.BuyRemove_Ads();
        }
    }
    public void FB_Share()
    {
        DMAD.Instance.ShareOnFacebook();
    }
    public void FB_Like()
    {
        Application.OpenURL("https://www.facebook.com/exampleapps");
        // GetInt gives 0 for a missing key, so the 50 trophies are granted only on the first
        // press, and the flag blocks repeats.
        if (PlayerPrefs.GetInt("FBlike") == 0)
        {
            StartCoroutine(CallGenerateTrophies(50));
            PlayerPrefs.SetInt("FBlike", 1);
        }
        // After a second, refreshes the buttons so the child of a liked button is hidden.
        Invoke("FB_YT_Liked", 1f);
    }

    public void YT_Like()
    {
        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
        if (PlayerPrefs.GetInt("YTlike") == 0)
        {
            StartCoroutine(CallGenerateTrophies(25));
            PlayerPrefs.SetInt("YTlike", 1);
        }
        Invoke("FB_YT_Liked", 1f);
    }

    IEnumerator CallGenerateTrophies(int n)
    {
        // Waits briefly before calling into the scene's popup component.
        yield return new WaitForSeconds(0.3f);
        // GP_Scene uses the AllPopUps object; any other scene must have a GameController-tagged
        // object with MainMenu.
        if (Application.loadedLevelName == "GP_Scene")
        {
            GameObject.FindGameObjectWithTag("AllPopUps").GetComponent<PopUps_Script>().generateTrophies(n);
        }
        else
        {
            GameObject.FindGameObjectWithTag("GameController").GetComponent<MainMenu>().generateTrophies(n);
        }
    }

    //set previous values of Music,vibration and left hand
    public void SetPreviousValues()
    {
        // Only true flags change the buttons, so a false setting keeps the buttons as they were
        // set in the scene.
        if (GameManager.Instance.Mute)
        {
            MusicOffBtn.SetActive(true);
            MusicOnBtn.SetActive(false);
        }
        if (GameManager.Instance.Vibration)
        {
            VibrationOffBtn.SetActive(false);
            VibrationOnBtn.SetActive(true);
        }
        if (GameManager.Instance.leftHand)
        {
            LeftHandOffBtn.SetActive(false);
            LeftHandOnBtn.SetActive(true);
        }
    }
    /// <summary>
    /// A nonzero flag hides the first child of that button.
    /// </summary>
    void FB_YT_Liked()
    {
        if (PlayerPrefs.GetInt("YTlike") != 0)
        {
            YT_Btn.transform.GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("FBlike") != 0)
        {
            Fb_Btn.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    public void HideSettingsMenu()
    {
        gameObject.SetActive(false);
    }
}
