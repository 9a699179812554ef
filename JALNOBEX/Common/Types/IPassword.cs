/*
 * Single Password member that ICredentials and IChangePassword inherit.
 */
namespace JALNOBEX.Common.Types
{
    public interface IPassword
    {
        string Password { get; set; }
    }
}
