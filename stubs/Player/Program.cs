// The start of the program: stands in for the engine's player executable.
using System;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("player");
            return 0;
        }
    }
}
