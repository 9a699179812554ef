/*
 * Record with a numeric key, a Name and its Data stored as text.
 */
namespace JALNOBEX.NVR.DAL.Configuration
{
    public class GeneralData
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Data { get; set; }
    }
}
