using System;
using Xunit;

namespace JALNOBEX.Tests.Program
{
    /// <summary>
    /// One run of the program against the stand-in started with the program's own credentials
    /// (root / "&lt;password&gt;"), shared by the tests of this class.
    /// </summary>
    public sealed class CameraDiagnosticsRun : IDisposable
    {
        public CameraStandIn Camera { get; }
        public ProgramRun Run { get; }

        public CameraDiagnosticsRun()
        {
            Camera = new CameraStandIn("root", "<password>");
            try
            {
                Run = ProgramRun.Start("127.0.0.1", Camera.Port);
            }
            catch
            {
                Camera.Dispose();
                throw;
            }
        }

        public void Dispose()
        {
            Camera.Dispose();
        }
    }

    /// <summary>
    /// The program, started as the README starts it, runs its DeviceManagment tests against the
    /// camera stand-in.
    /// </summary>
    [Collection(CameraStandInCollection.Name)]
    public class CameraDiagnosticsRunTests : IClassFixture<CameraDiagnosticsRun>
    {
        private readonly CameraDiagnosticsRun fixture;

        public CameraDiagnosticsRunTests(CameraDiagnosticsRun fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Fifteen tests: eight of Services, one of Network, six of System; none fails.
        /// </summary>
        [Fact]
        public void PrintsItsCountsWithNoFailure()
        {
            Assert.True(fixture.Camera.Discovers, "UDP 3702 is held by another process: the Valnebex Device probe cannot reach this stand-in");
            Assert.True(fixture.Run.ExitCode == 0, fixture.Run.Errors);
            Assert.Equal("Tests: 15, failed: 0", fixture.Run.Output.Trim());
        }

        /// <summary>
        /// Create, Set And Delete User: the user is created and listed, its password changed, the
        /// list read again as that user (the stand-in checks the digest of the new password), and
        /// the user deleted by root again.
        /// </summary>
        [Fact]
        public void UserRoundTripPassesTheStandInsDigestCheck()
        {
            var lines = fixture.Camera.Lines;
            var created = Array.IndexOf(lines, "served  tds:CreateUsers (root)");
            var changed = Array.IndexOf(lines, "served  tds:SetUser (root)");
            var readAsNewUser = Array.IndexOf(lines, "served  tds:GetUsers (JalnobexUserTest)");
            var deleted = Array.IndexOf(lines, "served  tds:DeleteUsers (root)");

            Assert.True(created >= 0 && created < changed && changed < readAsNewUser && readAsNewUser < deleted, string.Join(Environment.NewLine, lines));
            Assert.DoesNotContain(lines, l => l.StartsWith("refused"));
        }
    }
}
