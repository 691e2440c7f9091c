/*
 * Keeps a single app status record in a local SQLite table, turning it to and from the AppStatus
 * model through AppStatusTransformer. InitProvider must run first, because it opens the shared
 * connection that both RetrieveAppStatus and UpdateAppStatus use. Update clears the table before
 * it inserts, so the table holds at most one row and Retrieve reads that row. Any failure reaches
 * callers as a plain Exception that carries only the original message.
 */
using System;
using System.Threading.Tasks;
using TorvaDor.Model;
using TorvaDor.Transformer;
using TorvaDor.Storable;
using SQLite.Net;
using SQLite.Net.Async;
using SQLite.Net.Interop;

namespace TorvaDor.Provider.Local
{
    public class AppStatusProvider
    {
        //****************************************************************************************
        // Properties
        //****************************************************************************************
        private static AppStatusProvider _instance;
        public static AppStatusProvider Instance
        {
            // The instance is created on first access and reused after that, but the public
            // constructor can still create separate instances, each with its own Connection.
            get { return _instance ?? (_instance = new AppStatusProvider()); }
        }

        //****************************************************************************************
        // Variables
        //****************************************************************************************
        private SQLiteAsyncConnection Connection { get; set; }

        //****************************************************************************************
        // Constructor
        //****************************************************************************************
        public AppStatusProvider() { }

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
            // The locked connection serialises access, and the factory lambda returns this same
            // object on every call, so every async operation shares one underlying database
            // connection.
            var connectionWithLock = new SQLiteConnectionWithLock(sqlitePlatform, connectionString);
            Connection = new SQLiteAsyncConnection(() => connectionWithLock);
            // Creates the StorableAppStatus table only if it is missing, so calling this on an
            // existing database keeps its rows; the method has no path that returns false.
            await Connection.CreateTableAsync<StorableAppStatus>();
            return true;
        }

        /// <summary>
        /// Retrieve and Compose AppStatus current settings in store
        /// </summary>
        /// <returns>AppStatus or Empty AppStatus (new AppStatus)</returns>
        public async Task<AppStatus> RetrieveAppStatus()
        {
            var model = new AppStatus();
            try
            {
                // If Connection is still null because InitProvider was not awaited, this throws,
                // and the catch below turns that into a plain Exception.
                var storable = await Connection.Table<StorableAppStatus>().FirstOrDefaultAsync().ConfigureAwait(false);
                var transformer = new AppStatusTransformer();
                if (!ReferenceEquals(storable, null))
                {
                    model = transformer.TransformFromStorable(storable);
                }
                else
                {
                    // An empty table gives back a fresh AppStatus with id -1, so callers can tell
                    // that nothing is stored yet without a null check.
                    model.id = -1;
                    return model;
                }
                return model;
            }
            catch (Exception exc)
            {
                // Rethrowing a new Exception replaces the original exception type, so callers can
                // match only on the message text.
                throw new Exception(exc.Message);
            }
        }

        /// <summary>
        /// Update AppStatus current settings in store
        /// </summary>
        /// <param name="appStatus"></param>
        /// <returns>True or False</returns>
        public async Task<bool> UpdateAppStatus(AppStatus appStatus)
        {
            bool success = false;
            try
            {
                var storable = await Connection.Table<StorableAppStatus>().FirstOrDefaultAsync().ConfigureAwait(false);
                if (!ReferenceEquals(storable, null))
                {
                    // Clearing the table before the insert keeps it to one row, which is the row
                    // that RetrieveAppStatus reads.
                    await Connection.DeleteAllAsync<StorableAppStatus>().ConfigureAwait(false);
                }

                var transformer = new AppStatusTransformer();
                var appStatusStorable = transformer.TransformToStorable(appStatus);
                var result = await Connection.InsertAsync(appStatusStorable).ConfigureAwait(false);
                // InsertAsync returns the number of rows added, so one inserted row gives true and
                // zero gives false.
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
