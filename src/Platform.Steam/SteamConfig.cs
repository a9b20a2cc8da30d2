/*
 * A Unity asset holding Steam settings, which SteamManager loads from Resources under the name
 * SteamConfig.
 */
using PlatformTools.Core;
using UnityEngine;

namespace PlatformTools.Platform.Steam
{
    [CreateAssetMenu(fileName = "SteamConfig", menuName = "Fenronix/CreateSteamConfig", order = 1)]
    public class SteamConfig : PlatformConfig
    {
        /// <summary>
        /// Seconds between profile refreshes, 300 by default, read by SteamProfileManager as its
        /// update time.
        /// </summary>
        [SerializeField]
        private int _steamProfilesUpdateInterval = 300;

        public int SteamProfilesUpdateInterval
        {
            get { return _steamProfilesUpdateInterval; }
        }
    }
}
