/*
 * Tests drive the shared GameDriver through every fighter and stage, and through every arcade
 * story. Each runs inside fixture.Run, on the game's own thread, and leaves the game where the
 * next loop or test can take over: the first at the select screen, the second at the title.
 */
extern alias Game;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Game::WindowsGame1;

namespace WindowsGame1.Tests
{
    [Collection("game")]
    public class ContentTests
    {
        readonly GameFixture fixture;
        public ContentTests(GameFixture fixture) { this.fixture = fixture; }

        // Each fighter, yaatom included, loads with its projectiles on a stage of its own, walks
        // (bubbles on the water stage), shows its moves on the pause screen, and wins a Versus match.
        [Fact]
        public void EveryFighterOnEveryStageLoadsAndWins()
        {
            fixture.Run(game =>
            {
                bool boss = Game1.BossUnlocked;
                // The fixture's game is shared by the whole collection, so the flag is put back in
                // finally even when an assert throws.
                Game1.BossUnlocked = true;
                try
                {
                    string[] cells = { "stickman", "bigguy", "stickgirl", "ant", "lily", "j-maik-bot", "guard", "fosforo", "bilto", "queeve", "yaatom" };
                    for (int stage = 0; stage < 11; stage++)
                    {
                        // Player one takes the cell matching the stage and the opponent takes the
                        // next cell round, so stage 10 meets cell 0.
                        game.Versus(stage, stage, (stage + 1) % 11);
                        Assert.Equal(cells[stage], Game1.gamers[0].character);
                        Assert.Equal(stage, Game1.current_bg);
                        // Stages before bg.water must have no level sound yet; on the water stage,
                        // one step right must have started one.
                        if (stage < (int)bg.water) Assert.Null(Game1.myLevelSoundFX);
                        game.Press(Buttons.LeftThumbstickRight);
                        if (stage == (int)bg.water) Assert.NotNull(Game1.myLevelSoundFX);
                        game.Press(Buttons.Start);
                        game.Expect(GameState.PauseMenu);
                        // The pause screen shows one line per move plus one more.
                        Assert.Equal(Game1.gamers[0].move_list.Count + 1, game.endingText.Trim().Split('\n').Length);
                        game.Press(Buttons.B);
                        GameDriver.KnockOut(Game1.gamers[1]);
                        game.Expect(GameState.Victory, 20000);
                        game.Press(Buttons.A);
                        game.Expect(GameState.SelectScreen);
                    }
                }
                finally { Game1.BossUnlocked = boss; }
            });
        }

        // Each fighter's story, the arcade prelude, loads through the program's own loading state.
        [Fact]
        public void EveryFightersStoryLoads()
        {
            fixture.Run(game =>
            {
                foreach (string name in Game1.arcade_Roster)
                {
                    game.Title();
                    Game1.single_player_Name = name;
                    Game1.Gstate = GameState.LoadPrelude;
                    // Setting the name and state directly skips the menus, and one step runs the
                    // loading state into Prelude.
                    game.Step();
                    Assert.Equal(GameState.Prelude, Game1.Gstate);
                    Assert.StartsWith(name + " enters", game.endingText);
                }
                game.Title();
            });
        }
    }
}
