namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// None is 0, so an unset result reads as neither success nor failure.
    /// </summary>
    public enum SuccessMode
    {
        None = 0,
        Partial = 1, // WHEN A SOME OF THE OPERATION ACTIONS FAILED
        All = 2
    }
}
