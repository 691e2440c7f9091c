/*
 * Stores Disturbo records in a local SQLite table and reads them back, through one shared instance
 * that is created on first use. InitProvider must run first, because it sets the connection that
 * every other method uses. Rows are StorableDisturbo objects, and DisturboTransformer converts
 * them to and from the Disturbo model in both directions. Lookups are built as hand-made
 * expression trees over StorableDisturbo. Failures in the data methods are rethrown as a new
 * Exception that carries only the original message.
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
    public class DisturboProvider
    {
        static DisturboProvider _instance;
        /// <summary>
        /// Stays null until InitProvider reaches its assignment, so calling the other methods
        /// before that fails.
        /// </summary>
        private SQLiteAsyncConnection Connection { get; set; }

        public static DisturboProvider Instance => _instance ?? (_instance = new DisturboProvider());

        /// <summary>
        /// Returns false instead of throwing on any error. When needToRebuild is true the table is
        /// dropped first, so every stored row is lost before the table is created again.
        /// </summary>
        public async Task<bool> InitProvider(ISQLitePlatform sqlitePlatform, string dbFilepath, bool needToRebuild)
        {
            try
            {
                var connectionString = new SQLiteConnectionString(dbFilepath, false);
                var connectionWithLock = new SQLiteConnectionWithLock(sqlitePlatform, connectionString);
                // The factory hands back the same locked connection on every call, so all async
                // work shares one underlying connection.
                Connection = new SQLiteAsyncConnection(() => connectionWithLock);

                if (needToRebuild)
                    await Connection.DropTableAsync<StorableDisturbo>();
                await Connection.CreateTableAsync<StorableDisturbo>();

                return true;

            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public async Task<List<Disturbo>> RetrieveDisturbi()
        {
            try
            {
                // Loads the whole table into memory, then maps each row to a model.
                var storableDisturbi = await Connection.Table<StorableDisturbo>().ToListAsync().ConfigureAwait(false);
                var transformer = new DisturboTransformer();
                return storableDisturbi.Select(s => transformer.TransformFromStorable(s)).ToList();

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Finds the first row whose disturboIta, lowercased, contains the trimmed input, also
        /// lowercased. For example, " Ansia " becomes "ansia" and matches a row holding "Ansia
        /// generalizzata". A null input makes Trim throw, and that error is rethrown by the catch.
        /// </summary>
        public async Task<Disturbo> RetrieveDisturboByIta(string disturbo)
        {
            var disturboModel = new Disturbo();
            try
            {
                var s = Expression.Parameter(typeof(StorableDisturbo), "s");
                disturbo = disturbo.Trim();
                var storableDisturbo = await Connection.Table<StorableDisturbo>().
                    Where(
                    Expression.Lambda<Func<StorableDisturbo, bool>>(
                                    Expression.Call(Expression.Call(Expression.Property(s, "disturboIta"), "ToLower", null), "Contains", null, Expression.Call(Expression.Constant(disturbo), "ToLower", null)),
                                s)
                    ).
                    FirstOrDefaultAsync().ConfigureAwait(false);

                var transformer = new DisturboTransformer();
                // When nothing matches, the result is a model with id -1 rather than null, so
                // callers test the id.
                if (ReferenceEquals(storableDisturbo, null))
                    disturboModel = new Disturbo() { id = -1 };
                else
                    disturboModel = transformer.TransformFromStorable(storableDisturbo);

                return disturboModel;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Swaps a local record for a remote one. It deletes the row whose id equals
        /// localDisturbo.id, then inserts remoteDisturbo. If localDisturbo is null or no row
        /// matches, it only inserts. Returns true when the insert reports at least one row.
        /// </summary>
        public async Task<bool> UpdateDisturbo(Disturbo localDisturbo, Disturbo remoteDisturbo)
        {
            var res = false;
            try
            {
                if (!ReferenceEquals(localDisturbo, null))
                {
                    var s = Expression.Parameter(typeof(StorableDisturbo), "s");
                    var storableLocalDisturbo = await Connection.Table<StorableDisturbo>().
                        Where(
                        Expression.Lambda<Func<StorableDisturbo, bool>>(
                          Expression.Equal(Expression.Property(s, "id"), Expression.Property(Expression.Constant(localDisturbo), "id")), s))
                    .FirstOrDefaultAsync().ConfigureAwait(false);

                    if (!ReferenceEquals(storableLocalDisturbo, null))
                    {
                        await Connection.DeleteAsync(storableLocalDisturbo).ConfigureAwait(false);
                    }
                }
                var transformer = new DisturboTransformer();
                var storableRemoteDisturbo = transformer.TransformToStorable(remoteDisturbo);
                var result = await Connection.InsertAsync(storableRemoteDisturbo).ConfigureAwait(false);
                if (result > 0)
                {
                    res = true;
                }
                return res;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Deletes by the primary key of the converted row and returns false when no row was
        /// removed.
        /// </summary>
        public async Task<bool> DeleteDisturbo(Disturbo disturbo)
        {
            var res = false;
            try
            {
                var transformer = new DisturboTransformer();
                var storableDisturbo = transformer.TransformToStorable(disturbo);
                var result = await Connection.DeleteAsync(storableDisturbo).ConfigureAwait(false);
                if (result > 0)
                {
                    res = true;
                }
                return res;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
