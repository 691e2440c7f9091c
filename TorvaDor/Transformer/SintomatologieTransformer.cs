/*
 * Copies a symptom entry, made of id, name and periodo, between view-model, model and storable
 * forms. Each of the four mappings builds a new object and copies all three fields, id included. A
 * value taken from the view to storage and back therefore keeps its id.
 */
using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.ViewModel;

namespace TorvaDor.Transformer
{
    public class SintomatologieTransformer
    {
        public SintomatologieTransformer() { }

        /// <summary>
        /// Fields are assigned as they are, with no checks, so empty or null values from the view
        /// pass through unchanged.
        /// </summary>
        public Sintomatologia TransformFromViewModel(VmSintomatologia vmSintomatologia)
        {
            Sintomatologia sintomatologia = new Sintomatologia();

            sintomatologia.id = vmSintomatologia.Id;
            sintomatologia.nome = vmSintomatologia.Nome;
            sintomatologia.periodo = vmSintomatologia.Periodo;

            return sintomatologia;
        }
        /// <summary>
        /// The storable type name is plural, StorableSintomatologie, while the model is singular;
        /// one call still maps a single entry.
        /// </summary>
        public StorableSintomatologie TransformToStorable(Sintomatologia sintomatologia)
        {
            StorableSintomatologie storableSintomatologia = new StorableSintomatologie();
            storableSintomatologia.id = sintomatologia.id;
            storableSintomatologia.nome = sintomatologia.nome;
            storableSintomatologia.periodo = sintomatologia.periodo;

            return storableSintomatologia;
        }

        public Sintomatologia TransformFromStorable(StorableSintomatologie sSintomatologia)
        {
            Sintomatologia sintomatologia = new Sintomatologia();
            sintomatologia.id = sSintomatologia.id;
            sintomatologia.nome = sSintomatologia.nome;
            sintomatologia.periodo = sSintomatologia.periodo;

            return sintomatologia;
        }

        public VmSintomatologia TransformToViewModel(Sintomatologia sintomatologia)
        {
            VmSintomatologia vmSintomatologia = new VmSintomatologia();
            vmSintomatologia.Id = sintomatologia.id;
            vmSintomatologia.Nome = sintomatologia.nome;
            vmSintomatologia.Periodo = sintomatologia.periodo;

            return vmSintomatologia;
        }
    }
}
