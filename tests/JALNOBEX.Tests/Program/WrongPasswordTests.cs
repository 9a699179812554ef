using Xunit;

namespace JALNOBEX.Tests.Program
{
    /// <summary>
    /// A camera whose root password is not the program's.
    /// </summary>
    [Collection(CameraStandInCollection.Name)]
    public class WrongPasswordTests
    {
        /// <summary>
        /// The stand-in refuses the digest of the program's password, so the connection the tests
        /// need is never made: the program ends with an error and prints no counts.
        /// </summary>
        [Fact]
        public void WrongPasswordMakesTheRunFail()
        {
            using (var camera = new CameraStandIn("root", "wrong-password", CameraStandIn.FreeUdpPort()))
            {
                var run = ProgramRun.Start("127.0.0.1", camera.Port);

                Assert.NotEqual(0, run.ExitCode);
                Assert.DoesNotContain("Tests:", run.Output);
                Assert.Contains(camera.Lines, l => l.StartsWith("refused") && l.EndsWith("wrong digest for user 'root'"));
                Assert.DoesNotContain(camera.Lines, l => l.StartsWith("served") && !l.EndsWith("(anonymous)"));
            }
        }
    }
}
