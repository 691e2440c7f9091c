/*
 * Keeps one user profile in a local SQLite table of StorableUtente rows, reached through a shared
 * instance. InitProvider must run first: it opens the connection and creates the table, and the
 * other methods fail without it. RetrieveUserProfile reads the first row and converts it to a
 * UserProfile. StoreUserProfile replaces that first row with a converted copy of the given
 * profile.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TorvaDor.Model;
using TorvaDor.ViewModel;
using TorvaDor.Storable;
using TorvaDor.Transformer;
using SQLite.Net;
using SQLite.Net.Interop;
using SQLite.Net.Async;

namespace TorvaDor.Provider.Local
{
    public class UtenteProvider
    {
        public UtenteProvider() { }

        private SQLiteAsyncConnection Connection { get; set; }

        private static UtenteProvider _instance;
        /// <summary>
        /// Created on first access, but the public constructor still allows separate instances,
        /// each needing its own InitProvider call.
        /// </summary>
        public static UtenteProvider Instance => _instance ?? (_instance = new UtenteProvider());

        #region ASYNC

        public async Task<bool> InitProvider(ISQLitePlatform sqlitePlatform, string dbFilepath)
        {
            try
            {
                SQLiteConnectionString connectionString = new SQLiteConnectionString(dbFilepath, false);
                SQLiteConnectionWithLock connectionWithLock = new SQLiteConnectionWithLock(sqlitePlatform, connectionString);
                // The factory hands back the same locked connection on every call, so all async
                // operations share one underlying SQLite connection.
                this.Connection = new SQLiteAsyncConnection(() => connectionWithLock);
                await Connection.CreateTableAsync<StorableUtente>();
                return true;
            }
            catch (Exception ex)
            {
                // Only the message survives; the original exception type and stack trace are not
                // carried into the new exception.
                throw new Exception(ex.Message);
            }
        }

        public async Task<UserProfile> RetrieveUserProfile()
        {
            UserProfile userProfile = new UserProfile();
            try
            {
                StorableUtente storableUtente = await this.Connection.Table<StorableUtente>().FirstOrDefaultAsync().ConfigureAwait(false);
                UserProfileTransformer transformer = new UserProfileTransformer();
                if (ReferenceEquals(storableUtente, null))
                {
                    userProfile = new UserProfile();
                    // An id of -1 tells callers that no profile has been stored yet.
                    userProfile.id = -1;
                }
                else
                {
                    userProfile = transformer.TransformFromStorable(storableUtente);
                }
                return userProfile;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public async Task<bool> StoreUserProfile(UserProfile userProfile)
        {
            bool result = false;
            try
            {
                // Deleting the existing first row before inserting keeps the table at one row, as
                // long as only this method writes to it.
                var storableUserProfile = await this.Connection.Table<StorableUtente>().FirstOrDefaultAsync().ConfigureAwait(false);
                if (!ReferenceEquals(storableUserProfile, null))
                {
                    await this.Connection.DeleteAsync(storableUserProfile);
                }

                UserProfileTransformer transformer = new UserProfileTransformer();
                StorableUtente storableCompleted = transformer.TransformToStorable(userProfile);
                int insertedRows = await this.Connection.InsertAsync(storableCompleted);
                // Returns true only when the insert reports at least one affected row.
                if (insertedRows > 0)
                {
                    result = true;
                }
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion
    }
}
