/*
 * Extracts keys from a message and appends security fields for a method and digest URI.
 */
using System.Text;

namespace JALNOBEX.Provider.ONVIF
{
    public interface IRTSPSecurity
    {
        void ExtructKeys(string msg);
        void AppendSecurity(ref StringBuilder sb, string method, string digestUri);
    }
}
