/*
 * Keeps notes in a local SQLite table, keyed by drug name and matched case-insensitively by
 * lowercasing both sides of each comparison. InitProvider must run before any other call, because
 * it opens the async connection and creates the StorableNota table, and every other method reads
 * that connection. Notes pass through NotaTransformer: they become StorableNota on write and Nota
 * again on read. Inserting replaces an existing note with the same name, the retrieval methods
 * return lists sorted by name, and every failure is rethrown as a plain Exception that carries
 * only the original message.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.Transformer;
using SQLite.Net.Async;
using SQLite.Net.Interop;
using SQLite.Net;
using System.Linq;
using TorvaDor.Settings;

namespace TorvaDor.Provider.Local
{
	public class NotaProvider
	{
		#region Fields
		
		/// <summary>
		/// Shared instance, created on the first read of Instance.
		/// </summary>
		private static NotaProvider _instance;

		#endregion

		#region Constructors

		public NotaProvider()
		{
		}

		#endregion

		#region Public

		public static NotaProvider Instance
		{
			get
			{
				return _instance ?? (_instance = new NotaProvider());
			}
		}

		/// <summary>
		/// The connection factory always returns the same locked connection, so all async calls
		/// share it. CreateTableAsync keeps an existing table, and the method returns true once
		/// that call completes.
		/// </summary>
		public async Task<Boolean> InitProvider(ISQLitePlatform sqlitePlatform, String dbFilepath)
		{
			SQLiteConnectionString connectionString = new SQLiteConnectionString(dbFilepath, false);
			SQLiteConnectionWithLock connectionWithLock = new SQLiteConnectionWithLock(sqlitePlatform, connectionString);
			Connection = new SQLiteAsyncConnection(() => connectionWithLock);

			await Connection.CreateTableAsync<StorableNota>();
			return true;
		}
    

		/// <summary>
		/// Gives replace semantics: the first stored note whose name equals nota.nomeFarmaco
		/// ignoring case is deleted before the new one is inserted. Saving "Aspirina" over
		/// "aspirina" therefore leaves one row. Returns true only when the insert reports at least
		/// one row.
		/// </summary>
		public async Task<Boolean> InsertNote(Nota nota)
		{
			Boolean result = false;

			try
			{
				StorableNota storableNota = await Connection.Table<StorableNota>().Where(n => n.nomeFarmaco.ToLower() == nota.nomeFarmaco.ToLower()).FirstOrDefaultAsync().ConfigureAwait(false);
				
				if (!ReferenceEquals(storableNota, null))
				{
					await Connection.DeleteAsync(storableNota).ConfigureAwait(false);
				}

				var transformer = new NotaTransformer();
				StorableNota storable = transformer.TransformToStorable(nota);
				int insertResult = await Connection.InsertAsync(storable).ConfigureAwait(false);
				if (insertResult > 0)
				{
					result = true;
				}

				return result;
			}
			catch (Exception err)
			{
				throw new Exception(err.Message);
			}
		}

		/// <summary>
		/// Returns false when no name matches or when the delete affects no row.
		/// </summary>
		public async Task<Boolean> DeleteNote(Nota nota)
		{
			Boolean result = false;

			try
			{
				StorableNota storableNota = await Connection.Table<StorableNota>().Where(n => n.nomeFarmaco.ToLower() == nota.nomeFarmaco.ToLower()).FirstOrDefaultAsync().ConfigureAwait(false);
				
				if (!ReferenceEquals(storableNota, null))
				{
					int deleteResult = await Connection.DeleteAsync(storableNota).ConfigureAwait(false);
					if (deleteResult > 0)
					{
						result = true;
					}
				}

				return result;
			}
			catch (Exception err)
			{
				throw new Exception(err.Message);
			}
		}

		public async Task<List<Nota>> RetrieveAllNotes()
		{
			try
			{
				List<StorableNota> notes = await Connection.Table<StorableNota>().ToListAsync().ConfigureAwait(false);
				var transformer = new NotaTransformer();
				// Sorting happens in memory after conversion and uses the default string ordering
				// of nomeFarmaco.
				return notes.Select(s => transformer.TransformFromStorable(s)).OrderBy(o => o.nomeFarmaco).ToList();
			}
			catch (Exception err)
			{
				throw new Exception(err.Message);
			}
		}

        public async Task<List<Nota>> RetrieveNoteThatContains(String key)
        {
            try
            {
				// The search runs over the note text, not the name, so with " tosse " it finds
				// notes containing "tosse" in any letter case.
				key = key.Trim();
                List<StorableNota> found_notes = await Connection.Table<StorableNota>().Where(s => s.nota.ToLower().Contains(key.ToLower())).ToListAsync().ConfigureAwait(false);
                var nTransformer = new NotaTransformer();
				return found_notes.Select(s => nTransformer.TransformFromStorable(s)).OrderBy(o => o.nomeFarmaco).ToList();
            }
            catch (Exception err)
            {
				throw new Exception(err.Message);
			}
		}

		/// <summary>
		/// Never returns null. When no note matches, it returns a new Nota carrying the trimmed
		/// name, so a caller can fill it in and pass it to InsertNote.
		/// </summary>
		public async Task<Nota> RetrieveNoteOfMedication(String medicationName)
		{
			Nota nota =  new Nota();
			try
			{
				medicationName = medicationName.Trim();
				StorableNota storable_nota = await Connection.Table<StorableNota>().Where(s => s.nomeFarmaco.ToLower() == medicationName.ToLower()).FirstOrDefaultAsync().ConfigureAwait(false);
				var transformer = new NotaTransformer();	
				if (ReferenceEquals(storable_nota, null)) //note not exist!
				{
					nota = new Nota();
					nota.nomeFarmaco = medicationName;
				}
				else
				{
					nota = transformer.TransformFromStorable(storable_nota);
				}
				return nota;
			}
			catch (Exception err)
			{
				throw new Exception(err.Message);
			}
		}
		#endregion

		#region Private

		/// <summary>
		/// Null until InitProvider assigns it.
		/// </summary>
		SQLiteAsyncConnection Connection { get; set; }

		#endregion
	}
}
