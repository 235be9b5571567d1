extern alias Game;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Game::WindowsGame1;
using GamePad = Game::Microsoft.Xna.Framework.Input.GamePad;

namespace WindowsGame1.Tests
{
    /// <summary>Game1 as Program starts it, with Update also pumped on a clock the test moves on.</summary>
    public class GameDriver : Game1
    {
        // What MonoGame's own run loop does after each tick: the work other threads queued for this one.
        static readonly System.Reflection.MethodInfo runQueued = typeof(Microsoft.Xna.Framework.Game).Assembly
            .GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", System.Reflection.BindingFlags.Static |
            System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        GameTime time = new GameTime();

        public void Step(double ms = 50)
        {
            time = new GameTime(time.TotalGameTime + TimeSpan.FromMilliseconds(ms), TimeSpan.FromMilliseconds(ms));
            Update(time);
            RunOneFrame();
            runQueued.Invoke(null, null);
        }

        /// <summary>
        /// Steps until the condition holds; false after the given game time. Each step also lets
        /// some real time pass, for the loader threads and the video's clock.
        /// </summary>
        public bool Until(Func<bool> condition, double maxMs = 60000, double ms = 50)
        {
            for (double t = 0; t < maxMs; t += ms)
            {
                if (condition()) return true;
                Step(ms);
                Thread.Sleep(5);
            }
            return condition();
        }

        /// <summary>Holds the buttons for one step, then lets go for one.</summary>
        public void Press(PlayerIndex player, params Buttons[] buttons)
        {
            GamePad.Pressed[(int)player] = GamePad.State(buttons);
            Step();
            GamePad.Pressed[(int)player] = GamePad.State();
            Step();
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
