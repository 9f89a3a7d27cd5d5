using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the app afresh, with empty PlayerPrefs, on the start's scenes.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
        UnityEngine.Random.InitState(7);
    }

    protected static void ToMenu()
    {
        Engine.Load("Splash");
        Engine.Wait(5.2f);
    }

    protected static GP_Script ToGame()
    {
        ToMenu();
        Click("GameController", "Play");
        Engine.Wait(0.1f);
        return Find("GameController").GetComponent<GP_Script>();
    }

    protected static void Click(string name, string method, string arg = null) => Scenes.Click(name, method, arg);
    protected static GameObject Find(string name) => Engine.Find(name);
    protected static bool Printed(string text) => Engine.Output.Any(line => line.Contains(text));
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static bool Active(string name) => Find(name).activeInHierarchy;
    protected static GameObject[] Children(string name) =>
        Enumerable.Range(0, Find(name).transform.childCount).Select(i => Find(name).transform.GetChild(i).gameObject).ToArray();

    /// <summary>Degrees from the bottom of the ball, counterclockwise, of a thing on its rim.</summary>
    protected static double AngleOnBall(GameObject g)
    {
        Vector3 v = g.transform.position - Find("Ball").transform.position;
        return Math.Atan2(v.x, -v.y) * 180 / Math.PI;
    }

    /// <summary>Shoots so that the nail meets the thing on the rim at the bottom of the ball.</summary>
    protected static void ShootAt(GameObject onRim)
    {
        for (int i = 0; i < 300 && !(AngleOnBall(onRim) > -20 && AngleOnBall(onRim) < -10); i++)
            Engine.Step();
        Engine.Tap();
        Engine.Wait(0.5f);
    }
}
