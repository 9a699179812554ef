/*
 * Makes an HTTPS port usable with a certificate for a host name. If the local machine store has no
 * valid certificate with a private key for that name, PowerShell creates a self-signed one, and
 * its public part is added to the trusted root store. netsh then replaces any binding on the port
 * with one to that certificate's thumbprint. Writing to LocalMachine stores and running netsh both
 * need an elevated process.
 */
using System;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace JALNOBEX.Cryptography
{
    /// <summary>
    /// Prepares HTTPS on a port with a self-signed certificate: creates the certificate for a
    /// host name in the local machine store (My) with PowerShell, trusts it (Root), and binds it
    /// to the port with netsh (Windows only).
    /// </summary>
    public static class Https
    {
        /// <summary>
        /// This fixed application id is recorded with every binding made here.
        /// </summary>
        private const string AppId = "{8D5B0C3A-6F1E-4B8B-9B1E-3C2D6A7F9E10}";

        public static async Task Prepare(int port, string issuedTo, Action<string> log)
        {
            X509Certificate2 certificate = FindCertificate(issuedTo);
            if (certificate == null)
            {
                log($"Creating a self-signed certificate for '{issuedTo}'.");
                // The new certificate is valid for ten years.
                int exitCode = await Run("powershell", $"-NoProfile -Command \"New-SelfSignedCertificate -DnsName '{issuedTo}' -CertStoreLocation Cert:\\LocalMachine\\My -NotAfter (Get-Date).AddYears(10)\"");
                // The store is searched again because the PowerShell output is not parsed. A zero
                // exit code with no certificate found still counts as failure.
                certificate = FindCertificate(issuedTo);
                if (exitCode != 0 || certificate == null)
                    throw new InvalidOperationException($"Creating a self-signed certificate for '{issuedTo}' failed (exit code {exitCode}).");
                // Rebuilding the certificate from RawData carries only the public part into Root,
                // so the private key stays in My only.
                AddToStore(StoreName.Root, new X509Certificate2(certificate.RawData));
            }

            log($"Binding certificate {certificate.Thumbprint} to port {port}.");
            // The exit code is ignored because the delete fails whenever the port has no binding
            // yet. Deleting first keeps the add from failing on an existing binding.
            await Run("netsh", $"http delete sslcert ipport=0.0.0.0:{port}");
            int bindExitCode = await Run("netsh", $"http add sslcert ipport=0.0.0.0:{port} certhash={certificate.Thumbprint} appid={AppId}");
            if (bindExitCode != 0)
                throw new InvalidOperationException($"Binding the certificate to port {port} failed (netsh exit code {bindExitCode}).");
        }

        private static X509Certificate2 FindCertificate(string issuedTo)
        {
            using (var store = new X509Store(StoreName.My, StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadOnly);
                foreach (X509Certificate2 certificate in store.Certificates.Find(X509FindType.FindBySubjectName, issuedTo, false))
                {
                    // The binding needs the private key. NotAfter and DateTime.Now are compared in
                    // local time.
                    if (certificate.HasPrivateKey && certificate.NotAfter > DateTime.Now)
                        return certificate;
                }
            }
            return null;
        }

        private static void AddToStore(StoreName storeName, X509Certificate2 certificate)
        {
            using (var store = new X509Store(storeName, StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadWrite);
                store.Add(certificate);
            }
        }

        private static Task<int> Run(string program, string arguments)
        {
            // The wait for exit runs on a pool thread, so the caller is not blocked while the tool
            // runs.
            return Task.Run(() =>
            {
                using (Process process = Process.Start(new ProcessStartInfo(program, arguments) { CreateNoWindow = true, UseShellExecute = false }))
                {
                    process.WaitForExit();
                    return process.ExitCode;
                }
            });
        }
    }
}
