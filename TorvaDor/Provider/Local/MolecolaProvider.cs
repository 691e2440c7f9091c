/*
 * Stores molecola records in a local SQLite table through an async connection and converts them to
 * and from model objects with MolecolaTransformer. InitProvider must run first, because it builds
 * the connection and creates the table that every data method queries through the Connection
 * property. Reads load StorableMolecola rows, convert them and sort by name. Writes return true
 * when the library reports at least one affected row. Each data method rethrows any failure as a
 * plain Exception that keeps only the original message, not its type or stack trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite.Net.Async;

namespace TorvaDor.Provider.Local
{
    public class MolecolaProvider
    {
		#region Field Region

	    /// <summary>
	    /// Backing field for Instance, created on first read. The constructor is public, so
	    /// separately built instances can also exist, each with its own Connection.
	    /// </summary>
	    private static MolecolaProvider _instance;

        #endregion
        #region Constructors

        public MolecolaProvider()
        {
       
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Null until InitProvider assigns it. A query made earlier fails inside its try block and
        /// comes back as the wrapped Exception.
        /// </summary>
        SQLiteAsyncConnection Connection
        {
            get;
            set;
        }

        public static MolecolaProvider Instance
        {
            get
            {
                // Creates the instance on the first read and returns that same object on every
                // later read.
                return _instance ?? (_instance = new MolecolaProvider());
            }
        }

        #endregion

        #region Methods

        public async Task<bool> InitProvider(SQLite.Net.Interop.ISQLitePlatform sqlitePlatform, string dbFilepath,
                                             bool needToRebuild)
		 {
             var connectionString = new SQLite.Net.SQLiteConnectionString(dbFilepath, false);
             // The async connection's factory always returns this one locked connection, so all
             // async calls share it.
             var connectionWithLock = new SQLite.Net.SQLiteConnectionWithLock(sqlitePlatform, connectionString);
             Connection = new SQLite.Net.Async.SQLiteAsyncConnection(() => connectionWithLock);

             // When needToRebuild is true, the table and all its rows are dropped before being
             // recreated empty.
             if(needToRebuild)
             {
                 //Drop Table
                 await Connection.DropTableAsync<Storable.StorableMolecola>();
             }

             //Create Table if not exists
             await Connection.CreateTableAsync<Storable.StorableMolecola>();

             // Always true; a failed drop or create surfaces as an exception from the awaited call
             // instead.
             return true;
        }

        /// <summary>
        /// Retrieves the molecole whose name contains the given text, ordered by name
        /// </summary>
        public async Task<List<Model.Molecola>> RetrieveMolecolaThatContainsName(string nome)
        {
            var storableMolecole = new List<Storable.StorableMolecola>();
            try
            {
                // Trimming lets " asp " match like "asp". A null argument throws here and is
                // rewrapped below.
                nome = nome.Trim();
                // Lowercasing both sides makes the substring test case-insensitive, so "asp"
                // matches a stored "Aspirina".
                storableMolecole =
                    await
                    Connection.Table<Storable.StorableMolecola>().Where(
                        s => s.nome.ToLower().Contains(nome.ToLower())).ToListAsync().ConfigureAwait(false);


                var transformer = new Transformer.MolecolaTransformer();

                // Sorting runs in memory on the converted models' nome, after the database query.
                return storableMolecole.Select(s => { return transformer.TransformFromStorable(s); }).OrderBy(o => o.nome).ToList();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        ///<summary>
        /// Retrieve molecola with given name
        ///</summary>
        public async Task<Model.Molecola> RetrieveMolecolaByName(string nome)
        {
            Model.Molecola result = new Model.Molecola();
            var storableMolecola = new Storable.StorableMolecola();
            try
            {
                nome = nome.Trim();
                // Exact name match ignoring case. FirstOrDefaultAsync yields null when no row
                // matches, and only the first match is kept if several do.
                storableMolecola =
                    await
                    Connection.Table<Storable.StorableMolecola>().Where(s => s.nome.ToLower() == nome.ToLower()).FirstOrDefaultAsync().ConfigureAwait(false);

                var transformer = new Transformer.MolecolaTransformer();
                // With no match the caller gets null rather than an empty Molecola.
                if (object.ReferenceEquals(storableMolecola, null))
                    result = null;
                else
                    result = transformer.TransformFromStorable(storableMolecola);

                return result;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }

        }

        public async Task<List<Model.Molecola>> RetrieveMolecole()
        {
            var storableMolecole = new List<Storable.StorableMolecola>();
            try
            {
                storableMolecole = await Connection.Table<Storable.StorableMolecola>()
                                            .ToListAsync().ConfigureAwait(false);

                var transformer = new Transformer.MolecolaTransformer();

                return storableMolecole.Select(s => { return transformer.TransformFromStorable(s); }).OrderBy(o => o.nome).ToList(); 
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        public async Task<List<string>> RetrieveMolecoleStringCollection()
        {
            var storableMolecole = new List<Storable.StorableMolecola>();
            try
            {
                storableMolecole = await Connection.Table<Storable.StorableMolecola>()
                                            .ToListAsync().ConfigureAwait(false);

                // Skips the transformer entirely, ordering the stored names and returning only the
                // strings.
                return storableMolecole.OrderBy(o => o.nome).Select(s => { return s.nome; }).ToList();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// Update molecola
        /// </summary>
        public async Task<bool> UpdateMolecola(Model.Molecola localMolecola, Model.Molecola remoteMolecola)
        {
            var result = false;
            try
            {
                // A null localMolecola skips the delete, so the call becomes a plain insert of
                // remoteMolecola.
                if (!object.ReferenceEquals(localMolecola, null))
                {
                    // Finds the stored row by the local id, so it is removed even when the remote
                    // copy carries a different id.
                    var storableMolecola =
                        await
                        Connection.Table<Storable.StorableMolecola>().Where(
                            s => s.id == localMolecola.id).FirstOrDefaultAsync().ConfigureAwait(false);

                    if (!object.ReferenceEquals(storableMolecola, null))
                    {
                        //Delete storableMolecola
                        await
                            Connection.DeleteAsync(
                                storableMolecola).ConfigureAwait(false);
                    }
                }

                //Insert new one

                var transformer = new Transformer.MolecolaTransformer();
                var storable = transformer.TransformToStorable(remoteMolecola);

                // InsertAsync returns the count of inserted rows; any count above zero makes the
                // result true.
                var rows =
                await Connection.InsertAsync(
                    storable).ConfigureAwait(false);

                if (rows > 0)
                    result = true;

                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Delete molecola
        /// </summary>
        public async Task<bool> DeleteMolecola(Model.Molecola molecola)
        {
            var result = false;
            try
            {
                var transformer = new Transformer.MolecolaTransformer();
                // DeleteAsync matches the stored row through the converted object's primary key,
                // so zero affected rows, meaning no such row, gives false.
                var storable = transformer.TransformToStorable(molecola);

                var rows =
                await Connection.DeleteAsync(
                    storable).ConfigureAwait(false);

                if (rows > 0)
                    result = true;

                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        #endregion

    }
}
