/*
 * Scope a Condition node applies to: none, one event, or several.
 */
namespace JALNOBEX.Rules.Conditions
{
    public enum ConditionScope
    {
        None,
        SingleEvent,
        MultipleEvents
    }
}
