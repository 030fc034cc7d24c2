using System;

namespace OutbackHost
{
    // dotnet run --project host [-- SCENE]: loads scene 0 (or SCENE), then runs the typed commands, one a line.
    public static class Program
    {
        public static int Main(string[] args)
        {
            var host = new Host(Console.Out);
            host.Start(args.Length > 0 ? args[0] : null);
            string line;
            while (!host.Ended && (line = Console.ReadLine()) != null)
            {
                host.Execute(line);
            }
            if (host.Ended)
                Console.WriteLine("the game has quit");
            return 0;
        }
    }
}
