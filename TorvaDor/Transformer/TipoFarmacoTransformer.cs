/*
 * Converts a drug type entry, id plus name, between view-model, model and storable forms in both
 * directions. Each method creates a new object and copies the two fields, so both id and name
 * survive a full round trip.
 */
using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.ViewModel;

namespace TorvaDor.Transformer
{
    public class TipoFarmacoTransformer
    {
        public TipoFarmacoTransformer(){ }

        /// <summary>
        /// The input must be non-null, because its properties are read straight away.
        /// </summary>
        public TipoFarmaco TransformFromViewModel(VmTipoFarmaco vmTipoFarmaco)
        {
            TipoFarmaco tipoFarmaco = new TipoFarmaco();

            tipoFarmaco.id = vmTipoFarmaco.Id;
            tipoFarmaco.nome = vmTipoFarmaco.Nome;

            return tipoFarmaco;
        }
        public StorableTipoFarmaco TransformToStorable(TipoFarmaco tipoFarmaco)
        {
            StorableTipoFarmaco storableTipoFarmaco = new StorableTipoFarmaco();
            storableTipoFarmaco.id = tipoFarmaco.id;
            storableTipoFarmaco.nome = tipoFarmaco.nome;
            return storableTipoFarmaco;
        }
        public TipoFarmaco TransformFromStorable(StorableTipoFarmaco sTipoFarmaco)
        {
            TipoFarmaco tipoFarmaco = new TipoFarmaco();
            tipoFarmaco.id = sTipoFarmaco.id;
            tipoFarmaco.nome = sTipoFarmaco.nome;
            return tipoFarmaco;
        }

        /// <summary>
        /// The output has the shape that TransformFromViewModel accepts, so the two calls are
        /// inverses for these two fields.
        /// </summary>
        public VmTipoFarmaco TransformToViewModel(TipoFarmaco tipoFarmaco)
        {
            VmTipoFarmaco vmTipoFarmaco = new VmTipoFarmaco();
            vmTipoFarmaco.Id = tipoFarmaco.id;
            vmTipoFarmaco.Nome = tipoFarmaco.nome;
            return vmTipoFarmaco;
        }
    }
}
