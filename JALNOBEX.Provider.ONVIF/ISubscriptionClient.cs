/*
 * Subscription lifecycle: a synchronous Subscribe, a status dump returned as object, and an
 * awaitable Close.
 */
using System.Threading.Tasks;

namespace JALNOBEX.Provider.ONVIF
{
    interface ISubscriptionClient
    {
        void Subscribe();
        object DumpStatus();
        Task Close();
    }
}
