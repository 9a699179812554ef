/*
 * Username and Password plus NewPassword; IPassword is inherited twice but yields one Password.
 */
namespace JALNOBEX.Common.Types
{
    public interface IChangePassword : ICredentials, IPassword
    {
        string NewPassword { get; set; }
    }
}
