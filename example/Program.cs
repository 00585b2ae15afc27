// The start: does the engine's part. Lays out the scenes, starts scene 0, plays the player's typed
// commands until the input ends, then saves the prefs as the engine does when the game quits.
using System;
using UnityEngine;

Session.Start();
Session.Run(Console.In);
PlayerPrefs.Save();
