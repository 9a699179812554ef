/*
 * Receives file descriptors one at a time through Add.
 */
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Recording.Common.Volumes
{
    public interface IFileCollector
    {
        void Add(FileDescriptor file);
    }
}
