extern alias Game;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Game::WindowsGame1;
using GamePad = Game::Microsoft.Xna.Framework.Input.GamePad;
using Guide = Game::Microsoft.Xna.Framework.GamerServices.Guide;

namespace WindowsGame1.Tests
{
    /// <summary>Game1 as Program starts it, its Update run on a clock the test moves on, and on no other.</summary>
    public class GameDriver : Game1
    {
        // What MonoGame's own run loop does after each tick: the work other threads queued for this one.
        static readonly System.Reflection.MethodInfo runQueued = typeof(Microsoft.Xna.Framework.Game).Assembly
            .GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", System.Reflection.BindingFlags.Static |
            System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        GameTime time = new GameTime();
        /// <summary>Every state the game has been in, in order of first visit.</summary>
        public readonly List<GameState> Seen = new List<GameState>();
        /// <summary>What the boot screen showed.</summary>
        public string BootText;

        /// <summary>The states since the last press.</summary>
        public readonly List<GameState> Trail = new List<GameState>();

        /// <summary>RunOneFrame's own ticks, on the real time that passed, leave the game alone.</summary>
        protected override void Update(GameTime gameTime) { }

        /// <summary>One Update of the game, ms on the test's clock, then a frame drawn.</summary>
        public void Step(double ms = 50)
        {
            time = new GameTime(time.TotalGameTime + TimeSpan.FromMilliseconds(ms), TimeSpan.FromMilliseconds(ms));
            if (!Seen.Contains(Gstate)) Seen.Add(Gstate);
            if (!Trail.Contains(Gstate)) Trail.Add(Gstate);
            if (Gstate == GameState.Booting) BootText = endingText;
            base.Update(time);
            RunOneFrame();
            runQueued.Invoke(null, null);
        }

        /// <summary>
        /// Steps until the condition holds; false after the given game time. Each step also lets
        /// some real time pass, for the loader threads and the video's clock. The trail starts anew.
        /// </summary>
        public bool Until(Func<bool> condition, double maxMs = 60000, double ms = 50)
        {
            Trail.Clear();
            Trail.Add(Gstate);
            return Wait(condition, maxMs, ms);
        }

        bool Wait(Func<bool> condition, double maxMs, double ms = 50)
        {
            for (double t = 0; t < maxMs; t += ms)
            {
                if (condition()) return true;
                Step(ms);
                Thread.Sleep(5);
            }
            return condition();
        }

        /// <summary>
        /// Presses the buttons as a person does: the pad is read in an Update of 1 ms, held for one
        /// of 250 ms, then let go and read again. A menu acts on the pad as read in the Update
        /// before, and reads a held direction once each time its 150 ms (select screen: 200 ms)
        /// window runs out, which happens once in the 250 ms Update: so a press moves a cursor once.
        /// </summary>
        public void Press(PlayerIndex player, params Buttons[] buttons)
        {
            Trail.Clear();
            Trail.Add(Gstate);
            GamePad.Pressed[(int)player] = GamePad.State(buttons);
            Step(1);
            Step(250);
            GamePad.Pressed[(int)player] = GamePad.State();
            Step(1);
            Step(1);
        }

        /// <summary>Presses on the pad of the player in slot 0, who drives the menus.</summary>
        public void Press(params Buttons[] buttons) { Press(gamers[0].player_num, buttons); }

        /// <summary>The pad of the player in the slot (joining and taking over the menus swap pads).</summary>
        public static PlayerIndex Pad(int slot) { return gamers[slot].player_num; }

        /// <summary>Asserts the game has been in the state since the last press, stepping up to maxMs for it.</summary>
        public void Expect(GameState state, double maxMs = 2000)
        {
            Assert.True(Reached(state, maxMs), "expected " + state + ", went " + string.Join(" > ", Trail));
        }

        /// <summary>Whether the game has been in the state since the last press, stepping up to maxMs for it.</summary>
        public bool Reached(GameState state, double maxMs = 2000)
        {
            return Wait(() => Trail.Contains(state), maxMs);
        }

        /// <summary>Back at the title screen: after the start the first time, else through QuitToMain.</summary>
        public void Title()
        {
            if (Gstate != GameState.StartScreen && Gstate != GameState.None && Gstate != GameState.Booting &&
                Gstate != GameState.LoadTextures && Gstate != GameState.Started && Gstate != GameState.FMV)
                Gstate = GameState.QuitToMain;
            Assert.True(Until(() => Gstate == GameState.StartScreen, 120000), "title: " + Gstate);
        }

        public void OpenMainMenu()
        {
            Title();
            Press(Buttons.A);
            Assert.True(Until(() => Gstate == GameState.StartMenu), "menu: " + Gstate);
        }

        /// <summary>The main menu's entry, picked with the stick and A (the first time through sign-in).</summary>
        public void MainMenu(int entry)
        {
            OpenMainMenu();
            Navigate(entry);
            Press(Buttons.A);
        }

