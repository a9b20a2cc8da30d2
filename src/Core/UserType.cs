/*
 * Says whether a permission's target user is on the same platform or another one; it is part of
 * the permission cache key.
 */
namespace PlatformTools.Core
{
    public enum UserType
    {
        SamePlatform,
        CrossPlatform
    }
}
