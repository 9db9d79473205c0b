// The start: runs the game from MainMenu and reads one command a line from standard input
// until the input ends or the game quits. Lines starting with # are skipped.
using System;

var game = new Game(Console.Out);
string line;
while (!game.Quit && (line = Console.ReadLine()) != null) game.Run(line);
