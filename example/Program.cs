using System;
using System.Globalization;
using UnityEngine;

// The Unity player's part: loads the first scene (map, or the one named) and plays the player's
// typed input, one command a line, until the input ends.
Scenes.Register();
Engine.Load(args.Length > 0 ? args[0] : "map");
string line;
while ((line = Console.ReadLine()) != null) {
    string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (a.Length == 0) continue;
    Console.WriteLine("> " + line);
    switch (a[0]) {
        case "swipe": Player.Swipe(a[1]); break;
        case "tap": Player.Tap(a[1], a[2]); break;
        case "drag": Player.Drag(a[1], float.Parse(a[2], CultureInfo.InvariantCulture), float.Parse(a[3], CultureInfo.InvariantCulture)); break;
        case "wait": Engine.Run(float.Parse(a[1], CultureInfo.InvariantCulture)); break;
        default: Console.WriteLine("Commands: swipe left|right|up|down, tap OBJECT METHOD, drag OBJECT X Y, wait SECONDS"); break;
    }
}
