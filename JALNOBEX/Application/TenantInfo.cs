/*
 * Pairs a tenant's Guid identifier with its name in one small value type.
 */
using System;

namespace JALNOBEX.Application
{
    public struct TenantInfo
    {
        public Guid Id;
        public string Name;
    }
}
