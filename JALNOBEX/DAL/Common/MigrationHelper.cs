using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using JALNOBEX.Log;
using JALNOBEX.Common;

namespace JALNOBEX.DAL.Common 
{
    public class MigrationHelper : IDisposable
    {
        private const string getVersionSql = "SELECT Version FROM SystemInfo WHERE Id = '00000000-0000-0000-0000-000000000001'";

        /// <summary>
        /// Logger
        /// </summary>
        private ILogger logger = TenantLocator.ResolveLog("DAL.Common");

        /// <summary>
        /// Provider for executing statements
        /// </summary>
        private ISqlProvider provider;

        /// <summary>
        /// Types of columns that can be specified in migration.
        /// Key - the .NET type, Value - the string representation in SQLite.
        /// </summary>
        private Dictionary<Type, string> dataTypes = new Dictionary<Type, string>
        {
            { typeof(string), "NVARCHAR({0})" },
            { typeof(int), "INTEGER" },
            { typeof(bool), "BOOLEAN" },
            { typeof(decimal), "DECIMAL" },
            { typeof(DateTime), "DATETIME" }
        };

        /// <summary>
        /// Has Dispose already been called?
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <param name="connectionString">Database connection string</param>
        public MigrationHelper(string connectionString)
        {
            // The helper owns this provider and releases it in Dispose.
            this.provider = new SqliteProvider(connectionString);
        }

        /// <summary>
        /// Finalizes this object.
        /// </summary>
        ~MigrationHelper()
        {
            // From the finalizer, disposing is false, so the provider is not touched. It may
            // already have been finalized.
            Dispose(false);
        }

        /// <summary>
        /// Gets the database version.
        /// </summary>
        /// <returns>Database version or null if failed.</returns>
        public Version GetDatabaseVersion()
        {
            try
            {
                DataTable version = ExecuteQuery(getVersionSql);

                // A missing version row gives null, the same result as any failure below.
                if (version.Rows.Count == 0) //means there is no version record
                {
                    return null;
                }

                // The stored text must parse as a Version, such as "1.2.3". A non-string value
                // becomes null here, Version throws, and the catch returns null.
                return new Version(version.Rows[0]["Version"] as string);
            }
            catch (Exception e)
            {
                // Every error is swallowed, so callers cannot tell a missing SystemInfo table from
                // an unparsable version.
                logger.Write(e, "Getting database version failed.");
                return null;
            }
        }

        /// <summary>
        /// Begins transaction
        /// </summary>
        public void BeginTransaction()
        {
            this.provider.BeginTransaction();
        }

        /// <summary>
        /// Commits transaction
        /// </summary>
        public void CommitTransaction()
        {
            this.provider.CommitTransaction();
        }

        /// <summary>
        /// Rollbacks transaction
        /// </summary>
        public void RollbackTransaction()
        {
            this.provider.RollbackTransaction();
        }

