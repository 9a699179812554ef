/*
 * Comparison and grouping operators a Condition node can use.
 */
namespace JALNOBEX.Rules.Conditions
{
    public enum Operators
    {
        NotEqual,

        Equal,

        And,

        Or,

        Regex,

        XPath,

        MethodCall
    }
}
