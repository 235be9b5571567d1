// Stand-in for XNA 3.1's Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in, billing and the
// Guide). The service is not rebuilt: one local profile signs in, the storage selector hands over the
// folder-backed device at once, the on-screen keyboard answers with its default text, and the game
// is always in trial mode (unpaid); nothing here ever buys or unlocks it.
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        /// <summary>Unpaid. Only a test's own call sets it (internal, visible to the tests alone).</summary>
        public static bool IsTrialMode { get; internal set; } = true;
        /// <summary>Simulation only changes what a developer build pretends; it never unlocks.</summary>
        public static bool SimulateTrialMode { get; set; }
        public static bool IsVisible { get; private set; }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            if (Gamer.SignedInGamers.Count == 0)
                Gamer.SignedInGamers.Add(new SignedInGamer(PlayerIndex.One, Environment.UserName));
        }

        public static void ShowMarketplace(PlayerIndex player) { }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return Complete(new StorageDevice(), callback, state);
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return (StorageDevice)((Done)result).Value;
        }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description,
            string defaultText, AsyncCallback callback, object state)
        {
            return Complete(defaultText, callback, state);
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return (string)((Done)result).Value;
        }

        static IAsyncResult Complete(object value, AsyncCallback callback, object state)
        {
            Done done = new Done { Value = value, AsyncState = state };
            if (callback != null) callback(done);
            return done;
        }

        class Done : IAsyncResult
        {
            public object Value;
            public object AsyncState { get; set; }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    public class Gamer
    {
        public static List<SignedInGamer> SignedInGamers { get; } = new List<SignedInGamer>();
        public string Gamertag { get; protected set; }
    }

    public class SignedInGamer : Gamer
    {
        public PlayerIndex PlayerIndex { get; private set; }

        public SignedInGamer(PlayerIndex index, string gamertag)
        {
            PlayerIndex = index;
            Gamertag = gamertag;
        }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public class GamerPrivilegeException : Exception { }
}
