/*
 * Samples positions, z rotations and image alphas on the menu and game screens after fixed numbers
 * of steps or seconds, and compares each with a target within a tolerance. Open loads Splash and
 * then the target scene straight away, without waiting out the splash delay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MotionTests : GameTest
{
    static float Z(string name) => Find(name).transform.eulerAngles.z;
    static Vector3 At(string name) => Find(name).transform.position;
    static float Alpha(string name) => Find(name).GetComponent<Image>().color.a;
    /// <summary>
    /// The tolerance defaults to 0.1, and the rotation checks widen it to 3.5 degrees.
    /// </summary>
    static void Near(float expected, float actual, float within = 0.1f) => Assert.InRange(actual, expected - within, expected + within);

    static void Open(string scene)
    {
        Engine.Load("Splash");
        Engine.Load(scene);
    }

    [Fact]
    public void Menu_moves_rotations_and_pulse_reach_their_targets_and_chain_or_loop()
    {
        Open("MainMenu");
        float lowest = 1;
        for (int frame = 0; frame < 60; frame++)
        {
            Engine.Step();
            // The play button pulses: its lowest alpha over 60 frames is about 0.4, and by the
            // last frame it is back above 0.9.
            lowest = Math.Min(lowest, Alpha("PlayBtn"));
        }
        Near(0.4f, lowest);
        Assert.True(Alpha("PlayBtn") > 0.9f);
        Near(4, At("Title").y);
        Near(20, Z("GiftBox"));
        Near(90, Z("Arrow"));
        Near(90, Z("Gear"));
        Near(-120, Z("Rays"));
        Near(2 / 3f, At("Cloud").x);
        Near(6, At("Cloud").y);

        Engine.Wait(2);
        // Each leg of a chain starts on the frame after the last one ends.
        Near(268, Z("Arrow"), 3.5f);
        Near(270, Z("Gear"), 3.5f);
        Near(-360, Z("Rays"));
        Near(2, At("Cloud").x);
        Near(6, At("Cloud").y);

        Engine.Wait(1.5f);
        Near(315, Z("Gear"), 3.5f);
        Near(-270, Z("Rays"), 3.5f);
        // After another 1.5 seconds the gear has moved on to 315 while the rays have come back
        // from -360 to -270 and the cloud from x 2 to 1, which shows the loops.
        Near(1, At("Cloud").x);
    }

    [Fact]
    public void Panels_slide_in_after_their_delay_and_the_store_panel_calls_back()
    {
        Open("MainMenu");
        Engine.Step();
        // With the video marked as unloaded, the store panel's callback should show
        // RV_Cups_Disable, but only once the slide has ended.
        DMAD.Instance.isRV_Loaded = false;
        Assert.False(Active("RV_Cups_Disable"));
        Click("StorePanel", "SetActive", "true");
        // Right after opening, the panel has covered one eighteenth of its slide from -10 to 0,
        // and after 0.3 seconds it rests at 0.
        Near(-10 + 10 / 18f, At("StorePanel").y);
        Assert.False(Active("RV_Cups_Disable"));
        Engine.Wait(0.3f);
        Near(0, At("StorePanel").y);
        Assert.True(Active("RV_Cups_Disable"));

        Click("Settings", "SetActive", "true");
        Engine.Wait(0.05f);
        // The settings panel waits out a delay and has not left -10 after 0.05 seconds.
        Near(-10, At("Settings").y);
        Engine.Wait(0.4f);
        Near(0, At("Settings").y);
    }

    [Fact]
    public void The_ball_spins_and_the_game_panels_fade_and_slide()
    {
        Open("GP_Scene");
        Engine.Wait(1);
        Near(90, Z("Ball"));
        Click("LevelComplete", "SetActive", "true");
        Assert.InRange(Alpha("Flash"), 0.9f, 1f);
        Engine.Wait(0.5f);
        Assert.True(Alpha("Flash") <= 0);
        // The flash starts near full alpha, is transparent after half a second, and its FadeOut
        // component has turned off.
        Assert.False(Find("Flash").GetComponent<FadeOut>().enabled);
        Click("GameOver", "SetActive", "true");
        Engine.Wait(0.3f);
        Near(0, At("GameOver").y);
        Near(0, At("GameOver").x);
    }
}
