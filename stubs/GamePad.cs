extern alias MonoGame;
// Controller stand-in (the Xbox pad is a device): GamePad of XNA's full name hands on to MonoGame's
// real pads, and reads the keyboard as the pad of player one or two when that pad is not connected.
// The keys are listed in the README. Tests press buttons through Pressed, which stands before both.
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using RealPad = MonoGame::Microsoft.Xna.Framework.Input.GamePad;

namespace Microsoft.Xna.Framework.Input
{
    public static class GamePad
    {
        /// <summary>A test's own pad states, by player; null hands on to the pad or the keyboard.</summary>
        internal static GamePadState?[] Pressed = new GamePadState?[4];

        static readonly Dictionary<Keys, Buttons>[] keyMaps =
        {
            new Dictionary<Keys, Buttons>
            {
                { Keys.W, Buttons.LeftThumbstickUp }, { Keys.S, Buttons.LeftThumbstickDown },
                { Keys.A, Buttons.LeftThumbstickLeft }, { Keys.D, Buttons.LeftThumbstickRight },
                { Keys.J, Buttons.A }, { Keys.K, Buttons.B }, { Keys.U, Buttons.X }, { Keys.I, Buttons.Y },
                { Keys.L, Buttons.RightShoulder }, { Keys.O, Buttons.LeftShoulder },
                { Keys.Q, Buttons.LeftTrigger }, { Keys.E, Buttons.RightTrigger },
                { Keys.Space, Buttons.Start }, { Keys.Tab, Buttons.Back }
            },
            new Dictionary<Keys, Buttons>
            {
                { Keys.Up, Buttons.LeftThumbstickUp }, { Keys.Down, Buttons.LeftThumbstickDown },
                { Keys.Left, Buttons.LeftThumbstickLeft }, { Keys.Right, Buttons.LeftThumbstickRight },
                { Keys.NumPad1, Buttons.A }, { Keys.NumPad2, Buttons.B }, { Keys.NumPad4, Buttons.X },
                { Keys.NumPad5, Buttons.Y }, { Keys.NumPad3, Buttons.RightShoulder }, { Keys.NumPad6, Buttons.LeftShoulder },
                { Keys.NumPad7, Buttons.LeftTrigger }, { Keys.NumPad9, Buttons.RightTrigger },
                { Keys.Enter, Buttons.Start }, { Keys.Back, Buttons.Back }
            }
        };

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            if (Pressed[(int)playerIndex].HasValue)
                return Pressed[(int)playerIndex].Value;
            GamePadState pad = RealPad.GetState(playerIndex);
            if (pad.IsConnected || (int)playerIndex >= keyMaps.Length)
                return pad;

            KeyboardState keyboard = Keyboard.GetState();
            List<Buttons> held = new List<Buttons>();
            foreach (KeyValuePair<Keys, Buttons> key in keyMaps[(int)playerIndex])
                if (keyboard.IsKeyDown(key.Key))
                    held.Add(key.Value);
            return State(held.ToArray());
        }

        /// <summary>A connected pad's state with these buttons held; the stick and triggers follow them.</summary>
        public static GamePadState State(params Buttons[] held)
        {
            List<Buttons> list = new List<Buttons>(held);
            Buttons buttons = 0;
            foreach (Buttons b in list)
                if (b != Buttons.LeftTrigger && b != Buttons.RightTrigger) buttons |= b;
            Vector2 stick = new Vector2(
                (list.Contains(Buttons.LeftThumbstickRight) ? 1 : 0) - (list.Contains(Buttons.LeftThumbstickLeft) ? 1 : 0),
                (list.Contains(Buttons.LeftThumbstickUp) ? 1 : 0) - (list.Contains(Buttons.LeftThumbstickDown) ? 1 : 0));
            return new GamePadState(new GamePadThumbSticks(stick, Vector2.Zero),
                new GamePadTriggers(list.Contains(Buttons.LeftTrigger) ? 1 : 0, list.Contains(Buttons.RightTrigger) ? 1 : 0),
                new GamePadButtons(buttons),
                new GamePadDPad());
        }

        public static bool SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            return RealPad.SetVibration(playerIndex, leftMotor, rightMotor);
        }
    }
}
