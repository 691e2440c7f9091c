/*
 * Keeps drug types (TipoFarmaco) in a local SQLite table through one shared instance. InitProvider
 * must run first, because it sets the connection that every other method uses. The read methods
 * load StorableTipoFarmaco rows and turn them into TipoFarmaco models with TipoFarmacoTransformer.
 * The write methods convert models back to storables. Any failure reaches the caller as a plain
 * Exception that carries only the original message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TorvaDor.Model;
using TorvaDor.Settings;
using TorvaDor.Storable;
using TorvaDor.Transformer;
using SQLite.Net;
using SQLite.Net.Async;
using SQLite.Net.Interop;

namespace TorvaDor.Provider.Local
{
	public class TipoFarmacoProvider
	{
		/// <summary>
		/// Created on the first read of Instance and reused for every later call.
		/// </summary>
		private static TipoFarmacoProvider _instance;
		/// <summary>
		/// Stays null until InitProvider assigns it, so calling any query before then fails.
		/// </summary>
		SQLiteAsyncConnection Connection
		{
			get;
			set;
		}
		public static TipoFarmacoProvider Instance
		{
			get
			{
				return _instance ?? (_instance = new TipoFarmacoProvider());
			}
		}

		public async Task<bool> InitProvider(ISQLitePlatform sqlitePlatform, string dbFilepath, bool needToRebuild)
		{
			var connectionString = new SQLiteConnectionString(dbFilepath, false);
			SQLiteConnectionWithLock connectionWithLock = new SQLiteConnectionWithLock(sqlitePlatform, connectionString);
			// The factory returns the same locked connection every time, so all async calls share
			// one SQLite connection.
			Connection = new SQLiteAsyncConnection(() => connectionWithLock);
			// With needToRebuild set, the table and all its rows are dropped before
			// CreateTableAsync recreates it empty.
			if (needToRebuild)
			{
				await Connection.DropTableAsync<StorableTipoFarmaco>();
			}
			await Connection.CreateTableAsync<StorableTipoFarmaco>();
			return true;
		}
		public async Task<List<TipoFarmaco>> RetrieveTipoFarmacoThatContainsName(string nome)
		{
			List<TipoFarmaco> result = new List<TipoFarmaco>();
			try
			{
				// The name is trimmed and both sides are lower-cased, so " asp " matches a row
				// named "Aspirina". A null name throws and is rethrown below.
				nome = nome.Trim();
				List<StorableTipoFarmaco> storableTipiFarmaco = await Connection.Table<StorableTipoFarmaco>().Where(s => s.nome.ToLower().Contains(nome.ToLower())).ToListAsync().ConfigureAwait(false);

				TipoFarmacoTransformer transformer = new TipoFarmacoTransformer();
				result = storableTipiFarmaco.Select(s => transformer.TransformFromStorable(s)).ToList();
			}
			catch (Exception ex)
			{
				// The original exception type and stack trace are lost, and only the message is
				// kept.
				throw new Exception(ex.Message);
			}
			return result;
		}

		public async Task<List<TipoFarmaco>> RetrieveTipiFarmaco()
		{
			List<TipoFarmaco> result = new List<TipoFarmaco>();
			try
			{
				List<StorableTipoFarmaco> storableTipiFarmaco = await Connection.Table<StorableTipoFarmaco>().ToListAsync().ConfigureAwait(false);

				TipoFarmacoTransformer transformer = new TipoFarmacoTransformer();
				result = storableTipiFarmaco.Select(s => transformer.TransformFromStorable(s)).ToList();
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			return result;
		}

		public async Task<List<string>> RetrieveTipiFarmacoStringCollection()
		{
			List<string> result = new List<string>();
			try
			{
				List<StorableTipoFarmaco> storableTipiFarmaco = await Connection.Table<StorableTipoFarmaco>().ToListAsync().ConfigureAwait(false);

				// Only the names are returned, so no transformer is needed here.
				result = storableTipiFarmaco.Select(s => s.nome).ToList();
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			return result;
		}
		public async Task<bool> UpdateTipoFarmaco(TipoFarmaco localTipoFarmaco, TipoFarmaco remoteTipoFarmaco)
		{
			bool result = false;
			try
			{
				// A null local record skips deletion, so the remote record is simply inserted.
				if (localTipoFarmaco != null)
				{
					// The row is found by the local id and deleted before the insert, so the
					// remote record may carry a different id.
					StorableTipoFarmaco storedTipoFarmaco = await Connection.Table<StorableTipoFarmaco>().Where(s => s.id == localTipoFarmaco.id).FirstOrDefaultAsync().ConfigureAwait(false);

					if (storedTipoFarmaco != null)
					{
						await Connection.DeleteAsync(storedTipoFarmaco).ConfigureAwait(false);
					}
				}

				TipoFarmacoTransformer transformer = new TipoFarmacoTransformer();
				StorableTipoFarmaco storable = transformer.TransformToStorable(remoteTipoFarmaco);
				int inserted = await Connection.InsertAsync(storable).ConfigureAwait(false);

				// The result is true only when InsertAsync reports at least one row written.
				if (inserted > 0)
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
		public async Task<bool> DeleteTipoFarmaco(TipoFarmaco tipoFarmaco)
		{
			bool result = false;
			try
			{
				TipoFarmacoTransformer transformer = new TipoFarmacoTransformer();
				StorableTipoFarmaco storable = transformer.TransformToStorable(tipoFarmaco);
				// The converted copy identifies the row to remove, and the result is true only
				// when at least one row was deleted.
				int deletedRows = await Connection.DeleteAsync(storable).ConfigureAwait(false);

				if (deletedRows > 0)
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
	}
}
