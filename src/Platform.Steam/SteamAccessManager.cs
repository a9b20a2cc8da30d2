/*
 * Grants every privilege and permission on Steam without asking the platform. ResolvePrivilege
 * reports success with code 0, and each check stores a granted state, while both CanHandle methods
 * return false. The constructor reads its two validity durations through
 * SingletonMonoBehaviour<SteamManager>.Instance.Config, so SteamManager must have loaded its
 * config before building this manager.
 */
using PlatformTools.Common;
using PlatformTools.Core;

namespace PlatformTools.Platform.Steam
{
    public class SteamAccessManager : AccessManager
    {
        internal SteamAccessManager() : base(SingletonMonoBehaviour<SteamManager>.Instance.Config.KeepPrivilegeStateValidInSeconds, SingletonMonoBehaviour<SteamManager>.Instance.Config.KeepPermissionStateValidInSeconds)
        {
        }

        protected override void OnFrameRateUpdate()
        {
        }

        public override void ResolvePrivilege(Privilege privilege)
        {
            OnPrivilegeResolved(privilege, true, 0);
        }

        protected override void CheckPrivilege(Privilege privilege)
        {
            // The check never queries Steam; the stored state is always allowed with code 0.
            UpdatePrivilege(privilege, new PrivilegeState(privilege, true, 0));
        }

        protected override bool CanHandlePrivilege(Privilege privilege)
        {
            return false;
        }
        
        protected override bool CanHandlePermission(Permission permission)
        {
            return false;
        }

        protected override void CheckPermission(Permission permission, string targetUserId, UserType targetUserType)
        {
            UpdatePermission(new PermissionState(permission, targetUserId, targetUserType, true, new int[0]));
        }
    }
}
