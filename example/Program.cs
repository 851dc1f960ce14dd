// The host's part: what Unity's player does for the game. It loads the first scene, runs the
// player loop and reads one command a line from standard input (see Host.Command).
using System;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Host.Boot();
            string line;
            while ((line = Console.ReadLine()) != null)
                if (!Host.Command(line)) break;
            return 0;
        }
    }
}
