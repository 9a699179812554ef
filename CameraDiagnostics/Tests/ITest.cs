/*
 * Contract that every diagnostic test implements: run once against a Device, then report its
 * outcome, whether it is mandatory, the error text and its serialised data.
 */
using System.Threading.Tasks;

namespace CameraDiagnostics.Tests
{
    public interface ITest
    {
        string Name { get; }

        bool Succeeded { get; }

        bool Mandatory { get; }

        string Error { get; }

        Task<bool> StartTest(Device device);

        string GetData();
    }
}
