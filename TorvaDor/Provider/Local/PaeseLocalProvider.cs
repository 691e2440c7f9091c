/*
 * Keeps a local SQLite table of StorablePaese rows and converts them to and from the Paese model
 * through PaeseTransformer. A shared instance is reached through Instance. InitProvider must
 * finish before any other method is called, because every query and write reads Connection, which
 * is only set there. Reads return either the rows whose isActive is 1 or every row. Writes replace
 * an existing row by deleting it and then inserting the new one. Each method catches any failure
 * and rethrows a plain Exception that carries only the original message.
 */
using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.Transformer;
using SQLite.Net;
using SQLite.Net.Async;
using SQLite.Net.Interop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace TorvaDor.Provider.Local
{
    public class PaeseLocalProvider
    {
        private static PaeseLocalProvider _instance = null;
        
        public PaeseLocalProvider()
        {
             
        }
        
        /// <summary>
        /// Stays null until InitProvider assigns it.
        /// </summary>
        SQLiteAsyncConnection Connection { get; set; }

        public static PaeseLocalProvider Instance
        {
            get
            {
                // Creates the shared instance on the first read and returns that same object on
                // every later read.
                return _instance ?? (_instance = new PaeseLocalProvider());
            }
        }
        
        /// <summary>
        /// Wraps a single locked connection in SQLiteAsyncConnection through a factory that returns
        /// that same object every time, so all async calls share one underlying connection. It then
        /// ensures the StorablePaese table exists and returns true whenever no exception was
        /// thrown.
        /// </summary>
        public async Task<Boolean> InitProvider(ISQLitePlatform sqlitePlatform, String dbFilepath)
        {
            SQLiteConnectionString connectionString = new SQLiteConnectionString(dbFilepath, false);
            SQLiteConnectionWithLock connectionWithLock = new SQLiteConnectionWithLock(sqlitePlatform, connectionString);

            Connection =
              new SQLiteAsyncConnection(() => connectionWithLock);

            await Connection.CreateTableAsync<StorablePaese>();

            return true;
        }
        
        
        
        public async Task<List<Paese>> RetrieveCollectionPaesi()
        {
            List<Paese> collectionPaesi = null;
            try
            {
                // Only active rows are returned, so rows with isActive set to any value other than
                // 1 are hidden from this list.
                var storablePaesi = await Connection.Table<StorablePaese>().Where
                    (w => w.isActive == 1
                ).ToListAsync().ConfigureAwait(false);
                PaeseTransformer transformer = new PaeseTransformer();
                collectionPaesi = storablePaesi.Select((s) => transformer.TransformFromStorable(s)).ToList();
            }
            catch(Exception ex)
            {
                // Callers receive only a base Exception with the message. The original exception
                // type and stack trace are not carried along.
                throw new Exception(ex.Message);
            }

            return collectionPaesi;    
        }

        /// <summary>
        /// Every stored row, active or not, as the sync compares and deletes them.
        /// </summary>
        public async Task<List<Paese>> RetrieveAllPaesi()
        {
            List<Paese> collectionPaesi = null;
            try
            {
                var storablePaesi = await Connection.Table<StorablePaese>().ToListAsync().ConfigureAwait(false);
                PaeseTransformer transformer = new PaeseTransformer();
                collectionPaesi = storablePaesi.Select((s) => transformer.TransformFromStorable(s)).ToList();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return collectionPaesi;
        }

        public async Task<List<String>> RetrieveStringCollectionPaesi()
        {
            List<String> collectionStringPaesi = null;
            try
            {
                var storablePaesi = await Connection.Table<StorablePaese>().Where
                    (w => w.isActive == 1
                ).ToListAsync().ConfigureAwait(false);
                // Only the display names are returned, with underscores turned into spaces, so
                // "Costa_Rica" becomes "Costa Rica".
                collectionStringPaesi = storablePaesi.Select(s => s.nome.Replace('_',' ')).ToList();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return collectionStringPaesi;
        }
        
        /// <summary>
        /// Replaces the row whose id matches localPaese with remotePaese. If localPaese is null, or
        /// no row has that id, nothing is deleted and remotePaese is simply inserted. Returns true
        /// only when the insert reports at least one row.
        /// </summary>
        public async Task<Boolean> UpdatePaese(Paese localPaese, Paese remotePaese)
        {

            Boolean result = false;
            try
            {

                if (localPaese != null)
                {
                    var storedPaese = await Connection.Table<StorablePaese>().Where
                        (w => w.id == localPaese.id
                    ).FirstOrDefaultAsync().ConfigureAwait(false);
                    if (storedPaese != null)
                        await Connection.DeleteAsync(storedPaese).ConfigureAwait(false);
                }

                PaeseTransformer transformer = new PaeseTransformer();
                StorablePaese paese = transformer.TransformToStorable(remotePaese);

                int rowInserted = await Connection.InsertAsync(paese).ConfigureAwait(false);
                if (rowInserted > 0)
                    result = true;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return result;
        }
        
        /// <summary>
        /// DeleteAsync finds the row by the primary key of the storable built from paese, so the
        /// other fields do not affect which row is removed. Returns false when no row has that key.
        /// </summary>
        public async Task<Boolean> DeletePaese(Paese paese)
        {
            
            Boolean result = false;
            try
            {
                PaeseTransformer transformer = new PaeseTransformer();
                StorablePaese paeseDaCancellare = transformer.TransformToStorable(paese);
                
                int rowDeleted = await Connection.DeleteAsync(paeseDaCancellare).ConfigureAwait(false);
                if (rowDeleted > 0)
                    result = true;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return result;    
        }
        
        public async Task<Boolean> StorePaese(Paese paese)
        {
           
            Boolean result = false;
            try
            {
                // Names are compared in lower case, so storing "italia" replaces a stored
                // "Italia". Only the first matching row is deleted before the insert.
                var storedPaese = await Connection.Table<StorablePaese>().Where
                    (w => w.nome.ToLower() == paese.nome.ToLower()
                ).FirstOrDefaultAsync().ConfigureAwait(false);
                if (storedPaese != null)
                    await Connection.DeleteAsync(storedPaese).ConfigureAwait(false);

                PaeseTransformer transformer = new PaeseTransformer();
                StorablePaese paeseSalvato = transformer.TransformToStorable(paese);
                
                // Returns true only when the insert reports at least one row; a failed insert
                // after the delete raises an exception instead.
                int rowInserted = await Connection.InsertAsync(paeseSalvato).ConfigureAwait(false);
                if (rowInserted > 0)
                    result = true;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return result;    
        }
    }
}
