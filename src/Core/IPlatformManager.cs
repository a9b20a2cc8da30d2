/*
 * One platform's entry point: its config, its profile, access and friend managers, and a sign-in
 * that raises OnPlatformInitialized.
 */
using System;

namespace PlatformTools.Core
{
    public interface IPlatformManager
    {
        event Action OnPlatformInitialized;

        PlatformConfig Config { get; }
        IProfileManager ProfileManager { get; }
        IAccessManager AccessManager { get; }
        IFriendlistManager FriendlistManager { get; }

        void SignIn();
    }
}
