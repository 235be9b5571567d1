using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace WindowsGame1.Tests
{
    [Collection("game")]
    public class QuitTests
    {
        static void Key(string key)
        {
            foreach (string action in new[] { "keydown", "keyup" })
            {
                Process.Start("xdotool", action + " " + key).WaitForExit();
                Thread.Sleep(100);
            }
            Thread.Sleep(800);
        }

        // The program, started as a player starts it, is
        // driven from the keyboard (J is A, W is up, K is B) from the title to the main menu's Quit;
        // the trial shows the offer first, and B there closes the game cleanly.
        [Fact]
        public void KeyboardPlayerQuitsFromTheMainMenu()
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "WindowsGame1.dll") { WorkingDirectory = AppContext.BaseDirectory };
            start.Environment["XDG_DATA_HOME"] = Directory.CreateTempSubdirectory("WindowsGame1.Quit").FullName;
            using (Process game = Process.Start(start))
            {
                try
                {
                    // Boot (15 s), logo card and video take about 28 s. The menu reads a held
                    // direction once every 150 ms, so a press can be taken twice or not at all:
                    // each try first goes back to the title with B.
                    Thread.Sleep(35000);
                    for (int attempt = 0; attempt < 6 && !game.HasExited; attempt++)
                    {
                        Key("k");
                        Key("k");
                        Key("k");
                        Key("j");
                        Key("w");
                        Key("j");
                        Key("k");
                        game.WaitForExit(3000);
                    }
                    Assert.True(game.WaitForExit(20000), "the game did not exit");
                    Assert.Equal(0, game.ExitCode);
                }
                finally { if (!game.HasExited) game.Kill(); }
            }
        }
    }
}
