extern alias Game;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Game::WindowsGame1;
using Guide = Game::Microsoft.Xna.Framework.GamerServices.Guide;

namespace WindowsGame1.Tests
{
    [Collection("game")]
    public class MatchTests
    {
        readonly GameFixture fixture;
        public MatchTests(GameFixture fixture) { this.fixture = fixture; }

        static bool Fighting(GameState s) { return s == GameState.PlayGame; }

        // Classic sets BeginnerMODE off, Beginner on, and each leads to character select.
        [Fact]
        public void ModeMenuSetsBeginnerMode()
        {
            fixture.Run(game =>
            {
                game.MainMenu(0);
                game.Expect(GameState.ModeMenu);
                game.Press(Buttons.LeftThumbstickDown);
                game.Press(Buttons.A);
                game.Expect(GameState.SelectScreen);
                Assert.False(Game1.BeginnerMODE);
                game.MainMenu(0);
                game.Expect(GameState.ModeMenu);
                game.Press(Buttons.LeftThumbstickUp);
                game.Press(Buttons.A);
                game.Expect(GameState.SelectScreen);
                Assert.True(Game1.BeginnerMODE);
            });
        }

        // Two players join Versus, pick fighters, colours and a
        // stage; the match loads, counts down, and when the timer runs out the healthier wins.
        // ant and fosforo also show that every fighter's portrait loads.
        [Fact]
        public void VersusRunsToTheHealthierWinner()
        {
            fixture.Run(game =>
            {
                game.Versus(3, 3, 7);
                Assert.Equal("ant", Game1.gamers[0].character);
                Assert.Equal("fosforo", Game1.gamers[1].character);
                Assert.Equal((int)bg.ice, Game1.current_bg);
                Assert.True(game.Seen.IndexOf(GameState.Loading) < game.Seen.IndexOf(GameState.PreGame));
                Assert.True(game.Seen.IndexOf(GameState.PreGame) < game.Seen.IndexOf(GameState.PlayGame));
                Game1.gamers[0].health -= 10;
                Assert.True(game.Until(() => Game1.Gstate == GameState.Victory, 400000, 500));
                Assert.Equal(PlayerIndex.Two, game.winner);
                game.Press(GameDriver.Pad(1), Buttons.A);
                game.Expect(GameState.SelectScreen, 2000);
            });
        }

        // After a fast reload of the select screen its faces, names and stage
        // previews still stand, and the players pick and fight as before.
        [Fact]
        public void FastReloadedSelectScreenStillLeadsToTheFight()
        {
            fixture.Run(game =>
            {
                game.SelectScreen(1);
                ContentManager content = Game1.content;
                game.s_screen.Load(ref content, true, ref Game1.gameBeatList);
                game.Choose(2, 3, 7);
                Assert.Equal("fosforo", Game1.gamers[1].character);
                Assert.Equal((int)bg.stars, Game1.current_bg);
            });
        }

        // In the trial: only stickman and bigguy, and only the first two stages.
        [Fact]
        public void TrialLocksFightersAndStages()
        {
            fixture.Run(game =>
            {
                Guide.IsTrialMode = true;
                try
                {
                    game.SelectScreen(1);
                    game.PressUntil(GameDriver.Pad(0), Buttons.LeftThumbstickDown, () => game.s_screen.selector[0].hblock == 2);
                    game.Press(Buttons.A);
                    Assert.False(game.s_screen.selector[0].selected);
                    Assert.Equal("Locked", game.s_screen.selectgrid[2].name);
                    Assert.Equal("bigguy", game.s_screen.selectgrid[1].name);
                }
                finally { Guide.IsTrialMode = false; }
            });
        }

        // A won arcade match moves the ladder on to the next roster fighter.
        [Fact]
        public void ArcadeWinMovesUpTheLadder()
        {
            fixture.Run(game =>
            {
                game.Arcade(0);
                Assert.Equal(Game1.arcade_Roster[0], Game1.gamers[1].character);
                GameDriver.KnockOut(Game1.gamers[1]);
                game.Expect(GameState.Victory, 20000);
                Assert.Equal(1, Game1.roster_Position);
                game.Press(Buttons.A);
                Assert.True(game.Until(() => Fighting(Game1.Gstate), 120000));
                Assert.Equal(Game1.arcade_Roster[1], Game1.gamers[1].character);
            });
        }

