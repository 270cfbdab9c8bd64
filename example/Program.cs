using System;
using System.IO;
using System.Linq;
using UnityEngine;

// The host: it builds the scenes, loads "MainMenu" and reads commands from standard input, one a
// line, until the input ends or the game quits. The game's files are beside this program.
Directory.SetCurrentDirectory(AppContext.BaseDirectory);
Scenes.Survis = args.Contains("survival");
Scenes.Register();
Host.LoadScene("MainMenu");
Host.Frame();
string line;
while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected && line.Trim().Length > 0) Console.WriteLine("> " + line);
    string output = Commands.Run(line);
    if (output.Length > 0) Console.WriteLine(output);
}
