/*
 * Keeps the user's past symptoms in their own local SQLite table, keyed in practice by symptom
 * name. InitProvider on the shared instance opens the database and ensures that table exists.
 * After that, the retrieve method reads the rows back as Sintomatologia objects sorted by name.
 * The store method writes each given symptom as an update if its name is already stored, or as an
 * insert if not.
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
	public class SintomatologiePassateUtenteProvider
	{
		SQLiteAsyncConnection Connection { get; set; }
		/// <summary>
		/// Lazily created on the first Instance access and then reused by all callers.
		/// </summary>
		static SintomatologiePassateUtenteProvider _instance;
		public static SintomatologiePassateUtenteProvider Instance
		{
			get
			{
				return _instance ?? (_instance = new SintomatologiePassateUtenteProvider());
			}
		}
		public SintomatologiePassateUtenteProvider ()
		{
		}
		/// <summary>
		/// Call and await this first; Connection is null until then, and the retrieve and store
		/// methods would throw.
		/// </summary>
		public async Task<bool> InitProvider(ISQLitePlatform sqlitePlatform, string dbFilepath)
		{
			var connectionString = new SQLiteConnectionString(dbFilepath, false);
			var connectionWithLock = new SQLiteConnectionWithLock(sqlitePlatform, connectionString);
			// Each async operation asks the factory for a connection and always gets this single
			// locked one.
			Connection = new SQLiteAsyncConnection(() => connectionWithLock);
			await Connection.CreateTableAsync<StorableSintomatologiePassateUtente>();
			return true;
		}
		public async Task<List<Sintomatologia>> RetrieveSintomatologiePassateUtente()
		{
			try
			{
				var list = await Connection.Table<StorableSintomatologiePassateUtente>().ToListAsync()
					.ConfigureAwait(false);
				var transformer = new SintomatologieTransformer();
				var storableSintomatologie = new List<StorableSintomatologie>();
				// Each row contributes only its nome to the StorableSintomatologie handed to the
				// transformer.
				foreach (var sintomatologiaUtente in list)
					storableSintomatologie.Add(new StorableSintomatologie
					{
						nome = sintomatologiaUtente.nome
					});
				// Sorting happens after the transform, by the model's nome, so "Nausea" and "Asma"
				// return as "Asma", "Nausea".
				return storableSintomatologie.Select(s => transformer.TransformFromStorable(s)).
					OrderBy(o => o.nome).ToList();
			}
			catch (Exception ex)
			{
				// The original exception type is not kept; only its message passes through.
				throw new Exception(ex.Message);
			}
		}
		public async Task<bool> StoreSintomatologiePassateUtente(List<Sintomatologia> sintomatologie)
		{
			for (int i = 0; i < sintomatologie.Count; i++)
			{
				var sintomatologia = sintomatologie[i];
				var storable = new StorableSintomatologiePassateUtente
				{
					nome = sintomatologia.nome
				};
				// Each symptom costs one query and then one write, done one after another in list
				// order.
				var stored = await Connection.Table<StorableSintomatologiePassateUtente>().
					Where(s => s.nome == sintomatologia.nome).ToListAsync().
						ConfigureAwait(false);
				StorableSintomatologiePassateUtente storableSintomatologiePassateUtente = stored.FirstOrDefault();
				if (storableSintomatologiePassateUtente != null)
				{
					await Connection.UpdateAsync(storable).ConfigureAwait(false);
				}
				else
				{
					await Connection.InsertAsync(storable).ConfigureAwait(false);
				}
			}
			// Returns true or throws; it never returns false.
			return true;
		}
	}
}
