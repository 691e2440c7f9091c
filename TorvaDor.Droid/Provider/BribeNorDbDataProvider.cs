/*
 * Holds in-memory lists of medications, molecules and medication types, each loaded from its
 * shared provider instance the first time it is asked for. The Retrieve methods return the cached
 * list when it has any items, and otherwise await the provider and keep its result. The Evaluate
 * methods replace a cache with a list passed in, or reload it from the provider when the argument
 * is null. An empty list counts as not loaded, so an empty result is fetched again on every
 * Retrieve call.
 */
using System;
using PCLStorage;
using TorvaDor.Storable;
using Xamarin.Forms;
using SQLite.Net;
using XLabs.Ioc;
using System.Collections.Generic;
using TorvaDor.Model;
using System.Threading.Tasks;
using TorvaDor.Service.Core;
using TorvaDor.Provider.Local;

namespace BribeNor.Droid.Provider
{
    public class BribeNorDbDataProvider : IBribeNorDbDataProvider
    {

        #region "Private Properties"

        /// <summary>
        /// Each cache is replaced as a whole by the methods here and is never edited in place.
        /// </summary>
        private List<Farmaco> _medications;
        private List<Molecola> _molecule;
        private List<TipoFarmaco> _medicationTypes;

        #endregion



        #region "Constructors"


		public BribeNorDbDataProvider()
		{
			this._medications = new List<Farmaco>();
			this._molecule = new List<Molecola>();
			this._medicationTypes = new List<TipoFarmaco>();
		}
        #endregion



        #region "Public Methods"


        /// <returns>The all medications.</returns>
        public async Task<List<Farmaco>> RetrieveAllMedications()
        {
			// A list with items is returned as it is, so callers share the cached instance.
			if (this._medications.Count > 0)
			{
				return this._medications;
			}

			this._medications = await FarmacoProvider.Instance.RetrieveMedications();

			return this._medications;
        }


        /// <returns>The all molecule.</returns>
        public async Task<List<Molecola>> RetrieveAllMolecule()
        {
			if (this._molecule.Count > 0)
			{
				return this._molecule;
			}

			this._molecule = await MolecolaProvider.Instance.RetrieveMolecole();

			return this._molecule;
        }


        /// <returns>The all medication types.</returns>
        public async Task<List<TipoFarmaco>> RetrieveAllMedicationTypes()
        {
			if (this._medicationTypes.Count > 0)
			{
				return this._medicationTypes;
			}

			this._medicationTypes = await TipoFarmacoProvider.Instance.RetrieveTipiFarmaco();

			return this._medicationTypes;
        }


        /// <param name="medications">Medications.</param>
		public async void EvaluateAllMedications(List<Farmaco> medications = null)
        {
			// Callers cannot await this async void method, so with a null argument the cache
			// changes only once the provider call completes.
			if (!object.ReferenceEquals(medications, null))
			{
				// A given list replaces the cache even if it is empty, but an empty cache is still
				// refetched by the next RetrieveAllMedications call.
				this._medications = medications;
			}
			else 
			{
				this._medications = await FarmacoProvider.Instance.RetrieveMedications();
			}
        }


        /// <param name="molecule">Molecule.</param>
		public async void EvaluateAllMolecule(List<Molecola> molecule = null)
        {
			if (!object.ReferenceEquals(molecule, null))
			{
				this._molecule = molecule;
			}
			else 
			{
				this._molecule = await MolecolaProvider.Instance.RetrieveMolecole();
			}
        }


        /// <summary>
        /// Evaluates all medication types.
        /// </summary>
        /// <param name="medicationTypes">Medication types.</param>
        public async void EvaluateAllMedicationTypes(List<TipoFarmaco> medicationTypes = null)
        {
			if (!object.ReferenceEquals(medicationTypes, null))
			{
				this._medicationTypes = medicationTypes;
			}
			else
			{
				this._medicationTypes = await TipoFarmacoProvider.Instance.RetrieveTipiFarmaco();
			}
        }

        #endregion
    }
}
