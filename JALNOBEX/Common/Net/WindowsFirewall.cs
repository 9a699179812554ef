using System;
using NetFwTypeLib;

namespace JALNOBEX.Common.Net
{
    /// <summary>
    /// Windows firewall management.
    /// </summary>
    public static class WindowsFirewall
    {
        /// <summary>
        /// Updates a firewall rule.
        /// </summary>
        public static void Update(string ruleName, int port)
        {
            if (string.IsNullOrEmpty(ruleName))
                throw new ArgumentNullException("ruleName");

            // Opens the Windows firewall policy through COM by its ProgID.
            var policy = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2"));

            // The rule lookup depends on the COM collection; a null result is reported as a
            // missing rule by name.
            var rule = policy.Rules.Item(ruleName);
            if (rule == null)
                throw new FirewallRuleNotFoundException(ruleName);

            // Replaces all local ports of the rule with this single port.
            rule.LocalPorts = port.ToString();
        }
    }

    /// <summary>
    /// Firewall rule not found exception.
    /// </summary>
    public class FirewallRuleNotFoundException : Exception
    {
        /// <summary>
        /// Rule name.
        /// </summary>
        public string RuleName
        {
            get;
            private set;
        }

        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        /// <param name="ruleName">Firewall rule name.</param>
        public FirewallRuleNotFoundException(string ruleName)
            : base(string.Format("Firewall rule '{0}' not found.", ruleName))
        {
            RuleName = ruleName;
        }
    }
}
