// STAND-IN for Xbox LIVE GamerServices (sign-in and billing), which is not served for this
// platform. It holds only the members the game calls. It answers as an unpaid, signed-out
// machine: the game is in trial mode, no profile is signed in on any pad, and the Guide (the
// system overlay) is never shown. Only a test's own call may change the trial flag.
namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        /// <summary>True: the game is not bought. The setter is for tests only.</summary>
        public static bool IsTrialMode { get; internal set; } = true;

        /// <summary>The Guide overlay never opens here.</summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>There is no store here, so nothing opens and the Guide stays hidden.</summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    public class Gamer
    {
        /// <summary>The profiles signed in on each pad: none here.</summary>
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamerCollection
    {
        /// <summary>No profile is signed in on any pad, so this is always null.</summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }

    public class SignedInGamer : Gamer
    {
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return false; }
        }
    }

    /// <summary>The component that would run the sign-in service; here there is none to run.</summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }
}
