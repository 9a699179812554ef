using System;
using System.Security.Cryptography;
using System.Text;

namespace JALNOBEX.NVR.DAL.Configuration
{
    /// <summary>
    /// Keeps device and user passwords encrypted in the database: the machine's data protection
    /// (DPAPI, machine scope) encrypts them, and the result is stored as Base64 text. Empty text
    /// stays empty.
    /// </summary>
    public static class PasswordHandler
    {
        public static string EncryptPassword(string password)
        {
            if (string.IsNullOrEmpty(password))
                return string.Empty;

            byte[] encrypted = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.LocalMachine);
            return Convert.ToBase64String(encrypted);
        }

        public static string DecryptPassword(string encryptedPassword)
        {
            if (string.IsNullOrEmpty(encryptedPassword))
                return string.Empty;

            byte[] decrypted = ProtectedData.Unprotect(Convert.FromBase64String(encryptedPassword), null, DataProtectionScope.LocalMachine);
            return Encoding.UTF8.GetString(decrypted);
        }
    }
}
