/*
 * Result of a permission query: the permission, the target user id and type, whether it is
 * allowed, and reason codes, all set once by the constructor. AccessManager caches it under a key
 * made from the first three values.
 */
namespace PlatformTools.Core
{
    public class PermissionState
    {
        public Permission Permission { get; private set; }
        public string TargetUserId { get; private set; }
        public UserType TargetUserType { get; private set; }
        public bool Allowed { get; private set; }
        public int[] Reasons { get; private set; }

        public PermissionState(Permission permission, string targetUserId, UserType targetUserType, bool allowed, int[] reasons)
        {
            Permission = permission;
            TargetUserId = targetUserId;
            TargetUserType = targetUserType;
            Allowed = allowed;
            Reasons = reasons;
        }
    }
}
