// Stand-in for the Steamworks store client: not a licence gate. Init makes IsValid true (a second Init while it runs throws); Name is the local user's name.
using System;

namespace Steamworks
{
    public static class SteamClient
    {
        public static bool IsValid { get; private set; }
        public static uint AppId { get; private set; }
        public static string Name { get { return IsValid ? Environment.UserName : null; } }

        public static void Init(uint appid, bool asyncCallbacks = true)
        {
            if (IsValid) throw new Exception("The store client is already running");
            AppId = appid;
            IsValid = true;
        }

        public static void RunCallbacks() { }
        public static void Shutdown() { IsValid = false; }

        internal static void Reset()
        {
            IsValid = false;
            Data.Achievement.states.Clear();
        }
    }
}
