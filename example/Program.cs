// The start: builds the scene, then runs frames of 1/60 s in real time until standard input ends
// or says quit, printing each label's text as it changes. Each typed line is one input:
//   click NAME                    OnClick to the active object of that name
//   swipe up|down|left|right      a press, drag and release
//   key NAME                      a key press (Space, C, F10, F11, F12)
//   wait SECONDS                  the game runs on before the next line is read
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;

var game = new Game(realTime: true);
var lines = new BlockingCollection<string>();
new Thread(() =>
{
	string line;
	while ((line = Console.ReadLine()) != null) lines.Add(line);
	lines.CompleteAdding();
}) { IsBackground = true }.Start();

while (!lines.IsCompleted)
{
	if (!lines.TryTake(out var line))
	{
		game.Step();
		continue;
	}
	var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
	string argument = words.Length > 1 ? words[1].Trim() : "";
	if (words.Length == 0) continue;
	if (words[0] == "quit") break;
	if (words[0] == "click") game.Click(argument);
	else if (words[0] == "swipe" && (argument == "up" || argument == "down" || argument == "left" || argument == "right")) game.Swipe(argument);
	else if (words[0] == "key" && Enum.TryParse(argument, true, out KeyCode key)) game.Key(key);
	else if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) game.Wait(seconds);
	else Console.WriteLine("Type: click NAME, swipe up|down|left|right, key NAME, wait SECONDS, or quit.");
}
