// Stand-in for the phone's Xamarin.Forms platform (see README.md): the program's start. It runs
// the app on a Host and takes one command a line from standard input.
using System;
using SecureData;

namespace FormsHost
{
    public static class Program
    {
        public static int Main()
        {
            using (Host host = new Host(() => new App()))
            {
                try
                {
                    Console.Write(host.Screen);
                    string line;
                    while (!host.Ended && (line = Console.ReadLine()) != null)
                    {
                        Console.WriteLine("> " + line);
                        Console.Write(host.Run(line));
                    }
                    return 0;
                }
                catch (AppCrashedException crash)
                {
                    Console.WriteLine("the app crashed: " + crash.InnerException);
                    return 1;
                }
            }
        }
    }
}
