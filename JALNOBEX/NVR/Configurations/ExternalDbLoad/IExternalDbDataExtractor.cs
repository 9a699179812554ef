using System.Threading.Tasks;

namespace JALNOBEX.NVR.Configurations.ExternalDbLoad
{
    /// <summary>
    /// Reads a whole configuration database into one ExternalDbData.
    /// </summary>
    public interface IExternalDbDataExtractor
    {
        Task<ExternalDbData> ExtractAllData();
    }
}
