/*
 * Maps a drug record between three forms: the model Farmaco, the storable StorableFarmaco and the
 * view model VmMedicationDetail. The storage mappings copy every field one to one. Two of the view
 * mappings differ. TransformToViewModelDetail wraps three text fields in Italian sentences for
 * display, and TransformToViewModelBasic strips those sentences off again, so Basic expects the
 * output of Detail. TransformToViewModel copies the raw text with no wrapping.
 */
using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.ViewModel;
using System;

namespace TorvaDor.Transformer
{
    public class FarmacoTransformer
    {
        public FarmacoTransformer() { }

        /// <summary>
        /// Copies all thirteen fields, id and nomeFarmacoInter included, so TransformFromStorable
        /// on the result gives back the same values.
        /// </summary>
        public StorableFarmaco TransformToStorable(Farmaco farmaco)
        {
            StorableFarmaco storableFarmaco = new StorableFarmaco();
            storableFarmaco.id = farmaco.id;
            storableFarmaco.nome = farmaco.nome;
            storableFarmaco.cosaContiene = farmaco.cosaContiene;
            storableFarmaco.cosaE = farmaco.cosaE;
            storableFarmaco.forma = farmaco.forma;
            storableFarmaco.nonAssumereSe = farmaco.nonAssumereSe;
            storableFarmaco.usatoPer = farmaco.usatoPer;
            storableFarmaco.controindicazioniEAvvertenze = farmaco.controindicazioniEAvvertenze;
            storableFarmaco.CAN = farmaco.CAN;
            storableFarmaco.glutine = farmaco.glutine;
            storableFarmaco.lattosio = farmaco.lattosio;
            storableFarmaco.latte = farmaco.latte;
            storableFarmaco.nomeFarmacoInter = farmaco.nomeFarmacoInter;

            return storableFarmaco;
        }

        public Farmaco TransformFromStorable(StorableFarmaco sFarmaco)
        {
            Farmaco farmaco = new Farmaco();

            farmaco.id = sFarmaco.id;
            farmaco.nome = sFarmaco.nome;
            farmaco.cosaContiene = sFarmaco.cosaContiene;
            farmaco.cosaE = sFarmaco.cosaE;
            farmaco.forma = sFarmaco.forma;
            farmaco.nonAssumereSe = sFarmaco.nonAssumereSe;
            farmaco.usatoPer = sFarmaco.usatoPer;
            farmaco.controindicazioniEAvvertenze = sFarmaco.controindicazioniEAvvertenze;
            farmaco.CAN = sFarmaco.CAN;
            farmaco.glutine = sFarmaco.glutine;
            farmaco.lattosio = sFarmaco.lattosio;
            farmaco.latte = sFarmaco.latte;
            farmaco.nomeFarmacoInter = sFarmaco.nomeFarmacoInter;

            return farmaco;
        }

        /// <summary>
        /// nomeFarmacoInter is not read and stays unset on the new Farmaco. The text fields are
        /// copied as they are, so any sentence wrapping added by TransformToViewModelDetail is kept
        /// unless TransformToViewModelBasic runs first.
        /// </summary>
        public Farmaco TransformFromViewModel(VmMedicationDetail vmFarmaco)
        {
            Farmaco farmaco = new Farmaco();

            farmaco.id = vmFarmaco.Id;
            farmaco.nome = vmFarmaco.Nome;
            farmaco.cosaContiene = vmFarmaco.CosaContiene;
            farmaco.cosaE = vmFarmaco.CosaE;
            farmaco.forma = vmFarmaco.Forma;
            farmaco.nonAssumereSe = vmFarmaco.NonAssumereSe;
            farmaco.usatoPer = vmFarmaco.UsatoPer;
            farmaco.controindicazioniEAvvertenze = vmFarmaco.ControindicazioniEAvvertenze;
            farmaco.CAN = vmFarmaco.CAN;
            farmaco.glutine = vmFarmaco.Glutine;
            farmaco.lattosio = vmFarmaco.Lattosio;
            farmaco.latte = vmFarmaco.Latte;

            return farmaco;
        }

