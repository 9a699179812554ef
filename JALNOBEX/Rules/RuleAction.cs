using System;
using System.Runtime.Serialization;

namespace JALNOBEX.Rules
{
    /// <summary>
    /// Base of the actions a rule runs; stored as a data contract, so the concrete actions derive
    /// from it.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/RuleAction")]
    public abstract class RuleAction
    {
    }
}
