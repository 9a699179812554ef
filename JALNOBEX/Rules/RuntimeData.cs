namespace JALNOBEX.Rules
{
    /// <summary>
    /// The data a rule's action runs with.
    /// </summary>
    public class RuntimeData
    {
    }
}
