// The start: a console host that does the engine's part. It loads the menu, then hands each button
// name read from standard input to the loaded screen, runs the clock 10 seconds, and prints what
// the screen shows. An empty line only runs the clock; the end of input or Application.Quit ends it.
using System;
using UnityEngine;

bool quit = false;
Application.quitting += () => quit = true;
Scenes.Start();
Step(null);
string line;
while (!quit && (line = Console.ReadLine()) != null)
	Step(line.Trim());

void Step(string button)
{
	try
	{
		if (!string.IsNullOrEmpty(button))
			Scenes.Press(button);
		EngineLoop.Run(10);
	}
	catch (Exception e)
	{
		Console.WriteLine("Exception: " + e);
	}
	Console.WriteLine("> " + (button ?? "start") + " | " + Scenes.Describe());
}
