/*
 * Converts a favourite medicine entry between view, domain and stored forms, carrying the medicine
 * name, cosaE and cosaContiene each way. The id moves only from the stored form to the domain form
 * and on to the view. Converting from the view or to the stored form leaves id unset.
 */
using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.ViewModel;

namespace TorvaDor.Transformer
{
    public class PreferitiTransformer
    {
        public PreferitiTransformer() { }

        /// <summary>
        /// No id is taken from the view; the result keeps the default id.
        /// </summary>
        public Preferito TransformFromViewModel(VmPreferito vmPreferito)
        {
            Preferito preferito = new Preferito();

            preferito.nomeFarmaco = vmPreferito.NomeFarmaco;
            preferito.cosaE = vmPreferito.CosaE;
            preferito.cosaContiene = vmPreferito.CosaContiene;

            return preferito;
        }

        /// <summary>
        /// id is not set on the storable favourite, although TransformFromStorable reads it.
        /// </summary>
        public StorablePreferiti TransformToStorable(Preferito preferito)
        {
            StorablePreferiti storablePreferito = new StorablePreferiti();
            storablePreferito.nomeFarmaco = preferito.nomeFarmaco;
            storablePreferito.cosaE = preferito.cosaE;
            storablePreferito.cosaContiene = preferito.cosaContiene;

            return storablePreferito;
        }

        public Preferito TransformFromStorable(StorablePreferiti sPreferiti)
        {
            Preferito preferito = new Preferito();
            // This is the only place a domain id gets a value, so a favourite built from the view
            // carries a real id only once it has been read back from its stored form.
            preferito.id = sPreferiti.id;
            preferito.nomeFarmaco = sPreferiti.nomeFarmaco;
            preferito.cosaE = sPreferiti.cosaE;
            preferito.cosaContiene = sPreferiti.cosaContiene;

            return preferito;
        }

        public VmPreferito TransformToViewModel(Preferito preferito)
        {
            VmPreferito vmPreferito = new VmPreferito();
            // Id comes from the domain object, so a Preferito built by TransformFromViewModel
            // reaches the view with its default id.
            vmPreferito.Id = preferito.id;
            vmPreferito.NomeFarmaco = preferito.nomeFarmaco;
            vmPreferito.CosaE = preferito.cosaE;
            vmPreferito.CosaContiene = preferito.cosaContiene;

            return vmPreferito;
        }

        

    }
}
