/*
 * The per-user permissions that GetPermission can be asked about.
 */
namespace PlatformTools.Core
{
    public enum Permission
    {
        Communicate,
        ViewProfile
    }
}
