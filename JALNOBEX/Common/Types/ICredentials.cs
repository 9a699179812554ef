/*
 * Adds a Username to IPassword's Password; IChangePassword builds on it.
 */
namespace JALNOBEX.Common.Types
{
    public interface ICredentials : IPassword
    {
        string Username { get; set; }
    }
}
