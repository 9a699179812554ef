// Stand-in for the Windows Installer library Microsoft.Deployment.WindowsInstaller (WiX DTF),
// which no package registry serves. It carries only the members that JALNOBEX.Setup.Package
// calls, each a thin call into Windows' own msi.dll; where msi.dll is missing (Linux, Mono) the
// first call throws DllNotFoundException, which the callers turn into their own error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Deployment.WindowsInstaller
{
    /// <summary>
    /// A Windows Installer database (.msi file) opened read-only.
    /// </summary>
    public class Database : IDisposable
    {
        private IntPtr handle;

        public Database(string filePath)
        {
            Msi.Check(Msi.MsiOpenDatabase(filePath, IntPtr.Zero, out handle));
            SummaryInfo = new SummaryInfo(handle);
            Tables = new TableCollection();
        }

        public SummaryInfo SummaryInfo { get; private set; }

        public TableCollection Tables { get; private set; }

        public View OpenView(string sql)
        {
            IntPtr view;
            Msi.Check(Msi.MsiDatabaseOpenView(handle, sql, out view));
            return new View(view);
        }

        public void Dispose()
        {
            Msi.Close(ref handle);
        }
    }

    /// <summary>
    /// The summary information stream of a database, read when it is opened.
    /// </summary>
    public class SummaryInfo
    {
        internal SummaryInfo(IntPtr database)
        {
            IntPtr summary;
            Msi.Check(Msi.MsiGetSummaryInformation(database, null, 0, out summary));
            try
            {
                Title = Msi.GetSummaryString(summary, 2);
                Subject = Msi.GetSummaryString(summary, 3);
                Author = Msi.GetSummaryString(summary, 4);
                Comments = Msi.GetSummaryString(summary, 6);
                Template = Msi.GetSummaryString(summary, 7);
                CreatingApp = Msi.GetSummaryString(summary, 18);
            }
            finally
            {
                Msi.Close(ref summary);
            }
        }

        public string Title { get; private set; }
        public string Subject { get; private set; }
        public string Author { get; private set; }
        public string Comments { get; private set; }
        public string Template { get; private set; }
        public string CreatingApp { get; private set; }
    }

    /// <summary>
    /// Tables of a database by name.
    /// </summary>
    public class TableCollection
    {
        public TableInfo this[string table]
        {
            // Always hands back a TableInfo for the given name without looking in the database,
            // whereas the DTF indexer returns null when the database has no such table.
            get { return new TableInfo(table); }
        }
    }

    /// <summary>
    /// One table of a database.
    /// </summary>
    public class TableInfo
    {
        internal TableInfo(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// A query for every row and column of the table.
        /// </summary>
        public string SqlSelectString
        {
            get { return "SELECT * FROM `" + Name + "`"; }
        }
    }

    /// <summary>
    /// A query on a database; enumerating it after Execute fetches its records one by one.
    /// </summary>
    public class View : IEnumerable<Record>, IDisposable
    {
        private IntPtr handle;

        internal View(IntPtr handle)
        {
            this.handle = handle;
        }

        public void Execute()
        {
            Msi.Check(Msi.MsiViewExecute(handle, IntPtr.Zero));
        }

        public IEnumerator<Record> GetEnumerator()
        {
            IntPtr names;
            Msi.Check(Msi.MsiViewGetColumnInfo(handle, 0, out names));
            var columns = new List<string>();
            try
            {
                int count = Msi.MsiRecordGetFieldCount(names);
                for (int i = 1; i <= count; i++)
                {
                    columns.Add(Msi.GetRecordString(names, i));
                }
            }
            finally
            {
                Msi.Close(ref names);
            }

            while (true)
            {
                IntPtr record;
                uint result = Msi.MsiViewFetch(handle, out record);
                if (result == Msi.ERROR_NO_MORE_ITEMS)
                {
                    yield break;
                }
                Msi.Check(result);
                yield return new Record(record, columns);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            Msi.Close(ref handle);
        }
    }

    /// <summary>
    /// One fetched row of a view.
    /// </summary>
    public class Record : IDisposable
    {
        private IntPtr handle;
        private readonly List<string> columns;

        internal Record(IntPtr handle, List<string> columns)
        {
            this.handle = handle;
            this.columns = columns;
        }

        public string GetString(string fieldName)
        {
            int field = columns.IndexOf(fieldName) + 1;
            if (field == 0)
            {
                throw new ArgumentOutOfRangeException(nameof(fieldName));
            }
            return Msi.GetRecordString(handle, field);
        }

        public void Dispose()
        {
            Msi.Close(ref handle);
        }
    }

    /// <summary>
    /// The msi.dll functions the classes above call.
    /// </summary>
    internal static class Msi
    {
        internal const uint ERROR_NO_MORE_ITEMS = 259;
        private const uint ERROR_MORE_DATA = 234;

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        internal static extern uint MsiOpenDatabase(string databasePath, IntPtr persist, out IntPtr database);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        internal static extern uint MsiDatabaseOpenView(IntPtr database, string query, out IntPtr view);

        [DllImport("msi.dll")]
        internal static extern uint MsiViewExecute(IntPtr view, IntPtr record);

        [DllImport("msi.dll")]
        internal static extern uint MsiViewFetch(IntPtr view, out IntPtr record);

        [DllImport("msi.dll")]
        internal static extern uint MsiViewGetColumnInfo(IntPtr view, int columnInfo, out IntPtr record);

        [DllImport("msi.dll")]
        internal static extern int MsiRecordGetFieldCount(IntPtr record);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        private static extern uint MsiRecordGetString(IntPtr record, int field, StringBuilder value, ref int size);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        internal static extern uint MsiGetSummaryInformation(IntPtr database, string databasePath, int updateCount, out IntPtr summaryInfo);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        private static extern uint MsiSummaryInfoGetProperty(IntPtr summaryInfo, int property, out int dataType, out int intValue, ref long fileTime, StringBuilder value, ref int size);

        [DllImport("msi.dll")]
        private static extern uint MsiCloseHandle(IntPtr handle);

        internal static void Check(uint result)
        {
            if (result != 0)
            {
                // Every failing msi.dll result becomes an InvalidOperationException carrying the
                // numeric code, whereas DTF throws InstallerException or one of its subclasses.
                throw new InvalidOperationException($"Windows Installer error {result}.");
            }
        }

        internal static void Close(ref IntPtr handle)
        {
            if (handle != IntPtr.Zero)
            {
                MsiCloseHandle(handle);
                handle = IntPtr.Zero;
            }
        }

        internal static string GetRecordString(IntPtr record, int field)
        {
            int size = 256;
            var value = new StringBuilder(size);
            uint result = MsiRecordGetString(record, field, value, ref size);
            if (result == ERROR_MORE_DATA)
            {
                value = new StringBuilder(++size);
                result = MsiRecordGetString(record, field, value, ref size);
            }
            Check(result);
            return value.ToString();
        }

        internal static string GetSummaryString(IntPtr summary, int property)
        {
            int size = 256, dataType, intValue;
            long fileTime = 0;
            var value = new StringBuilder(size);
            uint result = MsiSummaryInfoGetProperty(summary, property, out dataType, out intValue, ref fileTime, value, ref size);
            if (result == ERROR_MORE_DATA)
            {
                value = new StringBuilder(++size);
                result = MsiSummaryInfoGetProperty(summary, property, out dataType, out intValue, ref fileTime, value, ref size);
            }
            Check(result);
            return value.ToString();
        }
    }
}
