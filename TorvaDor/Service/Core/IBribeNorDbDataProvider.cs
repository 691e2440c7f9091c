using System.Collections.Generic;
using System.Threading.Tasks;
using TorvaDor.Model;

namespace TorvaDor.Service.Core
{
    /// <summary>
    /// Medicines, molecules and medicine types read from the local database and kept in memory.
    /// </summary>
    public interface IBribeNorDbDataProvider
    {
        Task<List<Farmaco>> RetrieveAllMedications();
        Task<List<Molecola>> RetrieveAllMolecule();
        Task<List<TipoFarmaco>> RetrieveAllMedicationTypes();
        void EvaluateAllMedications(List<Farmaco> medications = null);
        void EvaluateAllMolecule(List<Molecola> molecule = null);
        void EvaluateAllMedicationTypes(List<TipoFarmaco> medicationTypes = null);
    }
}