        // In the trial: after one match the run goes back to the title.
        [Fact]
        public void TrialArcadeEndsAfterOneMatch()
        {
            fixture.Run(game =>
            {
                Guide.IsTrialMode = true;
                try
                {
                    game.Arcade(0);
                    GameDriver.KnockOut(Game1.gamers[1]);
                    game.Expect(GameState.Victory, 20000);
                    game.Press(Buttons.A);
                    game.Expect(GameState.StartScreen);
                }
                finally { Guide.IsTrialMode = false; }
            });
        }

        /// <summary>An arcade match lost to the computer, then A on its victory screen.</summary>
        static void LoseToContinue(GameDriver game)
        {
            game.Arcade(1);
            GameDriver.KnockOut(Game1.gamers[0]);
            game.Expect(GameState.Victory, 20000);
            Assert.True(Game1.single_player_Defeated);
            game.Press(Buttons.A);
            game.Expect(GameState.Continue, 2000);
        }

        // A lost arcade match opens Continue; its 10 s countdown runs out to the title.
        [Fact]
        public void LostArcadeOffersContinueThenTimesOut()
        {
            fixture.Run(game =>
            {
                LoseToContinue(game);
                Assert.True(game.Until(() => Game1.Gstate != GameState.Continue, 12000, 500));
                Assert.True(game.Until(() => Game1.Gstate == GameState.StartScreen, 5000), Game1.Gstate.ToString());
            });
        }

        // Yes on Continue goes back to character select.
        [Fact]
        public void ContinueYesReturnsToSelect()
        {
            fixture.Run(game =>
            {
                LoseToContinue(game);
                game.Press(Buttons.A);
                game.Expect(GameState.SelectScreen, 2000);
            });
        }

        // A punch at close range hurts; Start pauses, Move List shows the bios' moves.
        [Fact]
        public void PunchHurtsAndPauseShowsTheMoves()
        {
            fixture.Run(game =>
            {
                game.Versus(0, 0, 1);
                player one = Game1.gamers[0], two = Game1.gamers[1];
                one.SetPos((int)two.spriteX - 150, (int)one.spriteY);
                game.Until(() => one.touching_ground && two.touching_ground, 5000);
                int before = two.health;
                for (int i = 0; i < 6 && two.health == before; i++) game.Press(Buttons.X);
                Assert.True(two.health < before);
                game.Pause(1);
                Assert.StartsWith(Game1.EASY_MODE == 1 ? "Moves\n X\n X\n" : "Moves\nFireball, Down, Down-Forward, Forward, X\n", game.endingText);
                game.Press(Buttons.B);
                game.Press(Buttons.B);
                Assert.True(game.Until(() => Fighting(Game1.Gstate), 2000));
            });
        }

        // The right trigger opens special input; a fireball's motion fires a projectile.
        [Fact]
        public void FireballMotionFiresAProjectile()
        {
            fixture.Run(game =>
            {
                game.Versus(0, 0, 1);
                player one = Game1.gamers[0];
                game.Until(() => one.touching_ground, 5000);
                // Easy moves (the default): the trigger's edge opens input, then the move's
                // last direction and its button held together.
                Buttons toward = one.facing_left ? Buttons.LeftThumbstickLeft : Buttons.LeftThumbstickRight;
                Hold(game, 100, Buttons.RightTrigger);
                Hold(game, 300, Buttons.RightTrigger, toward, Buttons.X);
                Hold(game, 20);
                Assert.True(game.Until(() => one.bullets.Exists(p => p.projectile_state == projectile.paction.live), 3000));
            });
        }

        // With the left shoulder held a punch breaks only a guard; on an open fighter it
        // hurts and costs no power, from the right as from the left.
        [Fact]
        public void ShoulderPunchFromTheRightHurtsAnOpenFighter()
        {
            fixture.Run(game =>
            {
                game.Versus(0, 0, 1);
                player one = Game1.gamers[0], two = Game1.gamers[1];
                one.SetPos((int)two.spriteX + 200, (int)one.spriteY);
                game.Until(() => one.touching_ground && two.touching_ground, 5000);
                game.Press(Buttons.LeftThumbstickLeft);
                Assert.True(one.facing_left && one.spriteX > two.spriteX);
                one.power = 150;
                int before = two.health;
                for (int i = 0; i < 6 && two.health == before; i++) game.Press(Buttons.X, Buttons.LeftShoulder);
                Assert.True(two.health < before);
                Assert.True(one.power >= 150, "power " + one.power);
            });
        }

