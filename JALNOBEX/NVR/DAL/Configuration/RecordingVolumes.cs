/*
 * One storage volume row: its Path and a Size held as long.
 */
namespace JALNOBEX.NVR.DAL.Configuration
{
    public class RecordingVolumes
    {
        public string Id { get; set; }
        public string Path { get; set; }
        public long Size { get; set; }
    }
}
