// The example: a console program that plays Unity's part for the game's scripts. It builds the
// scenes (Scenes.cs), loads "Start" and reads commands (Commands.cs) until EOF or "quit".
using System;

public static class Program
{
    public static void Main()
    {
        Commands.Begin(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null && Commands.Run(line, Console.Out))
        {
        }
    }
}
