// The start: makes the game, opens scene 0 and runs its first frame, then runs the typed commands (README.md lists them), one a
// line, until the input ends or the game quits.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        new Game();
        Commands.Run("scene 0");
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Commands.Run(line);
        }
    }
}
