/*
 * Checks progress that lasts beyond one match: clearing the arcade ladder and the screens after
 * it, changing and saving options, the artwork viewer, the how-to-play page and the trial offer.
 * Each test runs inside fixture.Run in the shared "game" collection and drives the game with menu
 * choices and button presses. It then checks Game1's static fields and the save files read back
 * from disk. Static settings a test changes (difficulty, unlock flags, trial mode) are put back in
 * finally blocks, so later tests in the collection start from the values they had.
 */
extern alias Game;
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Game::WindowsGame1;
using Guide = Game::Microsoft.Xna.Framework.GamerServices.Guide;

namespace WindowsGame1.Tests
{
    [Collection("game")]
    public class ProgressTests
    {
        readonly GameFixture fixture;
        public ProgressTests(GameFixture fixture) { this.fixture = fixture; }

        /// <summary>
        /// Reads a save file as text from XDG_DATA_HOME/WindowsGame1/Battle-SX. The variable must
        /// be set, because Path.Combine throws on the null that GetEnvironmentVariable returns for
        /// an unset variable.
        /// </summary>
        static string SaveFile(string name)
        {
            return File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("XDG_DATA_HOME"), "WindowsGame1", "Battle-SX", name));
        }

        // Eleven wins clear the ladder; the ending, master screen and
        // unlocks follow, progress is saved, the credits roll, and a top score takes a name.
        [Fact]
        public void ClearedLadderEndsWithUnlocksCreditsAndNameEntry()
        {
            fixture.Run(game =>
            {
                int difficulty = Game1.GameDifficulty;
                // 8 is the ceiling that Options keeps difficulty under, as the Math.Min check in
                // the options test shows.
                Game1.GameDifficulty = 8;
                try
                {
                    game.Arcade(0);
                    // Win n must face roster entry n, so eleven knockouts walk entries 0 to 10 in
                    // order.
                    for (int win = 0; win < 11; win++)
                    {
                        Assert.Equal(Game1.arcade_Roster[win], Game1.gamers[1].character);
                        GameDriver.KnockOut(Game1.gamers[1]);
                        game.Expect(GameState.Victory, 20000);
                        game.Press(Buttons.A);
                        // After each of the first ten wins the next fight must start within 120 s.
                        // The eleventh win leads to the ending instead of another fight.
                        if (win < 10) Assert.True(game.Until(() => Game1.Gstate == GameState.PlayGame, 120000));
                    }
                    game.Expect(GameState.Ending);
                    Assert.StartsWith("stickman wins", game.endingText);
                    Assert.True(Game1.gameBeatList.cleared[(int)characters.stickman]);
                    Assert.True(Game1.sModeUnlocked && Game1.ArtworkUnlocked);
                    // The unlock is already written to gamesave.sav while the ending is still on
                    // screen, before any further press.
                    Assert.Contains("<artUnlocked>true</artUnlocked>", SaveFile("gamesave.sav"));
                    game.Press(Buttons.A);
                    game.Expect(GameState.Master);
                    game.Press(Buttons.A);
                    game.Expect(GameState.Unlocked);
                    game.Press(Buttons.A);
                    game.Press(Buttons.A);
                    game.Expect(GameState.Credits);
                    Assert.StartsWith("Credits", game.endingText);
                    // Setting 5000 just before leaving the credits makes this run's score the one
                    // to record.
                    Game1.gamers[0].score_total = 5000;
                    game.Press(Buttons.Start);
                    game.Expect(GameState.StartScreen);
                    Assert.Equal(5000, Game1.gameDatum[0].PlayerScores);
                    Assert.Equal("stickman", Game1.gameDatum[0].PlayerCharacterUsed);
                    // The list still holds ten entries, so the new top score takes a place in it
                    // instead of adding one.
                    Assert.Equal(10, Game1.gameDatum.Count);
                    Assert.Contains("<PlayerScores>5000</PlayerScores>", SaveFile("highscores.sav"));
                }
                finally { Game1.GameDifficulty = difficulty; }
            });
        }

        // Options changes the difficulty and the versus timer; B saves them.
        [Fact]
        public void OptionsChangeSettingsAndBSavesThem()
        {
            fixture.Run(game =>
            {
                game.MainMenu(5);
                game.Expect(GameState.Options);
                int difficulty = Game1.GameDifficulty, time = Game1.userMatchTime;
                game.Press(Buttons.LeftThumbstickRight);
                // One press right raises difficulty by one but not past 8. For example, 3 becomes
                // 4 and 8 stays 8.
                Assert.Equal(Math.Min(difficulty + 1, 8), Game1.GameDifficulty);
                game.Press(Buttons.LeftThumbstickDown);
                game.Press(Buttons.LeftThumbstickRight);
                // The second row is the versus timer, and one press right adds 60 to it.
                Assert.Equal(time + 60, Game1.userMatchTime);
                game.Press(Buttons.B);
                game.Expect(GameState.StartMenu);
                // Both new values are found in gamesave.sav only after B leaves Options.
                Assert.Contains("<versusTime>" + (time + 60) + "</versusTime>", SaveFile("gamesave.sav"));
                Assert.Contains("<difficulty>" + Game1.GameDifficulty + "</difficulty>", SaveFile("gamesave.sav"));
            });
        }

        // With artwork unlocked, Options opens the viewer; left/right switch the picture.
        [Fact]
        public void ArtworkViewerSwitchesPictures()
        {
            fixture.Run(game =>
            {
                bool art = Game1.ArtworkUnlocked, super = Game1.sModeUnlocked;
                Game1.ArtworkUnlocked = true;
                // Super mode is held off so that four presses down from the top of Options land on
                // the artwork entry.
                Game1.sModeUnlocked = false;
                try
                {
                    game.MainMenu(5);
                    game.Expect(GameState.Options);
                    for (int i = 0; i < 4; i++) game.Press(Buttons.LeftThumbstickDown);
                    game.Press(Buttons.A);
                    game.Expect(GameState.ArtWork);
                    // In the viewer, startMenuPosition serves as the picture index, and one press
                    // right moves it up by one.
                    int picture = game.startMenuPosition;
                    game.Press(Buttons.LeftThumbstickRight);
                    Assert.Equal(picture + 1, game.startMenuPosition);
                    game.Press(Buttons.B);
                    game.Expect(GameState.Options);
                }
                finally { Game1.ArtworkUnlocked = art; Game1.sModeUnlocked = super; }
            });
        }

        // How to play shows instructions.txt.
        [Fact]
        public void HowToPlayShowsTheInstructions()
        {
            fixture.Run(game =>
            {
                game.MainMenu(4);
                game.Expect(GameState.HowToPlay);
                // endingText holds the text of the page on screen, here the instructions.
                Assert.StartsWith("How to play", game.endingText);
                game.Press(Buttons.B);
                game.Expect(GameState.StartMenu);
            });
        }

        // In the trial the locked entries open the offer; A goes to the marketplace,
        // which buys nothing, and the game is still a trial on the title.
        [Fact]
        public void TrialOfferBuysNothing()
        {
            fixture.Run(game =>
            {
                Guide.IsTrialMode = true;
                try
                {
                    // In the trial, main menu entry 3 opens the offer instead of its usual screen.
                    game.MainMenu(3);
                    game.Expect(GameState.GameOffer);
                    Assert.StartsWith("The full game", game.endingText);
                    game.Press(Buttons.A);
                    game.Expect(GameState.StartScreen);
                    // Going to the marketplace and back leaves the trial flag set.
                    Assert.True(Guide.IsTrialMode);
                }
                finally { Guide.IsTrialMode = false; }
            });
        }
    }
}
