/*
 * Exercises the settings panel, the like and share buttons, the remove-ads purchase, the hourly
 * gift timer and the XP bar through clicks and simulated time. Results are checked in PlayerPrefs,
 * audio volume, printed lines and which objects are active. Settings flags live on
 * GameManager.Instance, which survives the move from MainMenu to GP_Scene, so a panel reopened in
 * the other scene must draw its buttons from those flags.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Settings_switch_and_show_again_when_the_panel_reopens_in_the_other_scene()
    {
        ToMenu();
        Click("Settings", "SetActive", "true");
        Click("Settings", "MusicOn");
        Click("Settings", "VibrationOff");
        Click("Settings", "LeftHandOff");
        // In this code MusicOn mutes the listener to volume 0, and the three clicks together leave
        // Mute, Vibration and leftHand all true.
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Printed("[vibrate]"));
        Assert.True(GameManager.Instance.Mute && GameManager.Instance.Vibration && GameManager.Instance.leftHand);
        Click("Settings", "HideSettingsMenu");
        Click("GameController", "Play");
        // One step lets the Play click finish loading GP_Scene before the panel is opened there.
        Engine.Step();
        Click("Settings", "SetActive", "true");
        Assert.True(Active("MusicOffBtn") && Active("VibrationOnBtn") && Active("LeftHandOnBtn"));
        Assert.False(Active("MusicOnBtn") || Active("VibrationOffBtn") || Active("LeftHandOffBtn"));

        Click("Settings", "MusicOff");
        Click("Settings", "VibrationOn");
        Click("Settings", "LeftHandOn");
        Assert.Equal(1f, AudioListener.volume);
        Assert.False(GameManager.Instance.Mute || GameManager.Instance.Vibration || GameManager.Instance.leftHand);
        Assert.True(Active("MusicOnBtn") && Active("VibrationOffBtn") && Active("LeftHandOffBtn"));
    }

    [Theory]
    [InlineData("MainMenu")]
    [InlineData("GP_Scene")]
    public void Each_like_page_rewards_its_trophies_once(string scene)
    {
        if (scene == "GP_Scene") ToGame(); else ToMenu();
        Click("Settings", "SetActive", "true");
        Click("Settings", "FB_Like");
        Click("Settings", "YT_Like");
        Engine.Wait(1);
        // Both likes together bring an empty total to 75, and the second round of clicks must add
        // nothing, so each like pays at most once and its button's first child stays hidden.
        Assert.Equal(75, Pref("TotalTrophies"));
        Assert.True(Printed("[open url] https://www.facebook.com/"));
        Assert.True(Printed("[open url] https://www.youtube.com/"));
        Assert.False(Find("Fb_Btn").transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Find("YT_Btn").transform.GetChild(0).gameObject.activeSelf);
        Click("Settings", "FB_Like");
        Click("Settings", "YT_Like");
        Engine.Wait(1);
        Assert.Equal(75, Pref("TotalTrophies"));
    }

    [Fact]
    public void Share_asks_for_a_login_then_shares_and_remove_ads_starts_the_purchase_unless_bought()
    {
        ToMenu();
        Click("Settings", "SetActive", "true");
        Click("Settings", "FB_Share");
        Assert.True(Printed("[facebook] login granted"));
        Assert.True(Printed("[facebook] shared https://play.google.com/"));
        Click("Settings", "BuyNoAds");
        // The purchase is started and refused, since the test store's next purchase is unpaid
        // unless nextPurchasePaid is set.
        Assert.True(Printed("[billing] nailhit_ads_remove not paid"));
        // Clearing the output lets the check below see only lines printed after HideAds is 1, and
        // with it set neither BuyNoAds button reaches billing.
        Engine.Output.Clear();
        PlayerPrefs.SetInt("HideAds", 1);
        Click("Settings", "BuyNoAds");
        Click("NailStore", "BuyNoAds");
        Assert.False(Printed("[billing]"));
    }

    [Fact]
    public void The_gift_gives_its_trophies_and_two_hours_that_carry_over_a_pause_a_quit_and_a_new_start()
    {
        ToMenu();
        // Unity resumes the app at its first start, before any pause was saved.
        Engine.Pause(false);
        Engine.Wait(1);
        Assert.False(Printed("Exception"));
        Assert.True(Active("ReadyGift"));
        Assert.Equal("Ready", Find("RewTimer").GetComponent<Text>().text);
        Click("HourlyReward", "claimReward");
        Engine.Wait(1);
        // Claiming pays 20 and starts a two-hour wait: 7200 seconds less about one second shows as
        // 01 : 59 : 5x.
        Assert.Equal(20, Pref("TotalTrophies"));
        Assert.False(Active("ReadyGift"));
        Assert.True(Find("DailyGift").GetComponent<Image>().enabled);
        Assert.StartsWith("01 : 59 : 5", Find("RewTimer").GetComponent<Text>().text);
        // The trophy effect pops up.
        Assert.True(Find("TrophieEffect(Clone)").GetComponent<Rigidbody2D>().velocity.y > 0);

        Engine.Pause(true);
        // A pause followed by a resume must neither reset nor skip the countdown.
        Engine.Pause(false);
        Engine.Wait(1);
        Assert.StartsWith("01 : 59 : 5", Find("RewTimer").GetComponent<Text>().text);

        Engine.Quit();
        // Quitting saves the seconds left, and 7200 minus the few seconds elapsed falls between
        // 7190 and 7199.
        Assert.InRange(Pref("TimeLeftForHourlyReward"), 7190, 7199);
        // Restarting with prefs kept checks that the saved seconds are reloaded, so the gift stays
        // locked and pays no second 20.
        Engine.Reset(clearPrefs: false);
        Scenes.Register();
        ToMenu();
        Assert.StartsWith("01 : 59 : 5", Find("RewTimer").GetComponent<Text>().text);
        Assert.False(Active("ReadyGift"));
        Assert.Equal(20, Pref("TotalTrophies"));
    }

    [Fact]
    public void The_XP_bar_grows_a_quarter_each_showing_and_a_full_bar_gives_a_second_chance()
    {
        ToGame();
        for (int showing = 1; showing <= 4; showing++)
        {
            Click("LevelComplete", "SetActive", "true");
            // Each showing starts at the previous fill and grows a quarter within 1.1 seconds: 0
            // to 0.25, then 0.25 to 0.5, up to 1.
            Assert.Equal((showing - 1) * 0.25f, Find("XpBar").transform.localScale.x);
            Engine.Wait(1.1f);
            Assert.Equal(showing * 0.25f, Find("XpBar").transform.localScale.x);
            Click("LevelComplete", "SetActive", "false");
        }
        // A full bar grants one second chance and saves its scale as 0, so the fifth showing
        // starts empty.
        Assert.Equal(1, Pref("SecondChance"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("XpBarScale"));
        Click("LevelComplete", "SetActive", "true");
        Assert.Equal(0f, Find("XpBar").transform.localScale.x);
    }
}
