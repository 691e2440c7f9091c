/*
 * Keeps one table-status record in a local SQLite database, reached through a single lazily
 * created shared instance. InitProvider must run first: it builds the async connection and creates
 * the table, which the other methods then use. Reads return the first row, or a placeholder with
 * id -1. Updates delete any existing rows before inserting the new one, leaving just that record.
 */
namespace TorvaDor.Provider.Local
{
    using System;
    using System.Threading.Tasks;
    using TorvaDor.Storable;
    using SQLite.Net;
    using SQLite.Net.Async;
    using SQLite.Net.Interop;

    /// <summary>
    ///     Provider for local table "LocalDbTableStatus".
    /// </summary>
    public class LocalDbTableStatusProvider
    {
        #region Global attributes

        /// <summary>
        ///     Single instance.
        /// </summary>
        private static LocalDbTableStatusProvider _instance;

        /// <summary>
        ///     SQLite asynchronous connection.
        /// </summary>
        private SQLiteAsyncConnection Connection { get; set; }

        /// <summary>
        ///     Get single instance.
        /// </summary>
        public static LocalDbTableStatusProvider Instance => _instance ?? (_instance = new LocalDbTableStatusProvider());

        #endregion

        #region Methods

        /// <summary>
        ///     Initialiser provider.
        /// </summary>
        public async Task<bool> InitProvider(ISQLitePlatform sqlitePlatform, string dbFilepath)
        {
            try
            {
                var connectionString = new SQLiteConnectionString(dbFilepath, false);

                var connectionWithLock = new SQLiteConnectionWithLock(sqlitePlatform, connectionString);

                // The factory returns the same locked connection on every call, so all async
                // operations share one underlying connection.
                Connection = new SQLiteAsyncConnection(() => connectionWithLock);

                // Makes sure the table exists before any read or update runs against it.
                await Connection.CreateTableAsync<StorableLocalDbTableStatus>();

                return true;
            }
            catch (Exception e)
            {
                // Any failure in building the connection or creating the table is reported only as
                // false, so callers should check the result before using the other methods.
                return false;
            }
        }

        /// <summary>
        ///     Method to obtain the stored table status record.
        /// </summary>
        public async Task<StorableLocalDbTableStatus> RetrieveTableStatus()
        {
            try
            {
                var tableStatus = await Connection.Table<StorableLocalDbTableStatus>().FirstOrDefaultAsync().ConfigureAwait(false);

                // An empty table yields a new record with id -1, so callers can tell "nothing
                // stored" from a real row without handling null.
                return tableStatus ?? new StorableLocalDbTableStatus { id = -1 };
            }
            catch (Exception e)
            {
                // The error is rethrown as a plain Exception that carries only the original
                // message.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        ///     Method to replace the stored table status record.
        /// </summary>
        public async Task<StorableLocalDbTableStatus> UpdateTableStatus(StorableLocalDbTableStatus tableStatus)
        {
            try
            {
                var storedTableStatus = await Connection.Table<StorableLocalDbTableStatus>().FirstOrDefaultAsync().ConfigureAwait(false);
                // Deletion runs only when a row is found, and it removes every row rather than
                // just the first.
                if (storedTableStatus != null)
                    await Connection.DeleteAllAsync<StorableLocalDbTableStatus>().ConfigureAwait(false);

                var insertedRows = await Connection.InsertAsync(tableStatus).ConfigureAwait(false);

                // When no row is inserted, the same id -1 placeholder as RetrieveTableStatus is
                // returned; otherwise the caller's own object comes back.
                return insertedRows > 0 ? tableStatus : new StorableLocalDbTableStatus { id = -1 };
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        #endregion
    }
}
