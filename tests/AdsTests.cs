/*
 * Drives the menu and game scenes through GameTest's helpers to check the banner, the rate-us and
 * more-games links, rewarded videos and the cross promotion. Results are read from printed output
 * lines and from PlayerPrefs integers, and a missing key reads as 0 because each test starts with
 * empty prefs. The singletons GameManager.Instance and DMAD.Instance outlive scene loads, and
 * RewardedVdoFrom must name the reward's source before a video callback fires.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void The_banner_shows_at_start_and_the_menu_opens_the_rate_us_and_more_games_links()
    {
        ToMenu();
        Assert.True(Printed("[analytics] BannerReqested"));
        Assert.True(Printed("[ad] banner shown"));
        Click("GameController", "RateUs");
        Click("GameController", "MoreGames");
        Assert.True(Printed("[analytics] RateUsBtnPressed"));
        Assert.True(Printed("[open url] market://details?id=com.example.nails"));
        Assert.True(Printed("[analytics] MoreFunBtnPressed"));
        Assert.True(Printed("[open url] market://search?q=oxoapps&c=apps"));
    }

    [Fact]
    public void The_Cups_video_gives_fifty_trophies_in_the_menu_once_watched()
    {
        ToMenu();
        // A video closed as soon as it starts gives nothing.
        GameManager.Instance.RewardedVdoFrom = "Cups";
        DMAD.Instance.HandleRewardBasedVideoStarted(null, EventArgs.Empty);
        DMAD.Instance.HandleRewardBasedVideoClosed(null, EventArgs.Empty);
        Engine.Wait(0.5f);
        Assert.Equal(0, Pref("TotalTrophies"));

        // A full watch pays 0 + 50 = 50 after half a second and resets the source to an empty
        // string.
        Click("NailStore", "WatchVideo", "Cups");
        Engine.Wait(0.5f);
        Assert.True(Printed("[ad] rewarded video shown"));
        Assert.True(Printed("[analytics] RewardedAdShown"));
        Assert.Equal(50, Pref("TotalTrophies"));
        Assert.Equal("", GameManager.Instance.RewardedVdoFrom);
    }

    [Fact]
    public void The_cross_promotion_loads_again_after_it_closes()
    {
        ToMenu();
        DMAD.Instance.ShowCrossPromotion("0");
        Engine.Wait(1.5f);
        DMAD.Instance.ShowCrossPromotion("0");
        Engine.Wait(1.5f);
        // A second show only happens if a new interstitial is requested after the first one
        // closes.
        Assert.Equal(2, Engine.Output.Count(line => line == "[ad] interstitial shown"));
    }

    [Fact]
    public void In_the_game_the_Cups_video_gives_fifty_trophies_and_swaps_its_offer_button_and_the_Life_video_a_second_chance()
    {
        ToGame();
        Click("NailStore", "WatchVideo", "Cups");
        Engine.Wait(0.5f);
        Assert.Equal(50, Pref("TotalTrophies"));
        Assert.False(Active("RV"));
        // Exactly one of Pack and Life is active after the swap, which the exclusive or checks.
        Assert.True(Active("Pack") ^ Active("Life"));
        Click("NailStore", "WatchVideo", "Life");
        Engine.Wait(0.5f);
        Assert.Equal(1, Pref("SecondChance"));
        // The Life reward sets SecondChance and leaves the 50 trophies from the Cups video
        // unchanged.
        Assert.Equal(50, Pref("TotalTrophies"));
    }

    [Fact]
    public void Offline_loads_fail_and_are_asked_for_again_once_online()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        ToMenu();
        Assert.False(DMAD.Instance.isRV_Loaded);
        Assert.True(Active("RV_Cups_Disable"));
        Click("NailStore", "WatchVideo", "Cups");
        Engine.Wait(0.5f);
        Assert.Equal(0, Pref("TotalTrophies"));
        Assert.DoesNotContain(Engine.Output, line => line.Contains("Exception"));

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Ten seconds of simulated time lets the failed load be retried once the network is back.
        Engine.Wait(10);
        Assert.True(DMAD.Instance.isRV_Loaded);
        Click("NailStore", "DisableRvBtn");
        Assert.False(Active("RV_Cups_Disable"));
        Click("NailStore", "WatchVideo", "Cups");
        Engine.Wait(0.5f);
        Assert.Equal(50, Pref("TotalTrophies"));
    }
}
