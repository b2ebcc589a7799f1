using System;
using UnityEngine;

// The start: builds the scene, starts its scripts, then passes on the player's presses, one a line.
Scene scene = new Scene();
Engine.start();
string line;
while ((line = Console.ReadLine()) != null)
{
	Console.WriteLine("> " + line);
	scene.press(line);
}