        /// <summary>Moves a menu's cursor (startMenuPosition) down or up to the entry.</summary>
        public void Navigate(int entry)
        {
            for (int i = 0; i < 20 && startMenuPosition != entry; i++)
                Press(startMenuPosition < entry ? Buttons.LeftThumbstickDown : Buttons.LeftThumbstickUp);
            Assert.True(entry == startMenuPosition, "menu at " + startMenuPosition + " in " + Gstate + " " + gamers[0].character);
        }

        /// <summary>Presses the button, one step a press, until the condition holds.</summary>
        public void PressUntil(PlayerIndex player, Buttons button, Func<bool> done)
        {
            for (int i = 0; i < 40 && !done(); i++) Press(player, button);
            Assert.True(done(), "not taken: " + button);
        }

        /// <summary>Moves a player's select cursor to the cell (two columns) and takes it with A.</summary>
        public void Pick(PlayerIndex player, int cell)
        {
            int slot = Array.FindIndex(gamers, g => g.player_num == player);
            PressUntil(player, Buttons.LeftThumbstickDown, () => s_screen.selector[slot].hblock / 2 >= cell / 2);
            PressUntil(player, Buttons.LeftThumbstickUp, () => s_screen.selector[slot].hblock / 2 <= cell / 2);
            if (cell % 2 == 1) PressUntil(player, Buttons.LeftThumbstickRight, () => s_screen.selector[slot].hblock == cell);
            PressUntil(player, Buttons.A, () => s_screen.selector[slot].selected);
        }

        /// <summary>A main menu entry through the game-mode choice (Beginner or Classic) to character select.</summary>
        public void SelectScreen(int entry, bool beginner = true)
        {
            MainMenu(entry);
            if (Until(() => Gstate == GameState.ModeMenu, 1000))
            {
                if (!beginner) Press(Buttons.LeftThumbstickDown);
                Press(Buttons.A);
            }
            Assert.True(Until(() => Gstate == GameState.SelectScreen), "select: " + Gstate);
        }

        /// <summary>
        /// The players join (Start where not yet in), pick the fighters in the cells and their first
        /// colour, and player one picks the stage where the mode asks for one; then up to the fight.
        /// </summary>
        public void Fight(int entry, int stage, params int[] cells)
        {
            SelectScreen(entry);
            Choose(stage, cells);
        }

        /// <summary>On the select screen: the players join, pick, and go on to the fight.</summary>
        public void Choose(int stage, params int[] cells)
        {
            for (int i = 0; i < cells.Length; i++)
                if (!s_screen.selector[i].active) Press(Pad(i), Buttons.Start);
            for (int i = 0; i < cells.Length; i++) Pick(Pad(i), cells[i]);
            for (int i = 0; i < cells.Length; i++) PressUntil(Pad(i), Buttons.A, () => s_screen.selector[i].colorSelected);
            System.Reflection.FieldInfo shown = typeof(selectscreen).GetField("sel_bg", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (Gtype != GameType.Single && Gtype != GameType.TeamVS)
                PressUntil(Pad(0), Buttons.LeftThumbstickRight, () => (int)shown.GetValue(s_screen) == stage);
            Press(Buttons.A);
            if (Until(() => Gstate == GameState.Prelude, 3000)) Press(Buttons.A);
            Assert.True(Until(() => Gstate == GameState.PlayGame, 120000), "fight: " + Gstate);
        }

        public void Arcade(int cell) { Fight(0, 0, cell); }

        public void Versus(int stage, params int[] cells) { Fight(1, stage, cells); }

        /// <summary>What a blow that takes the last health does: the health check knocks the fighter out.</summary>
        public static void KnockOut(player fighter)
        {
            fighter.health = 0;
            fighter.CheckHealth();
        }

        /// <summary>Pauses with Start and picks the pause menu's entry.</summary>
        public void Pause(int entry)
        {
            Press(Buttons.Start);
            Assert.True(Until(() => Gstate == GameState.PauseMenu, 2000), "pause: " + Gstate);
            Step();
            Navigate(entry);
            Press(Buttons.A);
        }
    }

    /// <summary>One game for the whole run, on a thread of its own (MonoGame's device keeps to one thread).</summary>
    public class GameFixture : IDisposable
    {
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        readonly Thread thread;
        public GameDriver Game;

        public GameFixture()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("WindowsGame1.Tests").FullName);
            for (int i = 0; i < 4; i++) GamePad.Pressed[i] = GamePad.State();
            Guide.IsTrialMode = false;
            thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable()) action();
            });
            thread.Start();
            Run(g => { }, () => { Game = new GameDriver(); Game.RunOneFrame(); });
        }

        public void Run(Action<GameDriver> test, Action first = null)
        {
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { if (first != null) first(); test(Game); }
                    catch (Exception e) { failure = e; }
                    done.Set();
                });
                done.Wait();
            }
            if (failure != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
        }

        public void Dispose()
        {
            Run(g => g.Dispose());
            work.CompleteAdding();
            thread.Join();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
