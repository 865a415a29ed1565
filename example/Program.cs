using System;
using System.Globalization;
using UnityEngine;

// The start: builds the game's scene and runs it on the typed lines, one a line, until the input
// ends or the game quits. --touch delivers input as touches, as a phone build does; --aspect W:H
// gives the screen's shape (9:16 unless said).
bool touch = Array.IndexOf(args, "--touch") >= 0;
float aspect = 9f / 16f;
int at = Array.IndexOf(args, "--aspect");
if (at >= 0 && at + 1 < args.Length)
{
	string[] sides = args[at + 1].Split(':');
	aspect = float.Parse(sides[0], CultureInfo.InvariantCulture) / float.Parse(sides[1], CultureInfo.InvariantCulture);
}

Game game = new Game(touch, aspect);
game.Frame();
game.PrintScreen(Console.Out);
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
	game.Command(line);
	game.PrintScreen(Console.Out);
}
if (Application.quitRequested)
{
	Console.WriteLine("the game quit");
}
