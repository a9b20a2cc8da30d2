/*
 * Reports an empty friend list: GetFriendsList calls the callback at once with a new empty list,
 * so UnregisterCallback has nothing to remove, and IsFriendWith returns false for every id.
 */
using System;
using System.Collections.Generic;
using PlatformTools.Core;

namespace PlatformTools.Platform.Steam
{
    public class SteamFriendlistManager : IFriendlistManager
    {
        public void GetFriendsList(Action<List<Profile>> callback)
        {
            if (callback != null)
            {
                callback(new List<Profile>());
            }
        }

        public void UnregisterCallback(Action<List<Profile>> callback)
        {
        }

        public bool IsFriendWith(string userId)
        {
            return false;
        }
    }
}
