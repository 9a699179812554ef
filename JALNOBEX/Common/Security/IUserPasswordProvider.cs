namespace JALNOBEX.Common.Security
{
    /// <summary>
    /// Looks up the password of a user, for checking credentials.
    /// </summary>
    public interface IUserPasswordProvider
    {
        bool TryGetPassword(string username, out string password);
    }

    /// <summary>
    /// Checks a WS-Security UsernameToken (user, password digest, nonce and creation time).
    /// Enforce false means requests are let through without a check.
    /// </summary>
    public interface IUserPasswordValidator
    {
        bool Enforce { get; }

        bool ValidateUser(string username, string password, string nonce, string created);
    }
}
