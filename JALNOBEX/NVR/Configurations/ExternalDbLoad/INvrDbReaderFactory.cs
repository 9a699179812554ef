namespace JALNOBEX.NVR.Configurations.ExternalDbLoad
{
    /// <summary>
    /// Gives a reader over one configuration database (a file or the local database).
    /// </summary>
    public interface INvrDbReaderFactory
    {
        INvrDbReader GetNvrDevicesReader();
    }
}
