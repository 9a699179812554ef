/*
 * Wraps RepositoryFileInfo's own Compare so its order can be passed wherever an IComparer is
 * expected.
 */
using System.Collections.Generic;
using JALNOBEX.Recording.Common.Repository;
 

namespace JALNOBEX.Recording.Common
{
    public class HourComparer : IComparer<RepositoryFileInfo>
    {
        public int Compare(RepositoryFileInfo x, RepositoryFileInfo y)
        {
            return x.Compare(y);
        }
    }
}
