/*
 * Profiles reach callbacks as a user id plus a profile; callbacks can be registered or removed per
 * user, and ShowProfileCard opens a user's card.
 */
using System;

namespace PlatformTools.Core
{
    public interface IProfileManager
    {
        void GetProfile(string userId, Action<string, Profile> callback);
        void RegisterProfileCallback(string userId, Action<string, Profile> callback);
        void UnregisterProfileCallback(string userId, Action<string, Profile> callback);
        void ShowProfileCard(string userId);
    }
}
