/*
 * Result of a privilege query: the privilege, whether it is allowed, and a reason code, which is 0
 * in AccessManager's allowed fallback.
 */
namespace PlatformTools.Core
{
    public class PrivilegeState
    {
        public Privilege Privilege { get; private set; }
        public bool Allowed { get; private set; }
        public int Reason { get; private set; }

        public PrivilegeState(Privilege privilege, bool allowed, int reason)
        {
            Privilege = privilege;
            Allowed = allowed;
            Reason = reason;
        }
    }
}
