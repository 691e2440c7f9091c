/*
 * Keeps a local SQLite table of symptom records and hands them out as model objects. One shared
 * instance is reached through Instance. InitProvider must finish before any other call, because it
 * creates the connection and the table that every query uses. Reads convert each stored row
 * through the transformer and sort the results by nome. Updates replace a stored row with a remote
 * copy, and deletes remove the row that matches a converted model.
 */
using SQLite.Net;
using SQLite.Net.Async;
using SQLite.Net.Interop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TorvaDor.Provider.Local
{
    public class SintomatologieProvider
    {
        private static SintomatologieProvider _instance;
        /// <summary>
        /// Null until InitProvider runs, and every method below dereferences it.
        /// </summary>
        private SQLiteAsyncConnection Connection { get; set; }

        public static SintomatologieProvider Instance
        {
            get
            {
                // Created on first access; later reads return the same object.
                return _instance ?? (_instance = new SintomatologieProvider());
            }
        }

        public SintomatologieProvider()
        {

        }

        public async Task<bool> InitProvider(ISQLitePlatform sqlitePlatform, string dbFilepath)
        {
            // The false argument asks SQLite.Net to store DateTime values as text rather than
            // ticks.
            var connectionString = new SQLiteConnectionString(dbFilepath, false);
            var connectionWithLock = new SQLiteConnectionWithLock(sqlitePlatform, connectionString);

            // The lambda returns the one lock-wrapped connection built above, so all async calls
            // share a single underlying connection.
            Connection = new SQLiteAsyncConnection(() => connectionWithLock);

            // Creates the table only if it is absent and keeps existing rows, so calling
            // InitProvider again does not clear stored data.
            await Connection.CreateTableAsync<TorvaDor.Storable.StorableSintomatologie>();

            return true;
        }

        public async Task<List<TorvaDor.Model.Sintomatologia>> RetrieveSintomatologie()
        {
            try
            {
                var localList = await Connection.Table<TorvaDor.Storable.StorableSintomatologie>().ToListAsync().ConfigureAwait(false);

                var transformer = new Transformer.SintomatologieTransformer();

                return localList.Select(s => transformer.TransformFromStorable(s)).OrderBy(o => o.nome).ToList();
            }
            catch (Exception e)
            {
                // Any failure is rethrown as a plain Exception that carries only the original
                // message; each method below does the same.
                throw new Exception(e.Message);
            }
        }

        public async Task<List<TorvaDor.Model.Sintomatologia>> RetrieveSintomatologieAttuali()
        {
            try
            {
                // Rows whose periodo is "all", in any letter case, appear in both the current and
                // the past lists, while "today" rows are current only.
                var localList = await Connection.Table<TorvaDor.Storable.StorableSintomatologie>()
                                                .Where(s => s.periodo.ToLower() == "all" || s.periodo.ToLower() == "today")
                                                .ToListAsync().ConfigureAwait(false);

                var transformer = new Transformer.SintomatologieTransformer();

                return localList.Select(s => transformer.TransformFromStorable(s)).OrderBy(o => o.nome).ToList();
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public async Task<List<TorvaDor.Model.Sintomatologia>> RetrieveSintomatologiePassate()
        {
            try
            {
                // Same filter as the current list with "past" in place of "today"; for example, a
                // row with periodo "All" is returned by both methods.
                var localList = await Connection.Table<TorvaDor.Storable.StorableSintomatologie>()
                                                .Where(s => s.periodo.ToLower() == "all" || s.periodo.ToLower() == "past")
                                                .ToListAsync().ConfigureAwait(false);

                var transformer = new Transformer.SintomatologieTransformer();

                return localList.Select(s => transformer.TransformFromStorable(s)).OrderBy(o => o.nome).ToList();
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public async Task<bool> UpdateSintomatologia(TorvaDor.Model.Sintomatologia localSintomatologia, TorvaDor.Model.Sintomatologia remoteSintomatologia)
        {
            try
            {
                bool outcome = false;

                // A null local item skips deletion, so the remote item is just inserted as new.
                if (localSintomatologia != null)
                {
                    // Looked up by id rather than by converting the local model, so the stored row
                    // is found even if its other fields differ.
                    var storableSintomatologia = await Connection.Table<TorvaDor.Storable.StorableSintomatologie>()
                                                                 .Where(s => s.id == localSintomatologia.id)
                                                                 .FirstOrDefaultAsync().ConfigureAwait(false);

                    if (storableSintomatologia != null)
                    {
                        await Connection.DeleteAsync(storableSintomatologia).ConfigureAwait(false);
                    }
                }

                var transformer = new Transformer.SintomatologieTransformer();

                var storableItem = transformer.TransformToStorable(remoteSintomatologia);

                // InsertAsync returns the number of inserted rows, so 1 gives true and 0 gives
                // false.
                int result = await Connection.InsertAsync(storableItem).ConfigureAwait(false);

                if (result > 0)
                {
                    outcome = true;
                }

                return outcome;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        public async Task<bool> DeleteSintomatologia(TorvaDor.Model.Sintomatologia sintomatologia)
        {
            try
            {
                bool outcome = false;

                var transformer = new Transformer.SintomatologieTransformer();

                var storableItem = transformer.TransformToStorable(sintomatologia);

                // DeleteAsync matches on the storable's primary key, so if no such row exists it
                // returns 0 and the method returns false.
                int result = await Connection.DeleteAsync(storableItem).ConfigureAwait(false);

                if (result > 0)
                {
                    outcome = true;
                }

                return outcome;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

    }
}
