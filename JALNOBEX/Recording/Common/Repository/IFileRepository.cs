/*
 * Store of file descriptors: push back, pop next or next expired; initialized with a system id.
 */
using System;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Recording.Common.Repository
{
    public interface IFileRepository
    {
        void PushBackFile(FileDescriptor fileDescriptor);

        RepositoryFileInfo PopNextFile();

        RepositoryFileInfo PopNextExpiredFile();

        void Initialize(Guid systemUniqueId);
    }
}
