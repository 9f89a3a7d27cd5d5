/*
 * Covers the nail store, rewarded nail unlocks and in-app purchases, reading results from
 * PlayerPrefs keys such as TotalTrophies, UnLocked_Nail1 and SelectedNail, and from the two child
 * markers on each store button. SelectNail either buys a nail with trophies, refuses it, or only
 * selects a nail already owned. Close then applies the selection to the menu image or, in the
 * game, to the nail. UnityPurchasing.nextPurchasePaid decides whether the next purchase succeeds.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
    /// <summary>
    /// Reads the sprite name of the selection held on GameManager.Instance, which persists across
    /// scenes.
    /// </summary>
    static string Selected => GameManager.Instance.SelectedNailImage.name;

    [Fact]
    public void A_nail_is_bought_with_enough_trophies_refused_without_and_an_owned_one_is_selected()
    {
        PlayerPrefs.SetInt("TotalTrophies", 150);
        ToMenu();
        Click("StorePanel", "SetActive", "true");
        Click("NailStore", "SelectNail", "StoreNail1");
        // 150 trophies less 100 leaves 50, and the nail is unlocked and selected at once, with its
        // first child hidden and its second shown.
        Assert.Equal(50, Pref("TotalTrophies"));
        Assert.Equal(1, Pref("UnLocked_Nail1"));
        Assert.Equal(1, Pref("SelectedNail"));
        Assert.Equal("nail1", Selected);
        Assert.False(Find("StoreNail1").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Find("StoreNail1").transform.GetChild(1).gameObject.activeSelf);

        Click("NailStore", "SelectNail", "StoreNail2");
        // With 50 left, nail 2 is refused: the warning shows, and nothing is spent, unlocked or
        // selected.
        Assert.True(Active("NotEnoughTrophies"));
        Assert.Equal(50, Pref("TotalTrophies"));
        Assert.Equal(0, Pref("UnLocked_Nail2"));
        Assert.Equal("nail1", Selected);

        Click("NailStore", "SelectNail", "StoreNail0");
        Assert.Equal(0, Pref("SelectedNail"));
        Assert.Equal("nail0", Selected);
        Click("NailStore", "SelectNail", "StoreNail1");
        // Selecting the owned nail 1 again costs nothing, so the total stays 50.
        Assert.Equal(50, Pref("TotalTrophies"));

        Click("NailStore", "Close");
        Assert.False(Active("StorePanel"));
        // Close hides the warning, and in the menu nailWhite stays hidden.
        Assert.False(Find("NotEnoughTrophies").activeSelf);
        Assert.False(Find("nailWhite").activeSelf);
        Assert.Equal("nail1", Find("SelectedNail").GetComponent<Image>().sprite.name);

        Click("GameController", "Play");
        Click("StorePanel", "SetActive", "true");
        // GP_Scene's store redraws the unlocked state from prefs.
        Assert.False(Find("StoreNail1").transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void The_rewarded_video_unlocks_the_reward_nails_in_turn_and_closing_in_the_game_shows_the_nail_and_nailWhite()
    {
        PlayerPrefs.SetInt("TotalTrophies", 250);
        ToGame();
        Click("StorePanel", "SetActive", "true");
        // Each Store video unlocks the next reward nail in turn, first 4 and then 5.
        Click("NailStore", "WatchVideo", "Store");
        Engine.Wait(0.5f);
        Assert.Equal(1, Pref("UnLocked_Nail4"));
        Assert.True(Find("StoreNail4").transform.GetChild(1).gameObject.activeSelf);
        Click("NailStore", "WatchVideo", "Store");
        Engine.Wait(0.5f);
        Assert.Equal(1, Pref("UnLocked_Nail5"));

        Click("NailStore", "SelectNail", "StoreNail5");
        Click("NailStore", "Close");
        // Closing in the game shows nailWhite and puts the selected sprite on the live nail.
        Assert.True(Find("nailWhite").activeSelf);
        Assert.Equal("nail5", Find("Nail(Clone)").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void An_unpaid_purchase_grants_nothing()
    {
        ToMenu();
        Click("IAPManager", "Buy_Pack1");
        Click("IAPManager", "BuyRemove_Ads");
        Engine.Wait(0.1f);
        // With nextPurchasePaid left false both purchases fail, and neither the trophies nor
        // HideAds change.
        Assert.True(Printed("OnPurchaseFailed"));
        Assert.Equal(0, Pref("TotalTrophies"));
        Assert.Equal(0, Pref("HideAds"));
        Assert.True(Active("RemoveAdsBtn"));
    }

    [Fact]
    public void Paid_remove_ads_hides_the_remove_ads_buttons_and_the_banner_and_no_banner_comes_at_the_next_start()
    {
        ToMenu();
        UnityPurchasing.nextPurchasePaid = true;
        Click("Settings", "SetActive", "true");
        Click("Settings", "BuyNoAds");
        Engine.Wait(0.1f);
        Assert.Equal(1, Pref("HideAds"));
        Assert.False(Active("RemoveAdsBtn"));
        Assert.False(Find("StoreRemoveAdsBtn").activeSelf);
        // A paid remove-ads purchase sets HideAds, hides both buttons and removes the banner
        // already shown.
        Assert.True(Printed("[ad] banner removed"));

        Engine.Reset(clearPrefs: false);
        Scenes.Register();
        ToGame();
        // After a restart with prefs kept, HideAds stops the banner from being shown.
        Assert.False(Printed("[ad] banner shown"));
        Assert.False(Active("RemoveAdsBtn"));
    }

    [Theory]
    [InlineData("MainMenu")]
    [InlineData("GP_Scene")]
    public void A_paid_pack_gives_its_trophies_and_in_the_game_its_congrats_dialog(string scene)
    {
        if (scene == "GP_Scene") ToGame(); else ToMenu();
        Click("Pack", "SetActive", "true");
        Click("IAP_Dialog", "SetActive", "true");
        UnityPurchasing.nextPurchasePaid = true;
        Click("IAPManager", "Buy_Pack3");
        Engine.Wait(0.1f);
        // Pack 3 pays 500 into an empty total and records Pack3 as 1, and only in GP_Scene does
        // the congrats dialog replace the pack dialog. The null-conditional lets either dialog be
        // missing.
        Assert.Equal(500, Pref("TotalTrophies"));
        Assert.Equal(1, Pref("Pack3"));
        Assert.Equal(scene == "GP_Scene", Find("Congrats_IAP_Dialog")?.activeSelf == true);
        Assert.False(Find("IAP_Dialog")?.activeSelf == true);
    }
}
