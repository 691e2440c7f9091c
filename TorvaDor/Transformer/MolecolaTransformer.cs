/*
 * Copies a molecule record's id, name and function field by field between model, storable and
 * view-model forms, without converting any value.
 */
using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.ViewModel;

namespace TorvaDor.Transformer
{
    public class MolecolaTransformer
    {
        public MolecolaTransformer() { }

        /// <summary>
        /// All three fields, id included, carry over in every mapping here, so ids survive a round
        /// trip through storage.
        /// </summary>
        public StorableMolecola TransformToStorable(Molecola molecola)
        {
            StorableMolecola storableMolecola = new StorableMolecola();
            storableMolecola.id = molecola.id;
            storableMolecola.nome = molecola.nome;
            storableMolecola.funzione = molecola.funzione;
            return storableMolecola;
        }

        public Molecola TransformFromStorable(StorableMolecola sMolecola)
        {
            Molecola molecola = new Molecola();

            molecola.id = sMolecola.id;
            molecola.nome = sMolecola.nome;
            molecola.funzione = sMolecola.funzione;

            return molecola;
        }

        public VmMolecola TransformToViewModel(Molecola molecola)
        {
            VmMolecola vmMolecola = new VmMolecola();
            vmMolecola.Id = molecola.id;
            vmMolecola.Nome = molecola.nome;
            vmMolecola.Funzione = molecola.funzione;

            return vmMolecola;
        }
    }
}
