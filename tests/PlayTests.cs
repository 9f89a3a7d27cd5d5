/*
 * Plays the splash, the menu and the game loop end to end: starting a level, tapping nails onto
 * the spinning ball, clearing a level, hitting stuck nails and trophies, and the objects that
 * persist across loads. GP_Script keeps isGameFinished static, so it is read on the type and must
 * be false again after PlayAgain reloads the scene. The GP_Script component is fetched again after
 * each load. ShootAt steps frames until the target sits just past the bottom of the ball, then
 * taps.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void Splash_logs_its_event_fades_in_the_logo_and_opens_the_menu_after_its_delay()
    {
        Engine.Load("Splash");
        // The splash switches scenes between 4.9 and 5.1 seconds after it loads.
        Engine.Wait(4.9f);
        Assert.True(Printed("[analytics] Scene_0"));
        Assert.Equal("Splash", Application.loadedLevelName);
        Assert.True(Find("Logo").GetComponent<Image>().color.a >= 1);
        Assert.False(Find("Logo").GetComponent<FadeInOut>().enabled);
        Engine.Wait(0.2f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // A rewarded video that loads in the first scene, which has no store, throws nothing.
        Assert.DoesNotContain(Engine.Output, line => line.Contains("Exception"));
    }

    [Fact]
    public void Menu_shows_the_trophy_total_and_the_selected_nail_and_Play_opens_the_game()
    {
        PlayerPrefs.SetInt("TotalTrophies", 70);
        PlayerPrefs.SetInt("SelectedNail", 2);
        ToMenu();
        Assert.Equal("70", Find("Trophies").GetComponent<Text>().text);
        Assert.Equal("nail2", Find("SelectedNail").GetComponent<Image>().sprite.name);
        Click("GameController", "Play");
        Engine.Step();
        Assert.Equal("GP_Scene", Application.loadedLevelName);
        Assert.Equal("nail2", Find("Nail(Clone)").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void A_tap_sticks_a_nail_and_the_last_target_clears_the_level_then_the_next_level_plays()
    {
        GP_Script gp = ToGame();
        Assert.Equal(1, gp.current_Level);
        Engine.Tap();
        Engine.Wait(0.5f);
        Assert.True(Find("FixNail1").transform.parent == Find("Ball").transform);
        Assert.Equal("Level 1  Nails 4", Find("Level").GetComponent<Text>().text);
        Assert.Equal(1, GameManager.Instance.nail_Streak);

        // Setting targetNails to 1 makes the next tap the last target, so the level ends on it.
        gp.targetNails = 1;
        Engine.Tap();
        int banked = gp.Trophies_Count;
        Engine.Wait(0.5f);
        Assert.True(GP_Script.isGameFinished);
        // Clearing level 1 saves Level as 2 and moves the round's trophies out, leaving
        // Trophies_Count at 0.
        Assert.Equal(2, Pref("Level"));
        Assert.Equal(0, gp.Trophies_Count);
        Assert.False(Active("Ball"));
        Assert.True(Active("LevelComplete"));
        Assert.True(Active("Loading"));
        // x squared above 0.01 means at least one piece has moved more than 0.1 units from x = 0
        // once the ball breaks.
        Assert.Contains(Children("BallPieces"), p => p.transform.position.x * p.transform.position.x > 0.01f);
        Engine.Wait(1);
        Assert.True(Printed("[ad] interstitial shown"));
        Assert.True(Printed("[analytics] AdShown_Scene_1"));
        Assert.False(Active("Loading"));
        // A tap after the level is over shoots nothing.
        Engine.Tap();
        Assert.Null(Find("Nail(Clone)"));

        Click("AllPopUps", "PlayAgain");
        Engine.Wait(0.1f);
        gp = Find("GameController").GetComponent<GP_Script>();
        Assert.False(GP_Script.isGameFinished);
        // At level 2 the ball carries two fixed nails and one to three trophies, plus two more
        // children beside those.
        Assert.Equal(2, gp.current_Level);
        GameObject[] rim = Children("Ball");
        Assert.Equal(2, rim.Count(g => g.tag == "fixedNail"));
        Assert.InRange(rim.Count(g => g.tag == "Trophie"), 1, 3);
        Assert.Equal(2 + 2 + rim.Count(g => g.tag == "Trophie"), rim.Length);
    }

    [Fact]
    public void The_level_never_passes_the_last_entry_of_the_table()
    {
        PlayerPrefs.SetInt("Level", 99);
        GP_Script gp = ToGame();
        // A saved level of 99 is clamped to the length of No_Fixed_Nails, and that last entry
        // places ten fixed nails.
        Assert.Equal(gp.No_Fixed_Nails.Length, gp.current_Level);
        Assert.Equal(10, Children("Ball").Count(g => g.tag == "fixedNail"));
    }

    [Fact]
    public void A_nail_that_meets_a_stuck_nail_ends_the_round_and_the_Resume_video_lets_it_go_on()
    {
        PlayerPrefs.SetInt("Level", 2);
        GP_Script gp = ToGame();
        GameManager.Instance.Vibration = true;
        GameObject stuck = Children("Ball").First(g => g.tag == "fixedNail");
        ShootAt(stuck);
        Assert.True(GP_Script.isGameFinished);
        Assert.True(Active("GameOver"));
        Assert.True(Printed("[vibrate]"));
        // After the collision targetNails reads 5 and no new nail has spawned.
        Assert.Equal(5, gp.targetNails);
        Assert.Null(Find("Nail(Clone)"));
        Engine.Wait(1.5f);
        Assert.True(Printed("[ad] interstitial shown"));

        Click("NailStore", "WatchVideo", "Resume");
        Engine.Wait(0.5f);
        Assert.False(Active("GameOver"));
        Assert.False(GP_Script.isGameFinished);
        Assert.NotNull(Find("Nail(Clone)"));
        // The Resume reward spawns a nail and keeps isRewarding true for a short window that has
        // ended within another half second.
        Assert.True(GameManager.Instance.isRewarding);
        Engine.Wait(0.5f);
        Assert.False(GameManager.Instance.isRewarding);
    }

    [Fact]
    public void A_nail_that_meets_a_trophy_knocks_it_loose_for_two_trophies_and_it_falls_away()
    {
        GP_Script gp = ToGame();
        GameObject trophy = Find("Trophie0");
        ShootAt(trophy);
        // Hitting a trophy adds 2 to the round's count, untags the trophy and reparents it under
        // DroppingNailsParent.
        Assert.Equal(2, gp.Trophies_Count);
        Assert.Equal("Untagged", trophy.tag);
        Assert.True(trophy.transform.parent == gp.DroppingNailsParent.transform);
        Assert.NotNull(Find("FixNail1"));
        Assert.False(GP_Script.isGameFinished);
        Engine.Wait(3);
        // Unity's bool conversion of a destroyed object is false, so the trophy has been destroyed
        // within three seconds.
        Assert.False(trophy);

        // Game over banks the two trophies, once.
        gp.EndNail();
        gp.EndNail();
        // Two EndNail calls leave the total at 2, not 4.
        Assert.Equal(2, Pref("TotalTrophies"));
    }

    [Fact]
    public void DMAD_the_GameManager_object_and_the_gift_overlay_stay_one_each_across_scene_loads()
    {
        ToGame();
        Click("AllPopUps", "Home");
        Click("GameController", "Play");
        Click("AllPopUps", "Home");
        foreach (string name in new[] { "DMAD", "GameManager", "HourlyReward", "RewTimer" })
            Assert.Single(Engine.ActiveObjects(), g => g.name == name);
        Assert.True(GameManager.Instance);
        Assert.True(DMAD.Instance.LoadingObject);
        Assert.False(Printed("Exception"));
    }
}
