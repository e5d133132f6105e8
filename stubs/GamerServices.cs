// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (Xbox LIVE's sign-in, marketplace and
// guide services), which neither MonoGame nor any package serves. Sign-in gives each pad a local
// profile; the marketplace answers unpaid, so the game stays a trial and no call here buys it; the
// storage selector picks the one folder-backed device; the keyboard guide takes the text typed into
// the game window. Callbacks run on a worker thread, as XNA's did.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        internal static Game CurrentGame;

        public GamerServicesComponent(Game game) : base(game)
        {
            CurrentGame = game;
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return true; }
        }
    }

    public class SignedOutEventArgs : EventArgs
    {
    }

    public class SignedInGamer
    {
        static readonly List<SignedInGamer> signedIn = new List<SignedInGamer>();

        public static event EventHandler<SignedOutEventArgs> SignedOut;

        public static IList<SignedInGamer> SignedInGamers
        {
            get { return signedIn.AsReadOnly(); }
        }

        public PlayerIndex PlayerIndex { get; private set; }

        public GamerPrivileges Privileges { get; private set; }

        internal SignedInGamer(PlayerIndex playerIndex)
        {
            PlayerIndex = playerIndex;
            Privileges = new GamerPrivileges();
        }

        internal static void SignIn(PlayerIndex playerIndex)
        {
            if (!signedIn.Exists(gamer => gamer.PlayerIndex == playerIndex))
                signedIn.Add(new SignedInGamer(playerIndex));
        }
    }

    public static class Guide
    {
        /// <summary>
        /// The marketplace stand-in answers unpaid; only a test may set it.
        /// </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        public static bool IsVisible { get; private set; }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (int i = 0; i < paneCount && i < 4; i++)
                SignedInGamer.SignIn((PlayerIndex)i);
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            TaskCompletionSource<StorageDevice> selection = new TaskCompletionSource<StorageDevice>(state);
            selection.Task.ContinueWith(task => callback(task));
            selection.SetResult(new StorageDevice());
            return selection.Task;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            TaskCompletionSource<string> entry = new TaskCompletionSource<string>(state);
            StringBuilder text = new StringBuilder(defaultText);
            GameWindow window = GamerServicesComponent.CurrentGame.Window;
            EventHandler<TextInputEventArgs> typed = null;
            typed = (sender, e) =>
            {
                if (e.Key == Keys.Enter || e.Key == Keys.Escape)
                {
                    window.TextInput -= typed;
                    IsVisible = false;
                    entry.SetResult(e.Key == Keys.Enter ? text.ToString() : null);
                }
                else if (e.Key == Keys.Back)
                {
                    if (text.Length > 0)
                        text.Length--;
                }
                else if (!char.IsControl(e.Character))
                {
                    text.Append(e.Character);
                }
            };
            IsVisible = true;
            window.TextInput += typed;
            entry.Task.ContinueWith(task => callback(task));
            return entry.Task;
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return ((Task<string>)result).Result;
        }
    }
}