        public VmMedicationDetail TransformToViewModelDetail(Farmaco farmaco)
        {
            VmMedicationDetail vmMedicationDetail = new VmMedicationDetail();
            vmMedicationDetail.Id = farmaco.id;
            vmMedicationDetail.Nome = farmaco.nome;
            vmMedicationDetail.CosaContiene = farmaco.cosaContiene;
            // Builds one sentence from three fields, and null parts join in as empty text.
            // Example: cosaE "X", cosaContiene "Y" and forma "Z" give "E' un farmaco X che
            // contiene Y. E' disponibile in Z". CosaContiene and Forma keep their raw values, and
            // TransformToViewModelBasic needs them to undo this.
            vmMedicationDetail.CosaE = "E' un farmaco " + farmaco.cosaE + " che contiene " + farmaco.cosaContiene + ". E' disponibile in " + farmaco.forma;
            vmMedicationDetail.Forma = farmaco.forma;
            // Only a fixed prefix is added here and to UsatoPer below; the warnings, the flags and
            // id pass through unchanged.
            vmMedicationDetail.NonAssumereSe = "Sei allergico al contenuto " + farmaco.nonAssumereSe;
            vmMedicationDetail.UsatoPer = "E' utile " + farmaco.usatoPer;
            vmMedicationDetail.ControindicazioniEAvvertenze = farmaco.controindicazioniEAvvertenze;
            vmMedicationDetail.CAN = farmaco.CAN;
            vmMedicationDetail.Glutine = farmaco.glutine;
            vmMedicationDetail.Lattosio = farmaco.lattosio;
            vmMedicationDetail.Latte = farmaco.latte;

            return vmMedicationDetail;
        }

        /// <summary>
        /// Reverses TransformToViewModelDetail on a view model. CosaE, NonAssumereSe and UsatoPer
        /// must be non-null, or Replace throws.
        /// </summary>
        public VmMedicationDetail TransformToViewModelBasic(VmMedicationDetail farmaco)
        {
            VmMedicationDetail vmMedicationDetail = new VmMedicationDetail();
            vmMedicationDetail.Id = farmaco.Id;
            vmMedicationDetail.Nome = farmaco.Nome;
            vmMedicationDetail.CosaContiene = farmaco.CosaContiene;
            // Each Replace removes every match, not only a leading one. Tracing the example:
            // removing "E' un farmaco " leaves "X che contiene Y. E' disponibile in Z". Removing "
            // che contiene Y" leaves "X. E' disponibile in Z", and removing ". E' disponibile in
            // Z" leaves "X". If CosaContiene or Forma differ from the values used to build the
            // sentence, those pieces stay in.
            vmMedicationDetail.CosaE = farmaco.CosaE.Replace("E' un farmaco ", string.Empty).Replace(" che contiene " + farmaco.CosaContiene, string.Empty).Replace(". E' disponibile in " + farmaco.Forma, string.Empty);
            vmMedicationDetail.Forma = farmaco.Forma;
            vmMedicationDetail.NonAssumereSe = farmaco.NonAssumereSe.Replace("Sei allergico al contenuto ", string.Empty);
            vmMedicationDetail.UsatoPer = farmaco.UsatoPer.Replace("E' utile ", string.Empty);
            vmMedicationDetail.ControindicazioniEAvvertenze = farmaco.ControindicazioniEAvvertenze;
            vmMedicationDetail.CAN = farmaco.CAN;
            vmMedicationDetail.Glutine = farmaco.Glutine;
            vmMedicationDetail.Lattosio = farmaco.Lattosio;
            vmMedicationDetail.Latte = farmaco.Latte;

            return vmMedicationDetail;
        }

        /// <summary>
        /// Copies the raw text with no sentence wrapping; FarmaciCollectionTransformer uses this
        /// form for list entries. nomeFarmacoInter is not carried over.
        /// </summary>
        public VmMedicationDetail TransformToViewModel(Farmaco farmaco)
        {
            VmMedicationDetail vmMedicationDetail = new VmMedicationDetail();
            vmMedicationDetail.Id = farmaco.id;
            vmMedicationDetail.Nome = farmaco.nome;
            vmMedicationDetail.CosaContiene = farmaco.cosaContiene;
            vmMedicationDetail.CosaE = farmaco.cosaE;
            vmMedicationDetail.Forma = farmaco.forma;
            vmMedicationDetail.NonAssumereSe = farmaco.nonAssumereSe;
            vmMedicationDetail.UsatoPer = farmaco.usatoPer;
            vmMedicationDetail.ControindicazioniEAvvertenze = farmaco.controindicazioniEAvvertenze;
            vmMedicationDetail.CAN = farmaco.CAN;
            vmMedicationDetail.Glutine = farmaco.glutine;
            vmMedicationDetail.Lattosio = farmaco.lattosio;
            vmMedicationDetail.Latte = farmaco.latte;

            return vmMedicationDetail;
        }
    }
}
