/*
 * Value types: SourceKeys wraps one Guid, and JsonWrapper pairs a name with untyped data.
 */
using System;

namespace JALNOBEX.Common.Events
{
    public struct SourceKeys
    {
        public Guid Id { get; set; }
    }


    public struct JsonWrapper
    {
        public string Name { get; set; }
        public object Data { get; set; }
    }
}
