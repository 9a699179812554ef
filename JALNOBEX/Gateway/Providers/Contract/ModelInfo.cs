/*
 * Value record pairing a model's name and file name with two Guid identifiers.
 */
using System;

namespace JALNOBEX.Gateway.Providers.Contract
{
    public struct ModelInfo
    {
        public String FileName;
        public String Name;
        public Guid Id;
        public Guid RedirectId;
    }
}
