/*
 * Keeps a single app sync record in a local SQLite table, turning it to and from the AppSync model
 * through AppSyncTransformer. It follows the same pattern as the status provider: InitProvider
 * opens one locked connection and creates the table, and it must finish before RetrieveAppSync or
 * UpdateAppSync runs. Update replaces whatever row exists, so reads see the last record written.
 * Unlike the status provider, an empty table gives null rather than a marker object.
 */
using System;
using System.Threading.Tasks;
using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.Transformer;
using TorvaDor.ViewModel;
using SQLite.Net;
using SQLite.Net.Async;
using SQLite.Net.Interop;

namespace TorvaDor.Provider.Local
{
    public class AppSyncProvider
    {
        //****************************************************************************************
        // Properties
        //****************************************************************************************
        private static AppSyncProvider _instance;
        public static AppSyncProvider Instance
        {
            // The instance is created lazily on first access, and later accesses reuse it, along
            // with the Connection set by InitProvider.
            get { return _instance ?? (_instance = new AppSyncProvider()); }
        }

        //****************************************************************************************
        // Variables
        //****************************************************************************************
        private SQLiteAsyncConnection Connection { get; set; }

        //****************************************************************************************
        // Constructor
        //****************************************************************************************
        public AppSyncProvider() { }

        //****************************************************************************************
        // Public Methods
        //****************************************************************************************

        /// <summary>
        /// Init Provider
        /// </summary>
        /// <param name="sqlitePlatform"></param>
        /// <param name="dbFilepath"></param>
        /// <returns></returns>
        public async Task<bool> InitProvider(ISQLitePlatform sqlitePlatform, string dbFilepath)
        {
            var connectionString = new SQLiteConnectionString(dbFilepath, false);
            var connectionWithLock = new SQLiteConnectionWithLock(sqlitePlatform, connectionString);
            // The factory always returns the same locked connection, so every async call runs
            // against one shared connection.
            Connection = new SQLiteAsyncConnection(() => connectionWithLock);
            // Creates the table only when it does not exist, so stored sync data is kept across
            // runs.
            await Connection.CreateTableAsync<StorableAppSync>();
            return true;
        }

        /// <summary>
        /// Retrieve and Compose AppSync
        /// </summary>
        /// <returns>AppSync</returns>
        public async Task<AppSync> RetrieveAppSync()
        {
            AppSync model = new AppSync();
            try
            {
                // FirstOrDefaultAsync reads at most one row and gives null on an empty table; the
                // update path keeps the table to a single row.
                var storable = await Connection.Table<StorableAppSync>().FirstOrDefaultAsync().ConfigureAwait(false);
                var transformer = new AppSyncTransformer();
                if (!ReferenceEquals(storable, null))
                {
                    model = transformer.TransformFromStorable(storable);
                }
                else
                {
                    // Callers must handle null here, which means no sync record has been stored
                    // yet.
                    return null;
                }
                return model;
            }
            catch (Exception exc)
            {
                // Any failure, including use before InitProvider, comes back as a new Exception
                // holding only the original message.
                throw new Exception(exc.Message);
            }
        }

        /// <summary>
        /// Update AppSync 
        /// </summary>
        /// <param name="appSync"></param>
        /// <returns>True or False</returns>
        public async Task<bool> UpdateAppSync(AppSync appSync)
        {
            bool success = false;
            try
            {
                var storable = await Connection.Table<StorableAppSync>().FirstOrDefaultAsync().ConfigureAwait(false);
                if (!ReferenceEquals(storable, null))
                {
                    // Deletion runs only when a row exists, and it removes every row so the insert
                    // below leaves exactly one.
                    await Connection.DeleteAllAsync<StorableAppSync>().ConfigureAwait(false);
                }
                var transformer = new AppSyncTransformer();
                StorableAppSync appSyncStorable = transformer.TransformToStorable(appSync);
                var result = await Connection.InsertAsync(appSyncStorable).ConfigureAwait(false);
                // For example, one inserted row gives result 1 and the method returns true, while
                // zero rows leave success false.
                if (result > 0)
                {
                    success = true;
                }
                return success;
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
        }
    }

}
