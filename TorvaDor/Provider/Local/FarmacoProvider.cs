using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TorvaDor.Model;
using TorvaDor.Storable;
using SQLite.Net;
using SQLite.Net.Async;
using SQLite.Net.Attributes;
using SQLite.Net.Interop;
using TorvaDor.Transformer;
using TorvaDor.Settings;
using TorvaDor.ViewModel;

namespace TorvaDor.Provider.Local
{
    /// <summary>
    /// Lazily created singleton that wraps a SQLite table of StorableFarmaco rows and uses
    /// FarmacoTransformer to convert between those rows and Farmaco models. InitProvider must
    /// finish before any other method runs, because every query reads Connection and it stays null
    /// until then.
    /// </summary>
    public class FarmacoProvider
    {
        /// <summary>
        /// This is filled on the first read of Instance. The constructor is public, so other
        /// instances can still be built, and each of those needs its own InitProvider call.
        /// </summary>
        private static FarmacoProvider _instance = null;
        public FarmacoProvider()
        {

        }
        private SQLiteAsyncConnection Connection { get; set; }
        public static FarmacoProvider Instance
        {
            get
            {
                return _instance ?? (_instance = new FarmacoProvider());
            }
        }

        /// <summary>
        /// Every connection the async wrapper asks for is the same locked connection, so all
        /// queries go through that one lock. When needToRebuild is true the table is dropped, which
        /// discards every stored row, and then recreated. Otherwise CreateTableAsync only makes
        /// sure the table exists. The method always returns true, so failures show up only as
        /// exceptions.
        /// </summary>
        public async Task<bool> InitProvider(ISQLitePlatform sqlitePlatform, string dbFilepath, bool needToRebuild)
        {
            SQLiteConnectionString connectionString = new SQLiteConnectionString(dbFilepath, false);

            SQLiteConnectionWithLock connectionWithLock = new SQLiteConnectionWithLock(
                 sqlitePlatform,
                 connectionString);

            Connection = new SQLiteAsyncConnection(() => connectionWithLock);

            if (needToRebuild)
            {
                await Connection.DropTableAsync<StorableFarmaco>();
            }

            await Connection.CreateTableAsync<StorableFarmaco>();
            return true;
        }
        /// <summary>
        /// Replaces a stored medication by deleting the old row and then inserting the new one. If
        /// localFarmaco is null, or no row has its exact name, this is a plain insert. The delete
        /// and the insert are separate calls, so if the insert throws, the old row is already gone.
        /// Returns true when the insert reports at least one row.
        /// </summary>
        public async Task<bool> UpdateFarmaco(Farmaco localFarmaco, Farmaco remoteFarmaco)
        {
            bool result = false;

            try
            {
                StorableFarmaco localStorableFarmaco = null;

                if (localFarmaco != null)
                {
                    // The name must be equal, not just similar. Only the first matching row is
                    // removed, so any other rows with the same name stay.
                    localStorableFarmaco = await Connection.Table<StorableFarmaco>().Where(s => s.nome == localFarmaco.nome).FirstOrDefaultAsync().ConfigureAwait(false);
                    if (localStorableFarmaco != null)
                    {
                        await Connection.DeleteAsync(localStorableFarmaco).ConfigureAwait(false);
                    }
                }

                FarmacoTransformer transformer = new FarmacoTransformer();
                StorableFarmaco remoteStorableFarmaco = transformer.TransformToStorable(remoteFarmaco);
                int insertedRows = await Connection.InsertAsync(remoteStorableFarmaco).ConfigureAwait(false);

                if (insertedRows > 0)
                    result = true;

                return result;

            }
            catch (Exception ex)
            {
                // Only the message is carried over: callers get a plain Exception without the
                // original type or stack trace. Every method below rethrows the same way.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// The library's DeleteAsync matches by primary key, so the row removed is the one whose
        /// key equals the key in the transformed object. The method returns false when no row
        /// matched.
        /// </summary>
        public async Task<bool> DeleteFarmaco(Farmaco farmaco)
        {
            bool result = false;

            try
            {
                FarmacoTransformer transformer = new FarmacoTransformer();
                StorableFarmaco storableFarmaco = transformer.TransformToStorable(farmaco);
                int deletedRows = await Connection.DeleteAsync(storableFarmaco).ConfigureAwait(false);

                if (deletedRows > 0)
                    result = true;

                return result;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public async Task<List<Farmaco>> RetrieveMedications()
        {
            try
            {
                List<StorableFarmaco> storableFarmacos = await Connection.Table<StorableFarmaco>().ToListAsync().ConfigureAwait(false);
                FarmacoTransformer transformer = new FarmacoTransformer();
                // The sort runs in memory on the converted models, after the whole table has been
                // loaded.
                return storableFarmacos.Select(s => transformer.TransformFromStorable(s)).OrderBy(o => o.nome).ToList();

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        public async Task<List<string>> RetrieveMedicationStringCollection()
        {
            try
            {
                List<StorableFarmaco> storableFarmacos = await Connection.Table<StorableFarmaco>().ToListAsync().ConfigureAwait(false);
                // Here the sort runs on the stored rows before the names are taken out. Rows with
                // the same name each add their own entry.
                return storableFarmacos.OrderBy(o => o.nome).Select(s => s.nome).ToList();

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// The search ignores case and finds the text anywhere in the name. For example, "  aspi "
        /// is trimmed to "aspi" and matches "Aspirina". A null argument fails at Trim and comes
        /// back as the wrapped Exception.
        /// </summary>
        public async Task<List<Farmaco>> RetrieveMedicationsByName(string nome)
        {
            try
            {
                nome = nome.Trim();
                List<StorableFarmaco> storableFarmacos = await Connection.Table<StorableFarmaco>().Where(s => s.nome.ToLower().Contains(nome.ToLower())).ToListAsync().ConfigureAwait(false);
                FarmacoTransformer transformer = new FarmacoTransformer();
                return storableFarmacos.Select(s => transformer.TransformFromStorable(s)).OrderBy(o => o.nome).ToList();

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns one medication whose name equals the argument, ignoring case. It never returns
        /// null: when nothing matches, callers get a Farmaco with id -1 and should check for that.
        /// </summary>
        public async Task<Farmaco> RetrieveMedicationsByExactName(string nome)
        {
            // This starting value is always replaced by one of the two branches below.
            Farmaco result = new Farmaco();

            try
            {
                nome = nome.Trim();
                StorableFarmaco storableFarmaco = await Connection.Table<StorableFarmaco>().Where(s => s.nome.ToLower() == nome.ToLower()).FirstOrDefaultAsync().ConfigureAwait(false);
                FarmacoTransformer transformer = new FarmacoTransformer();
                if (storableFarmaco == null)
                    result = new Farmaco { id = -1 };
                else
                    result = transformer.TransformFromStorable(storableFarmaco);

                return result;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Same search as RetrieveMedicationsByName, but on the cosaE column, with results still
        /// ordered by name.
        /// </summary>
        public async Task<List<Farmaco>> RetrieveMedicationsByType(string type)
        {
            try
            {
                type = type.Trim();
                List<StorableFarmaco> storableFarmacos = await Connection.Table<StorableFarmaco>().Where(s => s.cosaE.ToLower().Contains(type.ToLower())).ToListAsync().ConfigureAwait(false);
                FarmacoTransformer transformer = new FarmacoTransformer();
                return storableFarmacos.Select(s => transformer.TransformFromStorable(s)).OrderBy(o => o.nome).ToList();

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Same pattern as RetrieveMedicationsByType, applied to the cosaContiene column.
        /// </summary>
        public async Task<List<Farmaco>> RetrieveMedicationsByMolecola(string molecola)
        {
            try
            {
                molecola = molecola.Trim();
                List<StorableFarmaco> storableFarmacos = await Connection.Table<StorableFarmaco>().Where(s => s.cosaContiene.ToLower().Contains(molecola.ToLower())).ToListAsync().ConfigureAwait(false);
                FarmacoTransformer transformer = new FarmacoTransformer();
                return storableFarmacos.Select(s => transformer.TransformFromStorable(s)).OrderBy(o => o.nome).ToList();

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Uses the same matching as RetrieveMedicationsByName but returns only the names.
        /// </summary>
        public async Task<List<string>> FilterMedicationsByName(string name)
        {
            try
            {
                name = name.Trim();

                // This matches the text against the name and returns only the names, sorted by
                // SQLite.
                List<StorableFarmaco> storableFarmacos = await Connection.Table<StorableFarmaco>().Where(s => s.nome.ToLower().Contains(name.ToLower())).OrderBy(o => o.nome).ToListAsync().ConfigureAwait(false);
                return storableFarmacos.Select(s => s.nome).ToList();

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Builds list items that have only Name set. The query asks SQLite to order the rows, so
        /// no sort is done in memory.
        /// </summary>
        public async Task<List<VmFarmaWorldListItem>> RetrieveAllMedications()
        {
            try
            {
                List<StorableFarmaco> storableFarmacos = await Connection.Table<StorableFarmaco>().OrderBy(o => o.nome).ToListAsync().ConfigureAwait(false);
                return storableFarmacos.Select(s => new VmFarmaWorldListItem { Name = s.nome }).ToList();

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }

}
