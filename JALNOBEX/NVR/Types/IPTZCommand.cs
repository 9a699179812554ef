namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// Marks a PTZ command: a move, a go-to-preset or a preset tour command.
    /// </summary>
    public interface IPTZCommand
    {
    }
}