        /// <summary>
        /// Executes non query.
        /// </summary>
        /// <param name="sql">Query to execute.</param>
        public void ExecuteNonQuery(string sql)
        {
            this.provider.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Executes a query and returns DataTable with results.
        /// </summary>
        /// <param name="sql">Query to execute</param>
        /// <returns>Resulting DataTable</returns>
        public DataTable ExecuteQuery(string sql)
        {
            return this.provider.ExecuteQuery(sql);
        }

        /// <summary>
        /// Executes scalar query.
        /// </summary>
        /// <param name="sql">Query to execute.</param>
        /// <returns>Result of execution.</returns>
        public object ExecuteScalar(string sql)
        {
            return this.provider.ExecuteScalar(sql);
        }

        /// <summary>
        /// Drops specified table.
        /// </summary>
        /// <param name="tableName">Name of table to drop.</param>
        public void DropTable(string tableName)
        {
            try
            {
                // With IF EXISTS, a missing table is not an error. Other failures are logged and
                // rethrown.
                this.ExecuteNonQuery(string.Format("DROP TABLE IF EXISTS '{0}';", tableName));
            }
            catch (Exception e)
            {
                logger.Write(e, string.Format("Dropping table {0} failed.", tableName));
                throw;
            }
        }

        /// <summary>
        /// Renames specified table
        /// </summary>
        /// <param name="tableFrom">Original name of the table to rename.</param>
        /// <param name="tableTo">New name of the tablle.</param>
        public void RenameTable(string tableFrom, string tableTo)
        {
            try
            {
                // Indexes and triggers stay attached to the renamed table.
                this.ExecuteNonQuery(string.Format("ALTER TABLE '{0}' RENAME TO [{1}];", tableFrom, tableTo));
            }
            catch (Exception e)
            {
                logger.Write(e, string.Format("Renaming table {0} failed.", tableFrom));
                throw;
            }
        }

        /// <summary>
        /// Gets a data table containing information about all the tables in the schema.
        /// </summary>
        /// <returns>Data table with all the tables in the schema.</returns>
        private DataTable GetTableStatus()
        {
            return this.ExecuteQuery("SELECT * FROM sqlite_master;");
        }

        /// <summary>
        /// Gets a specific table from the schema.
        /// </summary>
        private DataTable GetTableStatus(string tableName)
        {
            return this.ExecuteQuery(string.Format("SELECT * FROM sqlite_master WHERE type='table' AND name = '{0}';", tableName));
        }

        /// <summary>
        /// Copies all indexes and triggers from {tableFrom} table to {tableTo} table.
        /// </summary>
        /// <param name="tableFrom">Name of table to copy from.</param>
        /// <param name="tableTo">Name of table to copy to.</param>
        private void CopyTableIndexesAndTriggers(string tableFrom, string tableTo)
        {
            try
            {
                DataTable indexesAndTriggersDefinitions = this.ExecuteQuery(string.Format("SELECT name, type, sql FROM sqlite_master "
                    + "WHERE (type = 'index' OR type = 'trigger') AND tbl_name = '{0}';", tableFrom));

                foreach (DataRow dr in indexesAndTriggersDefinitions.Rows)
                {
                    string name = dr.ItemArray[0].ToString();
                    string type = dr.ItemArray[1].ToString();
                    string sql = dr.ItemArray[2] as string;

                    // SQLite stores no sql for indexes it creates itself for UNIQUE or PRIMARY KEY
                    // constraints. Those are skipped and come back with the constraint in the new
                    // table.
                    if (string.IsNullOrEmpty(sql))
                        continue;

                    // The table name is accepted only when it is bracketed, double-quoted or
                    // surrounded by whitespace. Groups 1 and 3 keep the original delimiters when
                    // the name is swapped.
                    string regex = string.Format(@"(\[|""|\s)({0})(\]|""|\s)", tableFrom);
                    Match tableNameMatch = Regex.Match(sql, regex);

                    if (tableNameMatch.Success)
                    {
                        // Replace swaps every occurrence of the exact matched text, not only the
                        // first match.
                        sql = sql.Replace(tableNameMatch.Value, tableNameMatch.Groups[1] + tableTo + tableNameMatch.Groups[3]);
                    }
                    else
                    {
                        // A definition whose table name uses other delimiters stops the whole
                        // copy. The error is logged and rethrown below.
                        throw new Exception(string.Format("{0} {1}: cannot find match for table name regex pattern ( {2} ).", name, type, regex));
                    }

                    // Index and trigger names are unique across the schema, so the old definition
                    // is dropped before the rewritten one is created. The type is "index" or
                    // "trigger" as read from sqlite_master.
                    this.ExecuteNonQuery(string.Format("DROP {0} {1};", type, name));
                    this.ExecuteNonQuery(sql);
                }
            }
            catch (Exception)
            {
                logger.Write(LogLevel.Error, string.Format("Copying indexes and triggers from table {0} to {1} failed.", tableFrom, tableTo));
                throw;
            }
        }

        /// <summary>
        /// Appends a clomma seperator to the string builder passed, only if the builder
        /// text is not an empty string.
        /// </summary>
        private void AppendSeperation(StringBuilder sb)
        {
            if (sb.Length > 0)
                sb.Append(",");
        }

        /// <summary>
        /// Converts the DateTime into a string in a format SQLite understands.
        /// </summary>
        private string DateTimeSQLite(DateTime datetime)
        {
            // The fields are zero-padded, with milliseconds kept and Kind ignored. Hour 9, minute
            // 5, second 2 and 40 ms give "09:05:02.040".
            return String.Format("{0:0000}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}.{6:000}",
                datetime.Year, datetime.Month, datetime.Day, datetime.Hour, datetime.Minute, datetime.Second, datetime.Millisecond);
        }

        /// <summary>
        /// Takes the object passed and appends it to the string builder passed.
        /// If the object is a number or bool, it does so without brakets that
        /// are otherwise required by SQL for strings and dates.
        /// </summary>
        private void AppendValue(StringBuilder sb, object value)
        {
            // A null value is written as the SQL keyword NULL, without quotes.
            if (value == null)
            {
                sb.Append("NULL");
                return;
            }

            // Numbers and bools are written bare. Every other type, including Guid, char and
            // DateTime, is put in single quotes.
            if (value is byte[])
            {
                sb.Append("X'").Append(BitConverter.ToString((byte[])value).Replace("-", "")).Append("'");
                return;
            }

            bool brakets = NeedBrakets(value.GetType());

            string output = Convert.ToString(value, CultureInfo.InvariantCulture);
            // Embedded quotes are doubled, so O'Brien becomes 'O''Brien'.
            if (brakets)
                output = output.Replace("'", "''");

            if (brakets)
                sb.Append("'");

            // Bools are written as 1 or 0, and DateTime uses the fixed format below instead of
            // ToString.
            if (IsBool(value.GetType()))
                sb.Append((bool)value ? "1" : "0");
            else
                if (IsDate(value.GetType()))
                    sb.Append(DateTimeSQLite((DateTime)value));
                else
                    sb.Append(output);

            if (brakets)
                sb.Append("'");
        }

        /// <summary>
        /// Checks if a type in question is bool.
        /// </summary>
        private bool IsBool(Type t)
        {
            return t == typeof(bool);
        }

        /// <summary>
        /// Checks if the type in question is a number.
        /// </summary>
        private bool IsNumber(Type t)
        {
            return (t == typeof(byte) || t == typeof(decimal) || t == typeof(double) || t == typeof(short) || t == typeof(int) || t == typeof(long) || t == typeof(sbyte) || t == typeof(float) || t == typeof(ushort) || t == typeof(uint) || t == typeof(ulong));
        }

        /// <summary>
        /// Checks if the type in question is a string.
        /// </summary>
        private bool IsString(Type t)
        {
            return (t == typeof(string) || t == typeof(char) || t == typeof(Guid));
        }

        /// <summary>
        /// Checks if we need to put brakets around the value of the type passed.
        /// </summary>
        private bool NeedBrakets(Type t)
        {
            return (!IsNumber(t) && !IsBool(t));
        }

        /// <summary>
        /// Checks if the type passed is a date time.
        /// </summary>
        private bool IsDate(Type t)
        {
            return (t == typeof(DateTime));
        }

        /// <summary>
        /// Copies all data from the specifed table to other table.
        /// NOTE: When copying into a table that has the same schema, make sure that they have olist the same order of columns!
        /// </summary>
        /// <param name="tableFrom">Table to copy from.</param>
        /// <param name="tableTo">Table to copy to.</param>
        /// <param name="map">Map of columns</param>
        private void CopyAllData(string tableFrom, string tableTo, ColumnsMap[] map)
        {
            // The whole source table is loaded into memory before any insert.
            DataTable sourceTable = this.ExecuteQuery(string.Format("select * from '{0}'", tableFrom));
            this.CopyAllData(sourceTable, tableTo, map);
        }
        /// <summary>
        /// Copies all data from the specifed table to other table.
        /// NOTE: When copying into a table that has the same schema, make sure that they have olist the same order of columns!
        /// </summary>
        /// <param name="tableFrom">Table to copy from.</param>
        /// <param name="tableTo">Table to copy to.</param>
        public void CopyAllData(DataTable tableFrom, string tableTo)
        {
            this.CopyAllData(tableFrom, tableTo, null);
        }

        public void CopyAllData(DataTable tableFrom, string tableTo, ColumnsMap[] map)
        {
            // The condition 1 = 2 returns no rows, only the target's column list.
            DataTable dt2 = this.ExecuteQuery(string.Format("select * from '{0}' where 1 = 2", tableTo));

            // Only columns whose names exist in both tables are copied. Source-only columns are
            // lost, and target-only columns get their defaults unless a map entry fills them.
            List<string> commonColumns = tableFrom.Columns.Cast<DataColumn>().Where(dc =>
                dt2.Columns.Contains(dc.ColumnName)).Select(dc => dc.ColumnName).ToList();

            foreach (DataRow dr in tableFrom.Rows)
            {
                StringBuilder sbValues = new StringBuilder();
                StringBuilder sbColumns = new StringBuilder();

                foreach (string commonColumnName in commonColumns)
                {
                    this.AppendSeperation(sbColumns);
                    sbColumns.Append(String.Format("[{0}]", commonColumnName));

                    AppendSeperation(sbValues);
                    AppendValue(sbValues, dr.IsNull(commonColumnName) ? null : dr[commonColumnName]);
                }

                // Map entries are added after the common columns, one per entry, in array order.
                if (map != null)
                {
                    foreach (ColumnsMap columnMap in map)
                    {
                        this.AppendSeperation(sbColumns);
                        sbColumns.Append(String.Format("[{0}]", columnMap.toColumn));

                        this.AppendSeperation(sbValues);
                        //if the column map does not specify a column name -  
                        //pass null when converting and appending
                        object value = null;
                        // An empty fromColumn means the value is produced by convert(null) alone,
                        // so a convert function is then required.
                        if (string.IsNullOrEmpty(columnMap.fromColumn))
                        {
                            if (columnMap.convert == null)
                                throw new Exception("Conversion function is missing");

                            value = columnMap.convert(null);
                            AppendValue(sbValues, value);
                        }
                        else
                        {
                            //if column conversion is specified, conversion feature is used
                            if (columnMap.convert != null)
                                value = columnMap.convert(dr[columnMap.fromColumn]);
                            else
                                value = dr[columnMap.fromColumn];

                            // A null or DBNull source value is written as NULL even when convert
                            // produced something. Convert is still called in that case and
                            // receives DBNull.Value.
                            AppendValue(sbValues, dr.IsNull(columnMap.fromColumn) ? null : value);
                        }
                    }
                }

                string query = string.Format("insert into '{0}' ({1}) values ({2});", tableTo, sbColumns, sbValues);
                this.ExecuteNonQuery(query);
            }
        }

        /// <summary>
        /// Converts .NET type of {type} to SQLite type.
        /// </summary>
        /// <param name="type">.Net type to convert.</param>
        /// <param name="size">Size of the column.</param>
        private string GetDataType(Type type, int size = 255)
        {
            string returnValue;

            if (this.dataTypes.TryGetValue(type, out returnValue))
            {
                // Only the string entry has a {0} placeholder. The default size of 255 gives
                // NVARCHAR(255), and other types ignore size.
                if (type == typeof(string))
                    returnValue = string.Format(returnValue, size);

                return returnValue;
            }
            else
            {
                // Any type not listed in dataTypes is rejected, including long, double and Guid.
                throw new NotSupportedException(string.Format("Type {0} is not supported.", type));
            }
        }

        /// <summary>
        /// Alters the table by copying all of it's data and dropping the old table.
        /// </summary>
        /// <param name="newTableSql">Sql to create a new table.</param>
        /// <param name="newTableSupplementsSql">Sql to create indexes and triggers after the new table has been import.</param>
        /// <param name="tableName">Name of the table to alter.</param>
        public void AlterTable_IgnoreFK(string newTableSql, string newTableSupplementsSql, string tableName)
        {
            CommitTransaction();
            ExecuteNonQuery("PRAGMA foreign_keys=OFF");
            BeginTransaction();

            AlterTable(newTableSql, newTableSupplementsSql, tableName);

            CommitTransaction();
            ExecuteNonQuery("PRAGMA foreign_keys=ON");
            BeginTransaction();
        }

        /// <summary>
        /// Alters the table by copying all of it's data and dropping the old table.
        /// </summary>
        /// <param name="newTableSql">Sql to create a new table.</param>
        /// <param name="newTableSupplementsSql">Sql to create indexes and triggers after the new table has been import.</param>
        /// <param name="tableName">Name of the table to alter.</param>
        public void AlterTable(string newTableSql, string newTableSupplementsSql, string tableName)
        {
            this.AlterTable(newTableSql, newTableSupplementsSql, tableName, tableName, null);
        }
        /// <summary>
        /// Alters the table by copying all of it's data and dropping the old table.
        /// </summary>
        /// <param name="newTableSql">Sql to create a new table.</param>
        /// <param name="newTableSupplementsSql">Sql to create indexes and triggers after the new table has been import.</param>
        /// <param name="tableName">Name of the table to alter.</param>
        public void AlterTable(string newTableSql, string newTableSupplementsSql, string tableName, params ColumnsMap[] map)
        {
            this.AlterTable(newTableSql, newTableSupplementsSql, tableName, tableName, map);
        }

        /// <summary>
        /// Alters the table by copying data from existing tale and dropping the old table.
        /// </summary>
        /// <param name="newTableSql">Sql to create a new table.</param>
        /// <param name="newTableSupplementsSql">Sql to create indexes and triggers after the new table has been imported.</param>
        /// <param name="newTableName">Name of the new table, same as old one.</param>
        /// <param name="oldTableName">Name of the old table to import data from.</param>
        public void AlterTable(string newTableSql, string newTableSupplementsSql, string newTableName, string oldTableName)
        {
            AlterTable(newTableSql, newTableSupplementsSql, newTableName, oldTableName, null);
        }
        /// <summary>
        /// Alters the table by copying data from existing tale and dropping the old table.
        /// </summary>
        /// <param name="newTableSql">Sql to create a new table.</param>
        /// <param name="newTableSupplementsSql">Sql to create indexes and triggers after the new table has been imported.</param>
        /// <param name="newTableName">Name of the new table, same as old one.</param>
        /// <param name="oldTableName">Name of the old table to import data from.</param>
        public void AlterTable(string newTableSql, string newTableSupplementsSql, string newTableName, string oldTableName, params ColumnsMap[] map)
        {
            // All rows of the old table are read into memory before it is dropped. The drop has to
            // come before the create when both names are the same, and it also removes the old
            // table's indexes and triggers.
            DataTable table1 = this.ExecuteQuery(string.Format("select * from '{0}'", oldTableName));
            this.DropTable(oldTableName);
            this.ExecuteNonQuery(newTableSql);
            // The supplements are created before the rows are copied back, so their triggers fire
            // and their unique indexes are checked for every copied row.
            if (!string.IsNullOrEmpty(newTableSupplementsSql))
            {
                this.ExecuteNonQuery(newTableSupplementsSql);
            }
            
            CopyAllData(table1, newTableName, map);
        }

        /// <summary>
        /// Alters the table by adding new columns.
        /// </summary>
        /// <param name="tableName">Name of the table to alter.</param>
        /// <param name="rowAction">Custom code executed once for every database record in the DataTable</param>
        public void AddNewColumn(string tableName, string newColumnSql, Action<DataRow> rowAction = null)
        {
            string query = string.Format(@"ALTER TABLE {0} ADD COLUMN {1};", tableName, newColumnSql);
            this.ExecuteNonQuery(query);

            // With no rowAction, the only effect is the added column.
            if (rowAction == null)
                return;

            // Rows are re-read after the column is added, so each row already contains the new
            // column. Nothing here writes changes to a row back to the database.
            DataTable dataTable = this.ExecuteQuery(string.Format("select * from '{0}'", tableName));

            foreach (DataRow row in dataTable.Rows)
                rowAction(row);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls are no-ops once the flag is set.
            if (!this.disposed)
            {
                if (disposing && this.provider != null)
                {
                    this.provider.Dispose();
                }

                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // After explicit disposal the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }
    }
}
