/*
 * Keeps the device user's blood group in a local SQLite table through an async connection.
 * `InitProvider` must run first on the shared `Instance`, since it opens the connection and
 * creates the table. Until then `Connection` is null and both query methods fail. Storing clears
 * existing rows and then inserts one row built from the transformed model. Retrieving reads the
 * first row back through the same transformer, or returns a marker object with id -1 when the
 * table is empty.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using SQLite.Net;
using SQLite.Net.Async;
using SQLite.Net.Interop;
using TorvaDor.Settings;
using TorvaDor.Model;
using TorvaDor.ViewModel;
using TorvaDor.Provider.Local;
using TorvaDor.Transformer;
using TorvaDor.Storable;

namespace TorvaDor.Provider.Local
{
	public class GruppoSanguignoUtenteProvider
	{
        #region private classmembers and accessors
        /// <summary>
        /// Created on the first read of `Instance`; the public constructor still allows separate
        /// instances, each needing its own `InitProvider` call.
        /// </summary>
        private static GruppoSanguignoUtenteProvider _instance;
        /// <summary>
        /// Null until `InitProvider` sets it; both query methods dereference it.
        /// </summary>
        private SQLiteAsyncConnection Connection { get; set; }
        #endregion

        public static GruppoSanguignoUtenteProvider Instance{
			get {
				return _instance ?? (_instance = new GruppoSanguignoUtenteProvider());
			}
		}

        public GruppoSanguignoUtenteProvider(){}

        public async Task<bool> InitProvider(ISQLitePlatform sqlitePlatform, string dbFilepath)
        {
            var connectionString = new SQLiteConnectionString(dbFilepath, false);
            var connectionWithLock = new SQLiteConnectionWithLock(sqlitePlatform, connectionString);
            // The factory returns the same locked connection every time, so all async calls share
            // one underlying connection.
            this.Connection = new SQLiteAsyncConnection(() => connectionWithLock);
            // Returns true whenever table creation completes without throwing.
            await this.Connection.CreateTableAsync<StorableGruppoSanguignoUtente>();
            return true;
        }

        /// <summary>
        /// Retrieves the current "gruppo sanguigno" for this device.
        /// </summary>
        /// <returns>The <code>GruppiSanguigni</code> stored for this device, with <code>id</code> set to -1 if none is stored.</returns>
        public async Task<GruppiSanguigni> RetrieveGruppoSanguigno()
        {
            GruppiSanguigni gruppoSanguigno = new GruppiSanguigni();
            try
            {
                StorableGruppoSanguignoUtente gruppo = await Connection.Table<StorableGruppoSanguignoUtente>().FirstOrDefaultAsync().ConfigureAwait(false);
                GruppiSanguigniTransformer transformer = new GruppiSanguigniTransformer();
                if (gruppo == null)
                {
                    // An empty table yields a default object whose id of -1 marks "nothing
                    // stored"; its other fields keep their defaults.
                    gruppoSanguigno.id = -1;
                }
                else
                {
                    // The user row's id and gruppo are copied into `StorableGruppiSanguigni` so
                    // the existing transformer can produce the model.
                    gruppoSanguigno = transformer.TransformFromStorable(new StorableGruppiSanguigni{
                        id = gruppo.id,
                        gruppo = gruppo.gruppo
                    });
                }
                return gruppoSanguigno;
            }
            catch (Exception ex)
            {
                // The rethrown exception keeps only the message, not the original type or stack
                // trace.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Stores an <code>GruppiSanguigni</code> object 
        /// </summary>
        /// <param name="gruppoSanguigno">The <code>GruppiSanguigni</code> object to persist</param>
        /// <returns>True if the object persisted correctly</returns>
        public async Task<bool> StoreGruppoSanguigno(GruppiSanguigni gruppoSanguigno)
        {
            bool hasBeenPersisted = false;
            try
            {
                StorableGruppoSanguignoUtente storedGruppo = await Connection.Table<StorableGruppoSanguignoUtente>().FirstOrDefaultAsync().ConfigureAwait(false);
                // Deleting every row before inserting keeps one stored group; the delete and the
                // insert run as separate calls.
                if (storedGruppo != null) await Connection.DeleteAllAsync<StorableGruppoSanguignoUtente>().ConfigureAwait(false);

                GruppiSanguigniTransformer transformer = new GruppiSanguigniTransformer();
                StorableGruppiSanguigni storableGruppoSanguigno = transformer.TransformToStorable(gruppoSanguigno);

                // Only gruppo is carried over; the model's id is not copied into the new row.
                StorableGruppoSanguignoUtente storableGruppoSanguignoUtente = new StorableGruppoSanguignoUtente{
                    gruppo = storableGruppoSanguigno.gruppo
                };

                int inserted = await Connection.InsertAsync(storableGruppoSanguignoUtente).ConfigureAwait(false);

                // `InsertAsync` returns the count of rows added, so 1 gives true and 0 gives
                // false.
                if (inserted > 0) hasBeenPersisted = true;
                return hasBeenPersisted;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
	}
}
