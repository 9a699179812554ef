/*
 * Exception carrying the Guid of a record that was not found and the name of the table it was
 * looked up in.
 */
using System;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class DBRecordNotFoundException : Exception
    {
        public Guid RecordId { get; private set; }
        public string TableName { get; private set; }

        public DBRecordNotFoundException(Guid recordId, string tableName)
        {
            RecordId = recordId;
            TableName = tableName;
        }

    }
}