        // stickman's super (as its input asks for it) fires the big shot, and the
        // fighter stands and moves again afterwards.
        [Fact]
        public void FighterActsAgainAfterItsSuper()
        {
            fixture.Run(game =>
            {
                game.Versus(0, 0, 1);
                player one = Game1.gamers[0];
                game.Until(() => one.touching_ground, 5000);
                one.power = player.MAX_POWER;
                one.supered = true;
                Assert.True(game.Until(() => one.bullets[0].projectile_state == projectile.paction.live, 3000));
                Assert.True(game.Until(() => one.player_state == action.stand, 5000), one.player_state.ToString());
                float x = one.spriteX;
                game.Press(Buttons.LeftThumbstickRight);
                Assert.NotEqual(x, one.spriteX);
            });
        }

        // A bot draws its choices anew each time, even when every frame takes as long.
        [Fact]
        public void BotChoicesVaryOnAnEvenClock()
        {
            fixture.Run(game =>
            {
                int difficulty = Game1.GameDifficulty;
                Game1.GameDifficulty = 4;
                try
                {
                    game.Fight(3, 0, 0);
                    player bot = Game1.gamers[1];
                    GameTime even = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));
                    var choices = new System.Collections.Generic.HashSet<string>();
                    for (int i = 0; i < 40; i++)
                    {
                        bot.ai_Speed_Counter = 1000;
                        bot.hold_done = true;
                        bot.drop = false;
                        bot.AI_Processor(ref even);
                        choices.Add(string.Join(",", bot.controller_state) + bot.hold_done + bot.drop);
                    }
                    Assert.True(choices.Count > 1);
                }
                finally { Game1.GameDifficulty = difficulty; }
            });
        }

        static void Hold(GameDriver game, int ms, params Buttons[] buttons)
        {
            Game::Microsoft.Xna.Framework.Input.GamePad.Pressed[(int)GameDriver.Pad(0)] = Game::Microsoft.Xna.Framework.Input.GamePad.State(buttons);
            for (int t = 0; t < ms; t += 20) game.Step(20);
        }

        // Quit on the pause menu asks again; Yes goes back to the title.
        [Fact]
        public void PauseQuitYesReturnsToTitle()
        {
            fixture.Run(game =>
            {
                game.Versus(0, 0, 1);
                game.Pause(3);
                Assert.True(game.AskAgain);
                game.Press(Buttons.A);
                game.Expect(GameState.StartScreen);
                Assert.Equal(0, Game1.roster_Position);
                Assert.True(Game1.single_player_Defeated);
            });
        }

        // Practice refills health and has no victory; its pause menu toggles the
        // A.I. and goes back to select.
        [Fact]
        public void PracticeRefillsHealthAndItsMenuWorks()
        {
            fixture.Run(game =>
            {
                game.Fight(3, 0, 0);
                GameDriver.KnockOut(Game1.gamers[1]);
                Assert.False(game.Until(() => Game1.Gstate == GameState.Victory, 5000));
                Assert.True(Game1.gamers[1].health > 0);
                game.Pause(3);
                Assert.True(Game1.practice_AI_ON);
                Assert.True(Game1.gamers[1].AI);
                game.Press(Buttons.LeftThumbstickDown);
                game.Press(Buttons.A);
                game.Expect(GameState.SelectScreen, 2000);
            });
        }

        // Assault puts one player against three computer fighters.
        [Fact]
        public void AssaultIsOneAgainstThree()
        {
            fixture.Run(game =>
            {
                game.Fight(2, 0, 0);
                Assert.Equal(GameType.TeamVS, Game1.Gtype);
                Assert.All(new[] { 1, 2, 3 }, i => Assert.True(Game1.gamers[i].active && Game1.gamers[i].AI));
            });
        }
    }
}
