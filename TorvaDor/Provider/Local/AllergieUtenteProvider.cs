/*
 * Stores the user's allergies as rows of names in a local SQLite table and reads them back as
 * SostanzaAllergizzante models. Callers share one instance through Instance, and InitProvider must
 * complete first, because the other methods use the Connection it sets. Reading copies each row's
 * name into a StorableSostanzeAllergizzanti and converts it with the transformer.
 */
using System.Linq;
using SQLite.Net.Async;
using SQLite.Net;
using SQLite.Net.Interop;
using System.Collections.Generic;
using System.Threading.Tasks;

using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.Transformer;

namespace TorvaDor.Provider.Local
{
    public class AllergieUtenteProvider
	{

		#region Singleton mechanics
		private static AllergieUtenteProvider _instance;

		/// <summary>
		/// Created lazily on first access, with no locking.
		/// </summary>
		public static AllergieUtenteProvider Instance => _instance ?? (_instance = new AllergieUtenteProvider());

		#endregion


		#region ConstructorsLayer

		public AllergieUtenteProvider()
		{}

		private SQLiteAsyncConnection Connection { get; set; }

		public async Task<bool> InitProvider(ISQLitePlatform sqlitePlatform, string dbFilepath)
		{
			var connectionString = new SQLiteConnectionString(dbFilepath, false);
			SQLiteConnectionWithLock connectionWithLock = new SQLiteConnectionWithLock(sqlitePlatform, connectionString);

			// The factory hands back the same locked connection on every call.
			this.Connection = new SQLiteAsyncConnection(() => connectionWithLock);
			await this.Connection.CreateTableAsync<StorableAllergieUtente>();

			return true;
		}
		#endregion

		#region Allergie

		public async Task<List<SostanzaAllergizzante>> RetrieveAllergieUtente()
		{
			try
			{
				var storableAllergieUtente = await this.Connection.Table<StorableAllergieUtente>().ToListAsync().ConfigureAwait(false);
				var transformer = new SostanzaAllergizzanteTransformer();
				List<StorableSostanzeAllergizzanti> sostanze = new List<StorableSostanzeAllergizzanti>();
				foreach (StorableAllergieUtente s in storableAllergieUtente)
				{
					sostanze.Add(new StorableSostanzeAllergizzanti() { nome = s.nome });
				}
				return sostanze.Select(s => transformer.TransformFromStorable(s)).ToList();
			}
			catch (System.Exception ex)
			{
				// Only the message is kept; the original exception type and stack trace are lost.
				throw new System.Exception(ex.Message);
			}
		}

		public async Task<bool> StoreAllergieUtente(List<SostanzaAllergizzante> allergie)
		{
			bool success = false;
			StorableAllergieUtente item;
			foreach (SostanzaAllergizzante a in allergie)
			{
				// Names already in the table are skipped, so repeats in the list or the table are
				// not inserted again.
				item = await Connection.Table<StorableAllergieUtente>().Where(x => x.nome == a.nome).FirstOrDefaultAsync().ConfigureAwait(continueOnCapturedContext: false);
				if (item != null)
					continue;        //allergia già in tabella(probabilmente non gliel'hanno tolta dalla tabella dell'utente)
				item = new StorableAllergieUtente();
				item.nome = a.nome;
				int result = await Connection.InsertOrReplaceAsync(item).ConfigureAwait(continueOnCapturedContext: false);
				// Only the last insert sets success, so an empty list, or one whose names are all
				// present, returns false.
				success = result > 0;
			}

			return success;
		}

		#endregion
	}
}
