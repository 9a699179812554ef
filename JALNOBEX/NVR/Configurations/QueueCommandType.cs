namespace JALNOBEX.NVR.Configurations
{
    /// <summary>
    /// The PTZ requests PTZHandlerAsyncDispatcher sends to a source's driver.
    /// </summary>
    public enum QueueCommandType
    {
        ContinuousMove,
        Stop,
        AbsoluteMove,
        RelativeMove,
        GoToPreset,
        GotoHomePosition,
        OperatePresetTour
    }
}
