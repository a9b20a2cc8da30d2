/*
 * A user manager that stays signed out: SignedIn keeps its default false, User returns a new User
 * on each get, and neither event is raised.
 */
using System;
using PlatformTools.Core;

namespace PlatformTools.Platform.Steam
{ 
    public class SteamUserManager : IUserManager
    {
        public event Action OnSignedIn;

        public event Action OnSignedOut;

        public bool SignedIn
        {
            get; private set;
        }

        public User User
        {
            get { return new User(); }
        }
    }
}
