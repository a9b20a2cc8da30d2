/*
 * A scene singleton that wires up the Steam versions of the platform services. Awake loads the
 * SteamConfig asset from Resources, throwing if it is absent, and only then builds the five
 * managers. The order matters because SteamAccessManager's constructor reads the config back
 * through the singleton instance. Initialized always reports true, SignIn only raises
 * OnPlatformInitialized, and SignOut does nothing.
 */
using System;
using PlatformTools.Common;
using PlatformTools.Core;
using UnityEngine;

namespace PlatformTools.Platform.Steam
{
    public class SteamManager : SingletonMonoBehaviour<SteamManager>, IPlatformManager
    {
        #region Variables

        public event Action OnPlatformInitialized;
        
        /// <summary>
        /// Static, so the config loaded in Awake is what both config properties return, including
        /// the interval lookup in SteamProfileManager.
        /// </summary>
        private static SteamConfig _config;

        private SteamUserManager _userManager;
        private SteamAccessManager _accessManager;
        private SteamProfileManager _profileManager;
        private SteamSuspendAndConstrainManager _suspendAndConstrainManager;
        private SteamFriendlistManager _friendlistManager;

        #endregion

        #region Properties
        public bool Initialized
        {
            get { return true; }
        }

        public PlatformConfig Config
        {
            get { return _config; }
        }

        public SteamConfig SteamConfig
        {
            get { return _config; }
        }

        public IUserManager UserManager
        {
            get { return _userManager; }
        }

        public IProfileManager ProfileManager
        {
            get { return _profileManager; }
        }

        public ISuspendAndConstrainManager SuspendAndConstrainManager
        {
            get { return _suspendAndConstrainManager; }
        }

        public IAccessManager AccessManager
        {
            get { return _accessManager;}
        }

        public IFriendlistManager FriendlistManager
        {
            get { return _friendlistManager; }
        }

        #endregion

        #region MonoBehaviour Methods
        protected void Awake()
        {
            // Resources.Load returns null when no asset of this name and type is in a Resources
            // folder, hence the check below.
            _config = Resources.Load<SteamConfig>("SteamConfig");
            if (_config == null)
            {
                throw new Exception("Missing config for Steam");
            }
            
            CreateManagers();
        }

        #endregion

        #region Helper Methods
        private void CreateManagers()
        {
            _userManager = new SteamUserManager();
            _profileManager = new SteamProfileManager();
            _suspendAndConstrainManager = new SteamSuspendAndConstrainManager();
            // Its constructor reads the privilege and permission validity seconds from the config
            // set above.
            _accessManager = new SteamAccessManager();
            _friendlistManager = new SteamFriendlistManager();
        }
        #endregion

        #region IPlatform Methods
        public void SignIn()
        {
            // The null check is needed because raising an event with no subscribers would throw a
            // NullReferenceException.
            if (OnPlatformInitialized != null)
            {
                OnPlatformInitialized();
            }
        }

        public void SignOut()
        {
        }
        #endregion
    }
}
