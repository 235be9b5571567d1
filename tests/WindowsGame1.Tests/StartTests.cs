extern alias Game;
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Game::WindowsGame1;

namespace WindowsGame1.Tests
{
    [Collection("game")]
    public class StartTests
    {
        readonly GameFixture fixture;
        public StartTests(GameFixture fixture) { this.fixture = fixture; }

        // Boot with the disclaimer, the logo card and the intro video, then the title screen.
        [Fact]
        public void StartReachesTheTitleScreen()
        {
            fixture.Run(game =>
            {
                game.Title();
                Assert.Contains("fiction", game.BootText);
                Assert.Equal(new[] { GameState.Booting, GameState.LoadTextures, GameState.Started, GameState.FMV },
                    game.Seen.GetRange(game.Seen.IndexOf(GameState.Booting), 4));
            });
        }

        // The local profile signs in, the storage folder holds both save files, which load.
        [Fact]
        public void SignInChoosesStorageAndLoadsTheSaves()
        {
            fixture.Run(game =>
            {
                game.MainMenu(0);
                string folder = Path.Combine(Environment.GetEnvironmentVariable("XDG_DATA_HOME"), "WindowsGame1", "Battle-SX");
                Assert.True(File.Exists(Path.Combine(folder, "highscores.sav")));
                Assert.True(File.Exists(Path.Combine(folder, "gamesave.sav")));
                Assert.Equal(10, Game1.gameDatum.Count);
            });
        }

        // Left idle, the title runs the attract loop: story, a bio, the top-ten table.
        [Fact]
        public void IdleTitleCyclesTheAttractLoop()
        {
            fixture.Run(game =>
            {
                game.Title();
                game.Expect(GameState.Intro, 60000);
                Assert.Contains("tournament", game.endingText);
                game.Expect(GameState.Bios, 120000);
                Assert.DoesNotContain("Moves", game.endingText);
                game.Expect(GameState.TopScores, 120000);
            });
        }

        // The main menu wraps over its seven entries, and B goes back to the title.
        [Fact]
        public void MainMenuWrapsAndBReturns()
        {
            fixture.Run(game =>
            {
                game.OpenMainMenu();
                game.Press(Buttons.LeftThumbstickUp);
                Assert.Equal(6, game.startMenuPosition);
                game.Press(Buttons.LeftThumbstickDown);
                Assert.Equal(0, game.startMenuPosition);
                game.Press(Buttons.B);
                game.Expect(GameState.StartScreen, 2000);
            });
        }
    }
}
