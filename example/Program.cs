// Starts the game on scene 0 and plays one user's action a line from standard input, printing the
// active objects after each; it ends at the end of the input or on Application.Quit.
using System;
using UnityEngine;

bool quit = false;
Application.quitting += () => quit = true;
Host.Start(0);
Console.Write(Host.Tree());
for (string action; !quit && (action = Console.ReadLine()) != null;)
{
    if (action.Trim().Length == 0) continue;
    Console.WriteLine("> " + action);
    try { Host.Do(action); }
    catch (Exception e) { Console.WriteLine($"cannot {action}: {e.Message}"); }
    if (!quit) Console.Write(Host.Tree());
}
