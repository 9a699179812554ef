using System;
using JALNOBEX.Rules.Conditions;

namespace JALNOBEX.Rules
{
    /// <summary>
    /// A condition with the actions run when it turns on and when it turns off.
    /// </summary>
    public class Rule
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Internal rules are created by the server itself, not by a user.
        /// </summary>
        public bool Internal { get; set; }

        public TimeSpan SuspensionInterval { get; set; }

        public Condition Condition { get; set; }

        public RuleAction[] OnActions { get; set; }

        public RuleAction[] OffActions { get; set; }

        /// <summary>
        /// The entity the rule belongs to, for example a recording; null when it has none.
        /// </summary>
        public Guid? GroupId { get; set; }

        public RuleGroupType GroupType { get; set; }
    }
}
