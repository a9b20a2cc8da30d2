/*
 * An asset holding two whole-second durations, privilege and permission state lifetimes, read from
 * serialized private fields through read-only getters. Unset fields stay 0.
 */
using UnityEngine;

namespace PlatformTools.Core
{
    public class PlatformConfig : ScriptableObject
    {
        [SerializeField]
        private int _keepPrivilegeStateValidInSeconds;

        [SerializeField]
        private int _keepPermissionStateValidInSeconds;

        public int KeepPrivilegeStateValidInSeconds
        {
            get { return _keepPrivilegeStateValidInSeconds; }
        }

        public int KeepPermissionStateValidInSeconds
        {
            get { return _keepPermissionStateValidInSeconds; }
        }
    }
}
