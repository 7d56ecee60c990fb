/*
 * Main sets the log sink, starts the game and prints a status, then hands each input line to Run,
 * which turns the command into calls on Player or EngineHost and returns false only for quit. A
 * status follows every command that was run. Log, FlushLog and the printing methods share _lastLog
 * and _repeats, so any code that writes to the console first calls FlushLog to print the pending
 * repeat count in its place. _urlsShown and _dialogShown remember what earlier statuses printed,
 * so each URL and each dialog appears once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host;

/// <summary>
/// The console start: `dotnet run --project host` (`-- --plugin-tests`: the plugins' test pages
/// instead of the menu scene). Starts the game with its saved values in ./playerdata, then reads
/// commands from standard input, one a line (a file of commands can be piped in), prints what the
/// game logs and, after each command, the scene and the menus.
/// </summary>
public static class Program
{
    /// <summary>
    /// Combined with the current directory in Main, so the saved values depend on where the program
    /// is started.
    /// </summary>
    private const string WorkFolder = "playerdata";

    private const string Help =
        "commands: menus | texts | tap NAME (or NAME#2, MENU/NAME) | cell X Z | key KEY | swipe DX | wait N | answer BUTTON | press LABEL | app pause|resume | prefs | quit";

    /// <summary>
    /// The last log text printed and how many identical texts have arrived since; FlushLog prints
    /// the count and clears both.
    /// </summary>
    private static string _lastLog;
    private static int _repeats;
    /// <summary>
    /// How many entries of EngineHost.OpenedUrls have been printed; it only grows.
    /// </summary>
    private static int _urlsShown;
    /// <summary>
    /// The dialog seen at the last status; a dialog is printed only when it differs from this one,
    /// so a dialog left open over several commands is printed once.
    /// </summary>
    private static EtceteraAndroid.Dialog _dialogShown;

    public static int Main(string[] args)
    {
        // Set before GameStart.Start so that messages logged during startup also go through Log.
        EngineHost.LogSink = Log;
        GameStart.Start(Path.Combine(Directory.GetCurrentDirectory(), WorkFolder), args.Contains("--plugin-tests") ? GameStart.PluginTestsScene : null);
        PrintStatus();
        Console.Out.WriteLine(Help);

        string line;
        // The loop ends when the game asks to quit (checked before each read), when input ends, or
        // when Run returns false.
        while (!EngineHost.QuitRequested && (line = Console.In.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with "#" (comments in a piped command file) are not
            // echoed, and no status follows them.
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.Out.WriteLine("> " + line);
            if (!Run(line))
            {
                break;
            }
            PrintStatus();
        }
        FlushLog();
        if (EngineHost.QuitRequested)
        {
            Console.Out.WriteLine("the game quit");
        }
        return 0;
    }

    /// <summary>
    /// Runs one command; false for quit.
    /// </summary>
    private static bool Run(string line)
    {
        int space = line.IndexOf(' ');
        // Only the command word is lower-cased; the argument keeps its case, e.g. "TAP Menu/Play"
        // gives command "tap" and argument "Menu/Play".
        string command = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
        string argument = space < 0 ? "" : line.Substring(space + 1).Trim();
        string error = null;
        switch (command)
        {
            case "menus":
                // Flushing first puts any pending repeat count above the listing, and a later log
                // line is then printed even if it matches the last one.
                FlushLog();
                foreach (var menu in Player.Tappables())
                {
                    Console.Out.WriteLine("  " + menu.Key + ": " + (menu.Value.Count == 0 ? "-" : string.Join(", ", menu.Value)));
                }
                foreach (string row in Player.MapRows())
                {
                    Console.Out.WriteLine("  map " + row);
                }
                if (EngineHost.GuiButtons.Count > 0)
                {
                    Console.Out.WriteLine("  OnGUI buttons (press LABEL): " + string.Join(" | ", EngineHost.GuiButtons));
                }
                break;
            case "texts":
                FlushLog();
                foreach (var menu in Player.Texts())
                {
                    Console.Out.WriteLine("  " + menu.Key + ": " + string.Join(", ", menu.Value.Select(t => "\"" + t.Replace("\n", " ") + "\"")));
                }
                break;
            case "tap":
                error = argument.Length == 0 ? "tap what?" : Player.Tap(argument);
                break;
            case "cell":
                string[] xz = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // The Player calls return null on success or an error text; e.g. "cell 1 11" calls
                // TapCell(1, 11), and anything other than two integers gives the usage text.
                error = xz.Length == 2 && int.TryParse(xz[0], out int x) && int.TryParse(xz[1], out int z)
                    ? Player.TapCell(x, z) : "cell X Z?";
                break;
            case "key":
                error = argument.Length == 0 ? "which key?" : Player.Key(argument);
                break;
            case "swipe":
                // The invariant culture makes "-12.5" parse the same whatever the system's number
                // format.
                if (float.TryParse(argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float dx))
                {
                    Player.Swipe(dx);
                }
                else
                {
                    error = "swipe how many pixels (negative: to the left)?";
                }
                break;
            case "wait":
                // Zero frames is accepted; a negative count is rejected.
                if (int.TryParse(argument, out int frames) && frames >= 0)
                {
                    Player.Wait(frames);
                }
                else
                {
                    error = "wait how many frames?";
                }
                break;
            case "press":
                error = argument.Length == 0 ? "press which label?" : Player.Press(argument);
                break;
            case "answer":
                // An empty argument is passed as null.
                error = Player.Answer(argument.Length == 0 ? null : argument);
                break;
            case "app":
                // The device sends the app to the background (pause) or brings it back (resume).
                if (argument == "pause" || argument == "resume")
                {
                    bool pause = argument == "pause";
                    // Both messages go to every receiver, focus lost before pause (or regained
                    // before resume), and then the game runs FramesAfterInput frames to react.
                    EngineHost.SendToAll("OnApplicationFocus", !pause);
                    EngineHost.SendToAll("OnApplicationPause", pause);
                    Player.Wait(Player.FramesAfterInput);
                }
                else
                {
                    error = "app pause or app resume?";
                }
                break;
            case "prefs":
                FlushLog();
                foreach (var entry in EngineHost.PlayerPrefsEntries())
                {
                    // A trailing newline is dropped and further lines are indented under the key.
                    Console.Out.WriteLine("  " + entry.Key + " = " + entry.Value.ToString().TrimEnd('\n').Replace("\n", "\n      "));
                }
                break;
            case "quit":
                return false;
            default:
                error = "unknown command. " + Help;
                break;
        }
        if (error != null)
        {
            FlushLog();
            Console.Out.WriteLine("  ! " + error);
        }
        return true;
    }

    /// <summary>
    /// The scene, the shown and awake menus, a mission's money, tech and lives, the open native
    /// dialog and the URLs opened since the last status.
    /// </summary>
    private static void PrintStatus()
    {
        FlushLog();
        IReadOnlyList<string> awake = Player.AwakeMenus();
        Console.Out.WriteLine("[" + Player.Scene + "] menus: " + Join(Player.ActiveMenus())
            + (awake.Count > 0 ? " (awake: " + Join(awake) + ")" : ""));
        if (global::Map.Instance != null)
        {
            Console.Out.WriteLine("  money " + GamePlay.Money + ", tech " + GamePlay.Tech + ", lives " + GamePlay.Lives);
        }
        EtceteraAndroid.Dialog dialog = EtceteraAndroid.OpenDialog;
        // Compared by reference with the dialog of the last status.
        if (dialog != null && dialog != _dialogShown)
        {
            Console.Out.WriteLine("  native dialog: " + dialog.Kind + " \"" + dialog.Title + "\": \"" + dialog.Message
                + "\" buttons: " + string.Join(" | ", dialog.Buttons) + "  (answer BUTTON)");
        }
        _dialogShown = dialog;
        IReadOnlyList<string> urls = EngineHost.OpenedUrls;
        // Starts from the count already printed, so only URLs opened since the last status are
        // shown.
        for (; _urlsShown < urls.Count; _urlsShown++)
        {
            Console.Out.WriteLine("  opened URL: " + urls[_urlsShown]);
        }
    }

    private static string Join(IReadOnlyList<string> names)
    {
        return names.Count == 0 ? "-" : string.Join(", ", names);
    }

    /// <summary>
    /// Prints what the game logs; a line repeated frame after frame is printed once with a count.
    /// An exception is shortened to its message and first two stack lines.
    /// </summary>
    private static void Log(LogType type, string message)
    {
        // Plain log messages are printed bare; warnings, errors and the rest are prefixed with
        // their type.
        string text = type == LogType.Log ? message : type + ": " + message;
        if (type == LogType.Exception)
        {
            string[] lines = message.Split('\n');
            // Keeps the first three lines (the message and two stack lines), each trimmed and
            // indented under the first.
            text = type + ": " + string.Join("\n    ", lines.Take(3).Select(l => l.Trim()));
        }
        // The formatted text is compared, so equal messages logged with different types are not
        // merged.
        if (text == _lastLog)
        {
            _repeats++;
            return;
        }
        FlushLog();
        Console.Out.WriteLine("  " + text);
        _lastLog = text;
    }

    private static void FlushLog()
    {
        if (_repeats > 0)
        {
            // E.g. three identical lines in a row: the first is printed, _repeats reaches 2, and
            // this prints "(the line above 2 more times)".
            Console.Out.WriteLine("  (the line above " + _repeats + " more time" + (_repeats > 1 ? "s" : "") + ")");
        }
        _repeats = 0;
        _lastLog = null;
    }
}
