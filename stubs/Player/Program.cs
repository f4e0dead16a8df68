// Stand-in for the Unity player (the host program): boots the object that carries Driver, runs the engine
// stand-in's frame loop and takes typed commands. Not part of the game; see README.md.
using System;
using System.IO;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            TextReader input = Console.In;
            bool updater = Array.IndexOf(args, "--updater") >= 0;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--script" && i + 1 < args.Length)
                    input = new StringReader(File.ReadAllText(args[++i]));
            }
            if ((updater ? Updater.Boot(Console.Out) : Host.Boot(Console.Out)) == null)
                return 1;
            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (!Host.Run(line, Console.Out))
                    break;
            }
            return 0;
        }
    }
}
