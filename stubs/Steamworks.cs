// Stand-in for Steam, the host (not rebuilt); SteamFriends.SetFriendPersonaName is its own.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public struct CSteamID
    {
        public ulong m_SteamID;

        public CSteamID(ulong ulSteamID)
        {
            m_SteamID = ulSteamID;
        }

        public override string ToString()
        {
            return m_SteamID.ToString();
        }
    }

    public struct AvatarImageLoaded_t
    {
        public CSteamID m_steamID;
    }

    public class Callback<T>
    {
        internal static readonly List<Action<T>> Made = new List<Action<T>>();

        public Callback(Action<T> func)
        {
            Made.Add(func);
        }
    }

    public static class SteamAPI
    {
        public static void RunCallbacks()
        {
            SteamFriends.FinishAvatarLoads();
        }
    }

    public static class SteamFriends
    {
        private static readonly Dictionary<ulong, string> _names = new Dictionary<ulong, string>();
        private static readonly List<ulong> _avatarUsers = new List<ulong>();
        private static int _loadedAvatars;

        public static void SetFriendPersonaName(CSteamID steamID, string name)
        {
            _names[steamID.m_SteamID] = name;
        }

        public static string GetFriendPersonaName(CSteamID steamID)
        {
            string name;
            return _names.TryGetValue(steamID.m_SteamID, out name) ? name : "[unknown]";
        }

        public static int GetLargeFriendAvatar(CSteamID steamID)
        {
            int image = _avatarUsers.IndexOf(steamID.m_SteamID) + 1;
            if (image == 0)
            {
                _avatarUsers.Add(steamID.m_SteamID);
            }
            return image > 0 && image <= _loadedAvatars ? image : -1;
        }

        public static void ActivateGameOverlayToWebPage(string url)
        {
            // Prints the URL, whereas Steam opens it in the overlay browser.
            Console.WriteLine("Steam overlay: " + url);
        }

        internal static void FinishAvatarLoads()
        {
            while (_loadedAvatars < _avatarUsers.Count)
            {
                var loaded = new AvatarImageLoaded_t { m_steamID = new CSteamID(_avatarUsers[_loadedAvatars++]) };
                foreach (var callback in Callback<AvatarImageLoaded_t>.Made.ToArray())
                {
                    callback(loaded);
                }
            }
        }
    }
}
