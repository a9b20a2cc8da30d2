/*
 * An interface that declares no members, so implementing it adds no code.
 */
namespace PlatformTools.Core
{
    public interface IUserManager
    {
    }
}
