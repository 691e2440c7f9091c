/*
 * Keeps blood groups in a local SQLite database through one shared async connection, converting
 * between GruppiSanguigni models and storable rows with GruppiSanguigniTransformer. InitProvider
 * must run first, since every other method uses Connection, which stays null until then. Reads
 * return all stored rows as models, and the update replaces a local row by deleting it and
 * inserting the remote one. A separate StorableGruppoSanguignoUtente table holds the row written
 * by StoreGruppoSanguigno.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using SQLite.Net;
using SQLite.Net.Async;
using SQLite.Net.Interop;

using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.Transformer;
using TorvaDor.Settings;

namespace TorvaDor.Provider.Local {

	public class GruppiSanguigniProvider {

		#region Singleton
		private static GruppiSanguigniProvider _instance;

		/// <summary>
		/// Creates the instance on first access; the constructor is public, so other instances with
		/// their own Connection can still be made.
		/// </summary>
		public static GruppiSanguigniProvider Instance {
			get { return _instance ?? (_instance = new GruppiSanguigniProvider()); }
		}

		public GruppiSanguigniProvider() {}
		#endregion
		#region Getter & Setter
		SQLiteAsyncConnection Connection {
			get; set;
		}
		#endregion

		#region Public methods
		public async Task<bool> InitProvider(ISQLitePlatform sqlitePlatform, string dbFilepath) {
			SQLiteConnectionString connectionString = new SQLiteConnectionString(dbFilepath, false);
			var connectionWithLock = new SQLiteConnectionWithLock(sqlitePlatform, connectionString);
			// The factory returns the same locked connection every time, so all async calls share
			// one underlying connection.
			Connection = new SQLiteAsyncConnection(() => connectionWithLock);
			// Only the StorableGruppiSanguigni table is created here; errors propagate rather than
			// producing false.
			await Connection.CreateTableAsync<StorableGruppiSanguigni>();
			return true;
		}

#region SELECT
		public async Task<List<GruppiSanguigni>> RetrieveGruppiSanguigni() {
			try {
				var list = await Connection.Table<StorableGruppiSanguigni>().ToListAsync().ConfigureAwait(false);
				GruppiSanguigniTransformer localTransformer = new GruppiSanguigniTransformer();
				return list.Select(s => localTransformer.TransformFromStorable(s)).ToList();
			} catch (Exception e) {
				// Rethrowing as a plain Exception keeps only the message, so callers lose the
				// original type and stack trace.
				throw new Exception(e.Message);
			}
		}
#endregion

#region INSERT
		public async Task<Boolean> StoreGruppoSanguigno(GruppiSanguigni gruppoSanguigno) {
			try {
				bool result = false;
				StorableGruppoSanguignoUtente localStorableGruppoSanguignoUtente = await Connection.Table<StorableGruppoSanguignoUtente>().FirstOrDefaultAsync().ConfigureAwait(false);
				// Any existing row clears the whole table, so after a successful insert it holds
				// just this one group.
				if (!ReferenceEquals(localStorableGruppoSanguignoUtente, null))
					await Connection.DeleteAllAsync<StorableGruppoSanguignoUtente>().ConfigureAwait(false);

				GruppiSanguigniTransformer localTransformer = new GruppiSanguigniTransformer();
				StorableGruppiSanguigni localStorableGruppoSanguigno = localTransformer.TransformToStorable(gruppoSanguigno);
				// Only id and gruppo are copied from the transformed row.
				StorableGruppoSanguignoUtente tempStorableGruppoSanguignoUtente = new StorableGruppoSanguignoUtente {
					id = localStorableGruppoSanguigno.id,
					gruppo = localStorableGruppoSanguigno.gruppo
				};
				int insertedRows = await Connection.InsertAsync(tempStorableGruppoSanguignoUtente).ConfigureAwait(false);
				if (insertedRows > 0) result = true;
				return result;
			} catch (Exception e) {
				throw new Exception(e.Message);
			}
		}
#endregion

#region UPDATE
		public async Task<Boolean> UpdateGruppoSanguigno(GruppiSanguigni localGruppoSanguigno, GruppiSanguigni remoteGruppoSanguigno) {
			try {
				bool result = false;
				// With a null local group nothing is deleted and the remote group is simply
				// inserted.
				if (!ReferenceEquals(localGruppoSanguigno, null)) {
					StorableGruppiSanguigni tempStorableGruppiSanguigniLocal = await Connection.Table<StorableGruppiSanguigni>().Where(s => s.id == localGruppoSanguigno.id).FirstOrDefaultAsync().ConfigureAwait(false);
					if (!ReferenceEquals(tempStorableGruppiSanguigniLocal, null))
						await Connection.DeleteAsync(tempStorableGruppiSanguigniLocal).ConfigureAwait(false);
				}

				GruppiSanguigniTransformer localTransformer = new GruppiSanguigniTransformer();
				StorableGruppiSanguigni remoteStorableGruppoSanguigno = localTransformer.TransformToStorable(remoteGruppoSanguigno);
				int insertedRows = await Connection.InsertAsync(remoteStorableGruppoSanguigno).ConfigureAwait(false);
				if (insertedRows > 0) result = true;
				return result;
			} catch (Exception e) {
				throw new Exception(e.Message);
			}
		}
#endregion

#region DELETE
		public async Task<Boolean> DeleteGruppoSanguigno(GruppiSanguigni gruppoSanguigno) {
			try {
				bool result = false;
				GruppiSanguigniTransformer localTransformer = new GruppiSanguigniTransformer();
				StorableGruppiSanguigni localStorableGruppoSanguigno = localTransformer.TransformToStorable(gruppoSanguigno);
				// DeleteAsync matches on the transformed row's primary key; if no row has that
				// key, zero rows are deleted and false is returned.
				int deletedRows = await Connection.DeleteAsync(localStorableGruppoSanguigno).ConfigureAwait(false);
				if (deletedRows > 0) result = true;
				return result;
			} catch (Exception e) {
				throw new Exception(e.Message);
			}
		}
#endregion

		#endregion
	}
}
