/*
 * Builds the chosen scene through SceneBuilder, starts it with Host.Start and, for the game only,
 * prints its opening screen. Each input line then loses everything from its first '#' and is split
 * into words. Unless the line is empty or "quit", it is echoed as "> " plus the words and handed
 * to Run, which maps the first word to one Host call. Argument, format and index errors print "? "
 * and the message, and the loop reads on. The program returns 0 at "quit" or at the end of input.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: builds the scene, runs its first frame and then takes one command a line from
/// standard input. "pools" as the first argument builds the pool examples instead of the game.
/// </summary>
public static class Program
{
    const string Help = @"commands (one a line; # starts a comment):
  click PATH      press the button at PATH (e.g. readybg/playBtn)
  press PATH      a finger down on PATH (e.g. game/touch, readybg/GunSelectShow/3)
  release PATH    the finger up again (a tap if it was down less than 0.5 s)
  drag DX         swipe the weapon carousel by DX units
  wait SECONDS    run the game for that much game time (60 frames a second)
  show [PATH]     print the texts on screen under PATH, the gun in a run and the open panels
  pause / resume  the app goes to the background / comes back
  help, quit";

    public static int Main(string[] args)
    {
        bool pools = args.Length > 0 && args[0] == "pools";
        Host host = Host.Start(pools ? SceneBuilder.BuildPools() : SceneBuilder.BuildGame());
        if (!pools)
        {
            Console.Write(host.Show());
        }
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            int hash = line.IndexOf('#');
            // A null separator splits on any whitespace, so "  wait   2  # settle" becomes
            // ["wait", "2"].
            string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            Console.WriteLine("> " + string.Join(" ", words));
            try
            {
                Run(host, words);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
        return 0;
    }

    static void Run(Host host, string[] words)
    {
        // A command given without its argument passes null: click, press and release then fail in
        // Host.Find, drag and wait fail in float.Parse, and show prints the whole scene.
        string argument = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "click": host.Click(argument); break;
            case "press": host.Press(argument); break;
            case "release": host.Release(argument); break;
            case "drag": host.Drag(float.Parse(argument, CultureInfo.InvariantCulture)); break;
            case "wait": host.Wait(float.Parse(argument, CultureInfo.InvariantCulture)); break;
            case "show": Console.Write(host.Show(argument)); break;
            case "pause": host.Pause(true); break;
            case "resume": host.Pause(false); break;
            case "help": Console.WriteLine(Help); break;
            // Words after the second are ignored by every command.
            default: Console.WriteLine("? unknown command: " + words[0] + " (try help)"); break;
        }
    }
}
