// The start: loads the first scene, then plays from commands on standard input, one a line,
// until the input ends and the app quits.
using System;
using System.Globalization;
using UnityEngine;

Scenes.Register();
Engine.Load("Splash");
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (word.Length == 0)
        continue;
    Console.WriteLine("> " + line.Trim());
    if (word[0] == "wait" && word.Length == 2 && float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        Engine.Wait(seconds);
    else if (word[0] == "tap")
        Engine.Tap();
    else if (word[0] == "click" && (word.Length == 3 || word.Length == 4))
        Scenes.Click(word[1], word[2], word.Length == 4 ? word[3] : null);
    else if (word[0] == "look")
        Scenes.Look();
    else if (word[0] == "pause" || word[0] == "resume")
        Engine.Pause(word[0] == "pause");
    else
        Console.WriteLine("unknown command: " + line.Trim());
}
Engine.Quit();
