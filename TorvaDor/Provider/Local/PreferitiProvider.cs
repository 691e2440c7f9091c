/*
 * Keeps a list of favourite medications (Preferito) in a local SQLite table of StorablePreferiti
 * rows, shared through a lazily created Instance. InitProvider must be awaited first: it builds
 * Connection and creates the table, and every other method reads Connection. Medication names are
 * matched by lowering both sides, and PreferitiTransformer converts rows to and from Preferito.
 * Any exception is rethrown as a plain Exception that keeps only the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TorvaDor.Transformer;
using SQLite.Net.Async;
using SQLite.Net;
using TorvaDor.Model;
using TorvaDor.Storable;
using SQLite.Net.Interop;
using TorvaDor.ViewModel;

namespace TorvaDor.Provider.Local
{
    public class PreferitiProvider
    {
        private static PreferitiProvider _instance = null;
        public PreferitiProvider()
        {
        }

        SQLiteAsyncConnection Connection { get; set; }

        public static PreferitiProvider Instance
        {
            // Created on the first read of Instance and returned by later reads.
            get { return _instance ?? (_instance = new PreferitiProvider()); }
        }



        public async Task<bool> InitProvider(ISQLitePlatform sqlitePlatform, string dbFilepath)
        {
            var connectionString = new SQLiteConnectionString(dbFilepath, false, null, null);

            var connectionWithLock = new SQLiteConnectionWithLock(sqlitePlatform, connectionString);
            // The factory hands back the same locked connection each time, so all async calls
            // share one underlying connection.
            Connection = new SQLiteAsyncConnection(() => connectionWithLock);

            // Creates the StorablePreferiti table when the database does not have it yet.
            await Connection.CreateTableAsync<StorablePreferiti>();

            return true;
        }

        public async Task<Preferito> RetrievePreferred(string medicationName)
        {
            var preferito = new Preferito();
            try
            {
                // Trimming lets " Aspirina " find a row stored as "aspirina".
                medicationName = medicationName.Trim();

                var data = await Connection.Table<StorablePreferiti>()
                    .Where(s => s.nomeFarmaco.ToLower() == medicationName.ToLower())
                    .FirstOrDefaultAsync().ConfigureAwait(false);
                
                var transformer = new PreferitiTransformer();

                // No match gives a Preferito with id -1 instead of null, so callers check id to
                // tell a miss from a hit.
                if (ReferenceEquals(data, null))
                    preferito = new Preferito() { id = -1 };
                else
                    preferito = transformer.TransformFromStorable(data);

                return preferito;
                
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }



        }

        public async Task<List<Preferito>> RetrievePreferredCollection()
        {
            List<Preferito> data = new List<Preferito>();



            try
            {
                var storablePreferiti = await Connection.Table<StorablePreferiti>()
                            .ToListAsync().ConfigureAwait(false);

                var transformer = new PreferitiTransformer();
                // Sorting happens in memory after conversion, so the list is ordered by
                // nomeFarmaco whatever the row order in the table.
                data = storablePreferiti.Select(s => transformer.TransformFromStorable(s)).OrderBy(o => o.nomeFarmaco).ToList();
                
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

            return data;
        }

        public async Task<bool> InsertPreferred(Preferito preferito)
        {

            var completed = false;
            try
            {

                var data = await Connection.Table<StorablePreferiti>()
                    .Where(s => s.nomeFarmaco.ToLower() == preferito.nomeFarmaco.ToLower())
                    .FirstOrDefaultAsync().ConfigureAwait(false);

                // A row with the same name in any letter case is deleted first. For example, an
                // existing "Aspirina" is removed before "ASPIRINA" is inserted, which leaves one
                // row per name.
                if (!ReferenceEquals(data, null)) {
                    await Connection.DeleteAsync(data).ConfigureAwait(false);
                }



                var transformer = new PreferitiTransformer();
                var storablepreferito = transformer.TransformToStorable(preferito);

                var rowaffected = await Connection.InsertAsync(storablepreferito).ConfigureAwait(false);

                // Returns true only when InsertAsync reports at least one row written.
                if (rowaffected > 0)
                    completed = true;

                return completed;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }

        public async Task<bool> DeleteFromPreferred(string nomeFarmaco)
        {
            var completed = false;
            try
            {

                nomeFarmaco = nomeFarmaco.Trim();
                var rowaffected = 0;

                var data = await Connection.Table<StorablePreferiti>()
                    .Where(s => s.nomeFarmaco.ToLower() == nomeFarmaco.ToLower())
                    .FirstOrDefaultAsync().ConfigureAwait(false);

                if (!ReferenceEquals(data, null))
                {
                    rowaffected = await Connection.DeleteAsync(data).ConfigureAwait(false);
                }

                // rowaffected stays 0 when no row matched, so a missing name returns false rather
                // than throwing.
                if (rowaffected > 0)
                    completed = true;

                return completed;

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }
        }
    }
