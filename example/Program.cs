// Starts the game at the menu, then reads commands from standard input, one a line, until the end of
// the input or until the game quits.
using System;
using UnityEngine;

Game.Start();
string line;
while (!Host.quit && (line = Console.ReadLine()) != null) {
	string output = Game.Do(line);
	if (output.Length > 0) {
		Console.WriteLine(output);
	}
}
