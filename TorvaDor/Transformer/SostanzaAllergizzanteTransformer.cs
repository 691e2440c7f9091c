/*
 * Copies an allergenic substance entry, just id and name, between view-model, model and storable
 * forms. TransformFromViewModel goes from view model to model and TransformToStorable from model
 * to storable. TransformFromStorable and TransformToViewModel go back the same way. Every step
 * creates a new object and copies both fields, so id survives the full round trip.
 */
using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.ViewModel;

namespace TorvaDor.Transformer
{
    public class SostanzaAllergizzanteTransformer
    {
        public SostanzaAllergizzanteTransformer() { }

        public SostanzaAllergizzante TransformFromViewModel(VmSostanzaAllergizzante vmSostanzaAllergizzante)
        {
            SostanzaAllergizzante sostanzaAllergizzante = new SostanzaAllergizzante();

            sostanzaAllergizzante.id = vmSostanzaAllergizzante.Id;
            sostanzaAllergizzante.nome = vmSostanzaAllergizzante.Nome;

            return sostanzaAllergizzante;
        }
        /// <summary>
        /// The storable class name is plural, StorableSostanzeAllergizzanti, but it receives a
        /// single substance.
        /// </summary>
        public StorableSostanzeAllergizzanti TransformToStorable(SostanzaAllergizzante sostanzaAllergizzante)
        {
            StorableSostanzeAllergizzanti storableSostanzaAllergizzante = new StorableSostanzeAllergizzanti();
            storableSostanzaAllergizzante.id = sostanzaAllergizzante.id;
            storableSostanzaAllergizzante.nome = sostanzaAllergizzante.nome;
            return storableSostanzaAllergizzante;
        }
        public SostanzaAllergizzante TransformFromStorable(StorableSostanzeAllergizzanti sSostanzaAllergizzante)
        {
            SostanzaAllergizzante sostanzaAllergizzante = new SostanzaAllergizzante();
            sostanzaAllergizzante.id = sSostanzaAllergizzante.id;
            sostanzaAllergizzante.nome = sSostanzaAllergizzante.nome;
            return sostanzaAllergizzante;
        }

        /// <summary>
        /// There is no check on id or name, so a null name passes through as it is.
        /// </summary>
        public VmSostanzaAllergizzante TransformToViewModel(SostanzaAllergizzante sostanzaAllergizzante)
        {
            VmSostanzaAllergizzante vmSostanzaAllergizzante = new VmSostanzaAllergizzante();
            vmSostanzaAllergizzante.Id = sostanzaAllergizzante.id;
            vmSostanzaAllergizzante.Nome = sostanzaAllergizzante.nome;
            return vmSostanzaAllergizzante;
        }
    }
}
