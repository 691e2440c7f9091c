/*
 * Moves a note about a drug, holding the drug name, the note text and its cosaE and cosaContiene
 * values, across view-model, model and storable forms. The id is handled unevenly. The two
 * mappings toward storage leave it unset, and the two mappings back toward the view copy it.
 */
using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.ViewModel;

namespace TorvaDor.Transformer
{
    public class NotaTransformer
    {
        public NotaTransformer() { }

        /// <summary>
        /// id is not read from vmNote, so the returned Nota carries no id from the view.
        /// </summary>
        public Nota TransformFromViewModel(VmNote vmNote)
        {
            Nota nota = new Nota();

            nota.nomeFarmaco = vmNote.NomeFarmaco;
            nota.nota = vmNote.Nota;
            nota.cosaE = vmNote.CosaE;
            nota.cosaContiene = vmNote.CosaContiene;

            return nota;
        }

        public StorableNota TransformToStorable(Nota nota)
        {
            StorableNota storableNota = new StorableNota();
            storableNota.nomeFarmaco = nota.nomeFarmaco;
            storableNota.nota = nota.nota;
            storableNota.cosaE = nota.cosaE;
            storableNota.cosaContiene = nota.cosaContiene;

            return storableNota;
        }

        /// <summary>
        /// Copies id as well, so the view model that TransformToViewModel builds next gets the
        /// stored id.
        /// </summary>
        public Nota TransformFromStorable(StorableNota sNota)
        {
            Nota nota = new Nota();
            nota.id = sNota.id;
            nota.nomeFarmaco = sNota.nomeFarmaco;
            nota.nota = sNota.nota;
            nota.cosaE = sNota.cosaE;
            nota.cosaContiene = sNota.cosaContiene;

            return nota;
        }

        public VmNote TransformToViewModel(Nota nota)
        {
            VmNote vmNote = new VmNote();
            vmNote.Id = nota.id;
            vmNote.NomeFarmaco = nota.nomeFarmaco;
            vmNote.Nota = nota.nota;
            vmNote.CosaE = nota.cosaE;
            vmNote.CosaContiene = nota.cosaContiene;

            return vmNote;
        }
    }
}
