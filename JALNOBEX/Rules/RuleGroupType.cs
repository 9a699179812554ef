/*
 * Kinds of rule groups, with None as the default value.
 */
namespace JALNOBEX.Rules
{
    public enum RuleGroupType
    {
        None,

        RecordingSetRule,

        RoutingRule,

        RecordingNotifyRule
    }
}
