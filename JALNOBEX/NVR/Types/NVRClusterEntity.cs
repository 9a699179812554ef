/*
 * Tags any entity of type T with the id of its cluster.
 */
using System;

namespace JALNOBEX.NVR.Types
{
    public class NvrClusterEntity<T>
    {
        public Guid ClusterId { get; set; }

        public T Entity { get; set; }
    }

}
