/*
 * Contract for running an action asynchronously with given runtime data.
 */
using System.Threading.Tasks;

namespace JALNOBEX.Rules
{
    public interface IActionExecutor
    {
        Task Execute( RuntimeData runtimeData );
    }
}
