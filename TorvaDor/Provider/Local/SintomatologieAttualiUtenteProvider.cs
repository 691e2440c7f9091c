/*
 * Keeps the user's current symptoms in a local SQLite table, one row per symptom name. The shared
 * instance is first set up with InitProvider, which opens the database and ensures the table
 * exists. The retrieve method then turns the stored rows into Sintomatologia objects sorted by
 * name, and the store method inserts or updates a row for each given symptom.
 */
using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.Transformer;
using TorvaDor.ViewModel;
using SQLite.Net;
using SQLite.Net.Async;
using SQLite.Net.Interop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TorvaDor.Provider.Local
{
	public class SintomatologieAttualiUtenteProvider
	{
		SQLiteAsyncConnection Connection { get; set; }
		/// <summary>
		/// Created lazily on the first read of Instance, so every caller shares one object and one
		/// connection.
		/// </summary>
		static SintomatologieAttualiUtenteProvider _instance;
		public static SintomatologieAttualiUtenteProvider Instance
		{
			get
			{
				return _instance ?? (_instance = new SintomatologieAttualiUtenteProvider());
			}
		}
		public SintomatologieAttualiUtenteProvider ()
		{
		}
		/// <summary>
		/// Must finish before either the retrieve or the store method runs, because Connection
		/// stays null until it does.
		/// </summary>
		public async Task<bool> InitProvider(ISQLitePlatform sqlitePlatform, string dbFilepath)
		{
			var connectionString = new SQLiteConnectionString(dbFilepath, false);
			var connectionWithLock = new SQLiteConnectionWithLock(sqlitePlatform, connectionString);
			// The factory returns the same locked connection every time, so all async calls go
			// through one SQLiteConnectionWithLock.
			Connection = new SQLiteAsyncConnection(() => connectionWithLock);
			await Connection.CreateTableAsync<StorableSintomatologieAttualiUtente>();
			return true;
		}
		public async Task<List<Sintomatologia>> RetrieveSintomatologieAttualiUtente()
		{
			try
			{
				var list = await Connection.Table<StorableSintomatologieAttualiUtente>().ToListAsync()
					.ConfigureAwait(false);
				var transformer = new SintomatologieTransformer();
				var storableSintomatologie = new List<StorableSintomatologie>();
				// Only nome is copied into the intermediate storable, so no other stored column
				// reaches the transformer.
				foreach (var sintomatologiaUtente in list)
					storableSintomatologie.Add(new StorableSintomatologie
					{
						nome = sintomatologiaUtente.nome
					});
				// An empty table gives an empty list; names stored as "Tosse" then "Febbre" come
				// back as "Febbre", "Tosse".
				return storableSintomatologie.Select(s => transformer.TransformFromStorable(s)).
					OrderBy(o => o.nome).ToList();
			}
			catch (Exception ex)
			{
				// Callers receive a plain Exception that keeps only the original message.
				throw new Exception(ex.Message);
			}
		}
		public async Task<bool> StoreSintomatologieAttualiUtente(List<Sintomatologia> sintomatologie)
		{
			// An empty list touches no rows and still returns true.
			for (int i = 0; i < sintomatologie.Count; i++)
			{
				var sintomatologia = sintomatologie[i];
				var storable = new StorableSintomatologieAttualiUtente
				{
					nome = sintomatologia.nome
				};
				// If a name appears twice in the input, the second pass finds the row inserted by
				// the first and takes the update branch.
				var stored = await Connection.Table<StorableSintomatologieAttualiUtente>().
					Where(s => s.nome == sintomatologia.nome).ToListAsync().
						ConfigureAwait(false);
				StorableSintomatologieAttualiUtente storableSintomatologieAttualiUtente = stored.FirstOrDefault();
				if (storableSintomatologieAttualiUtente != null)
				{
					await Connection.UpdateAsync(storable).ConfigureAwait(false);
				}
				else
				{
					await Connection.InsertAsync(storable).ConfigureAwait(false);
				}
			}
			return true;
		}
	}
}
