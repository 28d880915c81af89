// The start: runs the game as the engine would, reading one command a line from standard input and
// printing the screen as text after each.
using System;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        Console.Write(Host.Show());
        string line;
        while ((line = Console.ReadLine()) != null && Host.Command(line))
        {
            Console.Write(Host.Show());
        }
    }
}
