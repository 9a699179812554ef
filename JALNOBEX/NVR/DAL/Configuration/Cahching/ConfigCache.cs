/*
 * Generic class with no members, limited to type arguments that implement ICommonType.
 */
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.DAL.Configuration.Cahching
{
    class ConfigCache<TConfig>
        where TConfig : ICommonType
    {
    }
}
