/*
 * A class with no members.
 */
namespace PlatformTools.Core
{
    public class User
    {
    }
}
