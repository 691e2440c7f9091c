/*
 * Gives the app a lookup store of drug records, where each record holds the name a drug goes by in
 * several countries, kept in a single SQLite table of StorableFarmaWorld rows. InitProvider must
 * run first, because it builds the Connection that every other method reads. The lookups search
 * one country's name column, turn the stored rows into FarmaWorld models through
 * FarmaWorldTransformer, and use FarmaWorldResultHelpers to choose one row when several match. The
 * update and delete methods go the other way, turning models into storable rows before writing
 * them. Any failure reaches the caller as a plain Exception that carries only the original
 * message.
 */
using TorvaDor.Model;
using TorvaDor.Provider.Local.Helpers;
using TorvaDor.Settings;
using TorvaDor.Storable;
using TorvaDor.Transformer;
using SQLite.Net;
using SQLite.Net.Async;
using SQLite.Net.Interop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static TorvaDor.Settings.Settings;

namespace TorvaDor.Provider.Local
{
    /// <summary>
    /// Wraps all access to the drug-name table behind async methods that take and return FarmaWorld
    /// models rather than storable rows.
    /// </summary>
    public class FarmaWorldProvider
    {
        /// <summary>
        /// Backing field for Instance, filled on the first read and then reused.
        /// </summary>
        private static FarmaWorldProvider _instance;
        /// <summary>
        /// Stays null until InitProvider assigns it, so any query made before that call fails, and
        /// the failure comes back through the catch blocks as a plain Exception.
        /// </summary>
        private SQLiteAsyncConnection Connection { get; set; }
        /// <summary>
        /// Lazily creates one shared provider. The constructor is also public, so code that uses
        /// new gets a separate instance with its own Connection that needs its own InitProvider
        /// call.
        /// </summary>
        public static FarmaWorldProvider Instance => _instance ?? (_instance = new FarmaWorldProvider());
        public FarmaWorldProvider()
        {
        }
        /// <summary>
        /// Opens the database at dbFilepath and makes sure the table exists. It always returns
        /// true, and failures arrive as exceptions instead of a false result.
        /// </summary>
        public async Task<bool> InitProvider(ISQLitePlatform sqlitePlatform, string dbFilepath, bool needToRebuild)
        {
            var connectionString = new SQLiteConnectionString(dbFilepath, false);
            // Every async call goes through the factory on the next line, which hands back this
            // same lock-wrapped connection, so all operations share one underlying connection.
            var connectionWithLock = new SQLiteConnectionWithLock(sqlitePlatform, connectionString);
            Connection = new SQLiteAsyncConnection(() => connectionWithLock);
            // A rebuild drops the table along with all its rows, and the create call below then
            // makes an empty table.
            if (needToRebuild)
            {
                await Connection.DropTableAsync<StorableFarmaWorld>();
            }
            // Runs on every start, rebuild or not, so the table is present before the first query.
            await Connection.CreateTableAsync<StorableFarmaWorld>();
            return true;
        }
        /// <summary>
        /// Finds the record whose Italian name best matches nomeFarmaco. With no match it returns a
        /// FarmaWorld whose id is -1, which callers can test for.
        /// </summary>
        public async Task<FarmaWorld> RetrieveInfoFarmaWorldByNomeFarmacoIta(string nomeFarmaco)
        {
            var result = new FarmaWorld();
            try
            {
                // Trimming lets "aspirina " match the same rows as "aspirina". A null name throws
                // at this point and comes back through the catch block.
                nomeFarmaco = nomeFarmaco.Trim();
                // Both sides are lowercased and compared by containment, so the search is a
                // case-insensitive substring match: "aspir" finds "Aspirina C". Sorting by id
                // hands the rows to the matcher in a fixed order.
                var rows = await Connection.Table<StorableFarmaWorld>().Where
                (
                    x => x.nomeFarmacoIta.ToLower().Contains(nomeFarmaco.ToLower())
                ).OrderBy(o => o.id).ToListAsync().ConfigureAwait(false);
                var transformer = new FarmaWorldTransformer();
                // Picks the result from the match count: zero rows gives the id -1 sentinel, one
                // row is returned as is, and several rows are narrowed down by the helper.
                if (ReferenceEquals(rows, null)) result = new FarmaWorld { id = -1 };
                else if (rows.Count == 0) result = new FarmaWorld { id = -1 };
                else if (rows.Count == 1) result = transformer.TransformFromStorable(rows[0]);
                else if (rows.Count > 1)
                {
                    // Gets every substring hit plus the trimmed search text and returns the single
                    // storable row that is then transformed.
                    var matcher = new FarmaWorldResultHelpers();
                    result = transformer.TransformFromStorable(matcher.MatchFarmacoIta(rows, nomeFarmaco));
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept, so callers cannot tell a database error from a
                // null-argument error by the exception type.
                throw new Exception(ex.Message);
            }
            return result;
        }
        /// <summary>
        /// Loads every row in the table and returns them as models, with no filtering and no
        /// ordering in the query. An empty table gives an empty list, not null.
        /// </summary>
        public async Task<List<FarmaWorld>> RetrieveInfoFarmaWorld()
        {
            List<FarmaWorld> result = default(List<FarmaWorld>);
            try
            {
                // ConfigureAwait(false) lets the code that follows continue without returning to
                // the caller's context, so this method touches no UI state.
                List<StorableFarmaWorld> rows = await Connection.Table<StorableFarmaWorld>().ToListAsync().ConfigureAwait(false);
                var transformer = new FarmaWorldTransformer();
                result = rows.Select(s => transformer.TransformFromStorable(s)).ToList();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return result;
        }
        /// <summary>
        /// Works like the Italian lookup, but paese chooses which language's name column to search
        /// and which matcher in FarmaWorldResultHelpers settles multiple hits.
        /// </summary>
        public async Task<FarmaWorld> RetrieveInfoFarmaWorldByNomeFarmacoEstero(string nomeFarmaco, Paesi paese)
        {
            var result = new FarmaWorld();
            try
            {
                nomeFarmaco = nomeFarmaco.Trim();
                var rows = new List<StorableFarmaWorld>();
                var transformer = new FarmaWorldTransformer();

                // Each case repeats the same query, count check and transform, and changes only
                // the column and the matcher method. A new country needs its own case written the
                // same way, or its lookups fall through to default.
                switch (paese)
                {
                    // Paesi.Italia gives the same result as
                    // RetrieveInfoFarmaWorldByNomeFarmacoIta.
                    case Paesi.Italia:
                        rows = await Connection.Table<StorableFarmaWorld>().Where
                        (
                            x => x.nomeFarmacoIta.ToLower().Contains(nomeFarmaco.ToLower())
                        ).OrderBy(o => o.id).ToListAsync().ConfigureAwait(false);
                        if (ReferenceEquals(rows, null)) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 0) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 1) result = transformer.TransformFromStorable(rows[0]);
                        else if (rows.Count > 1)
                        {
                            var matcher = new FarmaWorldResultHelpers();
                            result = transformer.TransformFromStorable(matcher.MatchFarmacoIta(rows, nomeFarmaco));
                        }
                        break;
                    case Paesi.Francia:
                        rows = await Connection.Table<StorableFarmaWorld>().Where
                        (
                            x => x.nomeFarmacoFr.ToLower().Contains(nomeFarmaco.ToLower())
                        ).OrderBy(o => o.id).ToListAsync().ConfigureAwait(false);
                        if (ReferenceEquals(rows, null)) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 0) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 1) result = transformer.TransformFromStorable(rows[0]);
                        else if (rows.Count > 1)
                        {
                            var matcher = new FarmaWorldResultHelpers();
                            result = transformer.TransformFromStorable(matcher.MatchFarmacoFr(rows, nomeFarmaco));
                        }
                        break;
                    case Paesi.Germania:
                        rows = await Connection.Table<StorableFarmaWorld>().Where
                        (
                            x => x.nomeFarmacoGer.ToLower().Contains(nomeFarmaco.ToLower())
                        ).OrderBy(o => o.id).ToListAsync().ConfigureAwait(false);
                        if (ReferenceEquals(rows, null)) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 0) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 1) result = transformer.TransformFromStorable(rows[0]);
                        else if (rows.Count > 1)
                        {
                            var matcher = new FarmaWorldResultHelpers();
                            result = transformer.TransformFromStorable(matcher.MatchFarmacoGer(rows, nomeFarmaco));
                        }
                        break;
                    case Paesi.Usa:
                        rows = await Connection.Table<StorableFarmaWorld>().Where
                        (
                            x => x.nomeFarmacoUsa.ToLower().Contains(nomeFarmaco.ToLower())
                        ).OrderBy(o => o.id).ToListAsync().ConfigureAwait(false);
                        if (ReferenceEquals(rows, null)) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 0) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 1) result = transformer.TransformFromStorable(rows[0]);
                        else if (rows.Count > 1)
                        {
                            var matcher = new FarmaWorldResultHelpers();
                            result = transformer.TransformFromStorable(matcher.MatchFarmacoUsa(rows, nomeFarmaco));
                        }
                        break;
                    case Paesi.Gran_Bretagna:
                        rows = await Connection.Table<StorableFarmaWorld>().Where
                        (
                            x => x.nomeFarmacoUk.ToLower().Contains(nomeFarmaco.ToLower())
                        ).OrderBy(o => o.id).ToListAsync().ConfigureAwait(false);
                        if (ReferenceEquals(rows, null)) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 0) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 1) result = transformer.TransformFromStorable(rows[0]);
                        else if (rows.Count > 1)
                        {
                            var matcher = new FarmaWorldResultHelpers();
                            result = transformer.TransformFromStorable(matcher.MatchFarmacoUk(rows, nomeFarmaco));
                        }
                        break;
                    case Paesi.Cuba:
                        rows = await Connection.Table<StorableFarmaWorld>().Where
                        (
                            x => x.nomeFarmacoCub.ToLower().Contains(nomeFarmaco.ToLower())
                        ).OrderBy(o => o.id).ToListAsync().ConfigureAwait(false);
                        if (ReferenceEquals(rows, null)) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 0) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 1) result = transformer.TransformFromStorable(rows[0]);
                        else if (rows.Count > 1)
                        {
                            var matcher = new FarmaWorldResultHelpers();
                            result = transformer.TransformFromStorable(matcher.MatchFarmacoCuba(rows, nomeFarmaco));
                        }
                        break;
                    case Paesi.Romania:
                        rows = await Connection.Table<StorableFarmaWorld>().Where
                        (
                            x => x.nomeFarmacoRom.ToLower().Contains(nomeFarmaco.ToLower())
                        ).OrderBy(o => o.id).ToListAsync().ConfigureAwait(false);
                        if (ReferenceEquals(rows, null)) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 0) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 1) result = transformer.TransformFromStorable(rows[0]);
                        else if (rows.Count > 1)
                        {
                            var matcher = new FarmaWorldResultHelpers();
                            result = transformer.TransformFromStorable(matcher.MatchFarmacoRomania(rows, nomeFarmaco));
                        }
                        break;
                    case Paesi.Russia:
                        rows = await Connection.Table<StorableFarmaWorld>().Where
                        (
                            x => x.nomeFarmacoRus.ToLower().Contains(nomeFarmaco.ToLower())
                        ).OrderBy(o => o.id).ToListAsync().ConfigureAwait(false);
                        if (ReferenceEquals(rows, null)) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 0) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 1) result = transformer.TransformFromStorable(rows[0]);
                        else if (rows.Count > 1)
                        {
                            var matcher = new FarmaWorldResultHelpers();
                            result = transformer.TransformFromStorable(matcher.MatchFarmacoRussia(rows, nomeFarmaco));
                        }
                        break;
                    case Paesi.Spagna:
                        rows = await Connection.Table<StorableFarmaWorld>().Where
                        (
                            x => x.nomeFarmacoSp.ToLower().Contains(nomeFarmaco.ToLower())
                        ).OrderBy(o => o.id).ToListAsync().ConfigureAwait(false);
                        if (ReferenceEquals(rows, null)) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 0) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 1) result = transformer.TransformFromStorable(rows[0]);
                        else if (rows.Count > 1)
                        {
                            var matcher = new FarmaWorldResultHelpers();
                            result = transformer.TransformFromStorable(matcher.MatchFarmacoSpagna(rows, nomeFarmaco));
                        }
                        break;
                    case Paesi.Turchia:
                        rows = await Connection.Table<StorableFarmaWorld>().Where
                        (
                            x => x.nomeFarmacoTur.ToLower().Contains(nomeFarmaco.ToLower())
                        ).OrderBy(o => o.id).ToListAsync().ConfigureAwait(false);
                        if (ReferenceEquals(rows, null)) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 0) result = new FarmaWorld { id = -1 };
                        else if (rows.Count == 1) result = transformer.TransformFromStorable(rows[0]);
                        else if (rows.Count > 1)
                        {
                            var matcher = new FarmaWorldResultHelpers();
                            result = transformer.TransformFromStorable(matcher.MatchFarmacoTurchia(rows, nomeFarmaco));
                        }
                        break;
                    // A Paesi value without a case returns the FarmaWorld created at the start of
                    // the method, not the id -1 sentinel, so callers that only check for -1 will
                    // treat it as a found record.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return result;
        }
        /// <summary>
        /// Replaces a stored record: it deletes the row that has the local model's id, then inserts
        /// the remote model. A null localFarmaWorld skips the delete, so the call becomes a plain
        /// insert.
        /// </summary>
        public async Task<bool> UpdateFarmaWorld(FarmaWorld localFarmaWorld, FarmaWorld remoteFarmaWorld)
        {
            bool result = false;
            try
            {
                if (!ReferenceEquals(localFarmaWorld, null))
                {
                    // Looks the row up by id and deletes it only if it exists, so a local model
                    // with no stored row does not cause an error.
                    var storableLocalFarmaWorld = await Connection.Table<StorableFarmaWorld>().Where(s => s.id == localFarmaWorld.id).FirstOrDefaultAsync().ConfigureAwait(false);
                    if (!ReferenceEquals(storableLocalFarmaWorld, null)) await Connection.DeleteAsync(storableLocalFarmaWorld).ConfigureAwait(false);
                }
                var transformer = new FarmaWorldTransformer();
                var storableRemoteFarmaWorld = transformer.TransformToStorable(remoteFarmaWorld);
                // The delete and the insert are separate calls with no transaction around them, so
                // if the insert throws, the old row is already gone.
                var insertedRows = await Connection.InsertAsync(storableRemoteFarmaWorld).ConfigureAwait(false);
                // Reports success only when the insert says it wrote at least one row. Otherwise
                // the method returns false.
                if (insertedRows > 0) result = true;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return result;
        }
        /// <summary>
        /// Removes the stored row that matches the given model, after turning it into its storable
        /// form.
        /// </summary>
        public async Task<bool> DeleteFarmaWorld(FarmaWorld farmaWorld)
        {
            bool result = false;
            try
            {
                var transformer = new FarmaWorldTransformer();
                var storableFarmaWorld = transformer.TransformToStorable(farmaWorld);
                // The delete goes through the storable object, so it finds the row by that
                // object's mapped primary key and not by comparing every field.
                int deletedRows = await Connection.DeleteAsync(storableFarmaWorld).ConfigureAwait(false);
                // When no row has that key the count is zero, so the method returns false and
                // throws nothing.
                if (deletedRows > 0) result = true;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return result;
        }
    }
}
