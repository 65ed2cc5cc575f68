// Stand-in for the updater autoUpdate.exe: says that it started and in which folder, and ends.
using System;

namespace autoUpdate
{
    static class Program
    {
        static void Main()
        {
            Console.WriteLine("autoUpdate stand-in started in " + Environment.CurrentDirectory);
        }
    }
}
