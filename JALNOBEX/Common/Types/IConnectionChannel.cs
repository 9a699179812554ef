/*
 * A channel with asynchronous Initialize and Uninitialize, each returning an awaitable Task.
 */
namespace JALNOBEX.Common.Types
{
    using System.Threading.Tasks;


    public interface IConnectionChannel
    {
        Task Initialize();
        Task Uninitialize();
    }
}
