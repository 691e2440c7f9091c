/*
 * Keeps a local SQLite table of allergenic substances in step with model objects. InitProvider
 * opens the database file and creates the table, and it must run before any other call because the
 * CRUD methods use the Connection it sets. SostanzaAllergizzanteTransformer converts between
 * stored rows and models in both directions. An update replaces the local row with the remote one
 * rather than editing it.
 */
using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.Transformer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite.Net;
using SQLite.Net.Async;
using SQLite.Net.Interop;

namespace TorvaDor.Provider.Local
{
	public class SostanzeAllergizzantiProvider
	{
		#region Singleton

		private static SostanzeAllergizzantiProvider _instance;

		public SostanzeAllergizzantiProvider()
		{
		}

		SQLiteAsyncConnection Connection { get; set; }

		/// <summary>
		/// Creates the shared instance on first access; later reads return that same object.
		/// </summary>
		public static SostanzeAllergizzantiProvider Instance => _instance ?? (_instance = new SostanzeAllergizzantiProvider());

		#endregion

		#region Init

		public async Task<bool> InitProvider(ISQLitePlatform sqlitePlatform, string dbFilepath)
		{
			var connectionString = new SQLiteConnectionString(dbFilepath, false);
			var connectionWithLock = new SQLiteConnectionWithLock(sqlitePlatform, connectionString);
			// The factory lambda hands back the same locked connection on every call.
			Connection = new SQLiteAsyncConnection(() => connectionWithLock);
			// Ensures the table exists; the method returns true whenever no exception is thrown.
			await Connection.CreateTableAsync<StorableSostanzeAllergizzanti>();
			return true;
		}

		#endregion

		#region CRUD

		public async Task<List<SostanzaAllergizzante>> RetrieveSostanzeAllergizzanti()
		{
			try
			{
				var storableSostanze = await Connection.Table<StorableSostanzeAllergizzanti>().ToListAsync().ConfigureAwait(false);
				var transformer = new SostanzaAllergizzanteTransformer();
				return storableSostanze.Select(s => transformer.TransformFromStorable(s)).ToList();
			}
			catch (Exception ex)
			{
				// Callers get a plain Exception carrying only the original message, not its type
				// or stack trace.
				throw new Exception(ex.Message);
			}
		}

		public async Task<bool> UpdateSostanzaAllergizzante(SostanzaAllergizzante localSostanzaAllergizzante, SostanzaAllergizzante remoteSostanzaAllergizzante)
		{
			var result = false;
			try
			{
				if (localSostanzaAllergizzante != null)
				{
					// A null local object or a missing row skips the delete, so the call becomes a
					// plain insert.
					var storable = await Connection.Table<StorableSostanzeAllergizzanti>().Where(s => s.id == localSostanzaAllergizzante.id).FirstOrDefaultAsync().ConfigureAwait(false);

					if (storable != null)
					{
						await Connection.DeleteAsync(storable).ConfigureAwait(false);
					}
				}

				var transformer = new SostanzaAllergizzanteTransformer();
				var remoteStorable = transformer.TransformToStorable(remoteSostanzaAllergizzante);
				var remoteResult = await Connection.InsertAsync(remoteStorable).ConfigureAwait(false);
				// InsertAsync returns the number of rows added, and only a positive count reports
				// success.
				if (remoteResult > 0)
				{
					result = true;
				}
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}

			return result;
		}

		public async Task<bool> DeleteSostanzaAllergizzante(SostanzaAllergizzante sostanzaAllergizzante)
		{
			var result = false;
			try
			{
				var transformer = new SostanzaAllergizzanteTransformer();
				var storable = transformer.TransformToStorable(sostanzaAllergizzante);

				// The row is matched by the storable's primary key, so zero deleted rows yields
				// false.
				var localResult = await Connection.DeleteAsync(storable).ConfigureAwait(false);

				if (localResult > 0)
				{
					result = true;
				}
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}

			return result;
		}
		#endregion
	}
}
