/*
 * Maps a medicine record between domain, stored and view forms; the record carries an id, a guid,
 * and a medicine name and a molecule name for each of ten countries. The storable conversions copy
 * every field one to one, so a record converted to storage and back with TransformFromStorable has
 * the same values. TransformToViewModel builds a VmFarmaWorld for a single country chosen by a
 * Paesi value: the switch fills the foreign pair next to the Italian pair. The result has the same
 * type as the output of DisturboTransformer.TransformToViewModel, which fills the ailment fields
 * instead.
 */
using TorvaDor.Model;
using TorvaDor.Settings;
using TorvaDor.Storable;
using TorvaDor.ViewModel;

namespace TorvaDor.Transformer
{
    public class FarmaWorldTransformer
    {
        public FarmaWorldTransformer() { }

        /// <summary>
        /// Each country has a medicine name and a molecule name; a new country needs a pair here,
        /// in TransformFromStorable and in TransformToViewModel.
        /// </summary>
        public StorableFarmaWorld TransformToStorable(FarmaWorld farmaWorld)
        {
            StorableFarmaWorld storableFarmaWorld = new StorableFarmaWorld();
            // id and guid are two separate identifiers and both are copied. guid sits between the
            // German and Italian pairs, but it belongs to the whole record and not to one country.
            storableFarmaWorld.id = farmaWorld.id;

            storableFarmaWorld.nomeFarmacoFr = farmaWorld.nomeFarmacoFr;
            storableFarmaWorld.nomeMolecolaFr = farmaWorld.nomeMolecolaFr;

            storableFarmaWorld.nomeFarmacoGer = farmaWorld.nomeFarmacoGer;
            storableFarmaWorld.nomeMolecolaGer = farmaWorld.nomeMolecolaGer;

            storableFarmaWorld.guid = farmaWorld.guid;
            storableFarmaWorld.nomeFarmacoIta = farmaWorld.nomeFarmacoIta;
            storableFarmaWorld.nomeMolecolaIta = farmaWorld.nomeMolecolaIta;

            storableFarmaWorld.nomeFarmacoUk = farmaWorld.nomeFarmacoUk;
            storableFarmaWorld.nomeMolecolaUk = farmaWorld.nomeMolecolaUk;

            storableFarmaWorld.nomeFarmacoUsa = farmaWorld.nomeFarmacoUsa;
            storableFarmaWorld.nomeMolecolaUsa = farmaWorld.nomeMolecolaUsa;

            storableFarmaWorld.nomeFarmacoRom = farmaWorld.nomeFarmacoRom;
            storableFarmaWorld.nomeMolecolaRom = farmaWorld.nomeMolecolaRom;

            storableFarmaWorld.nomeFarmacoRus = farmaWorld.nomeFarmacoRus;
            storableFarmaWorld.nomeMolecolaRus = farmaWorld.nomeMolecolaRus;

            storableFarmaWorld.nomeFarmacoCub = farmaWorld.nomeFarmacoCub;
            storableFarmaWorld.nomeMolecolaCub = farmaWorld.nomeMolecolaCub;

            // Spain uses the suffix Sp here, while DisturboTransformer uses Spa, so a search by
            // suffix across the transformers finds only one of them.
            storableFarmaWorld.nomeFarmacoSp = farmaWorld.nomeFarmacoSp;
            storableFarmaWorld.nomeMolecolaSp = farmaWorld.nomeMolecolaSp;

            storableFarmaWorld.nomeFarmacoTur = farmaWorld.nomeFarmacoTur;
            storableFarmaWorld.nomeMolecolaTur = farmaWorld.nomeMolecolaTur;

            return storableFarmaWorld;
        }

        public FarmaWorld TransformFromStorable(StorableFarmaWorld sFarmaWorld)
        {
            // The object starts empty and is then filled, so any FarmaWorld field not listed below
            // keeps its default value.
            FarmaWorld farmaWorld = new FarmaWorld();
            farmaWorld.id = sFarmaWorld.id;

            farmaWorld.nomeFarmacoFr = sFarmaWorld.nomeFarmacoFr;
            farmaWorld.nomeMolecolaFr = sFarmaWorld.nomeMolecolaFr;

            farmaWorld.nomeFarmacoGer = sFarmaWorld.nomeFarmacoGer;
            farmaWorld.nomeMolecolaGer = sFarmaWorld.nomeMolecolaGer;

            farmaWorld.guid = sFarmaWorld.guid;
            farmaWorld.nomeFarmacoIta = sFarmaWorld.nomeFarmacoIta;
            farmaWorld.nomeMolecolaIta = sFarmaWorld.nomeMolecolaIta;

            farmaWorld.nomeFarmacoUk = sFarmaWorld.nomeFarmacoUk;
            farmaWorld.nomeMolecolaUk = sFarmaWorld.nomeMolecolaUk;

            farmaWorld.nomeFarmacoUsa = sFarmaWorld.nomeFarmacoUsa;
            farmaWorld.nomeMolecolaUsa = sFarmaWorld.nomeMolecolaUsa;

            farmaWorld.nomeFarmacoRom = sFarmaWorld.nomeFarmacoRom;
            farmaWorld.nomeMolecolaRom = sFarmaWorld.nomeMolecolaRom;

            farmaWorld.nomeFarmacoRus = sFarmaWorld.nomeFarmacoRus;
            farmaWorld.nomeMolecolaRus = sFarmaWorld.nomeMolecolaRus;

            farmaWorld.nomeFarmacoCub = sFarmaWorld.nomeFarmacoCub;
            farmaWorld.nomeMolecolaCub = sFarmaWorld.nomeMolecolaCub;

            farmaWorld.nomeFarmacoSp = sFarmaWorld.nomeFarmacoSp;
            farmaWorld.nomeMolecolaSp = sFarmaWorld.nomeMolecolaSp;

            farmaWorld.nomeFarmacoTur = sFarmaWorld.nomeFarmacoTur;
            farmaWorld.nomeMolecolaTur = sFarmaWorld.nomeMolecolaTur;

            return farmaWorld;
        }

        /// <summary>
        /// The Italian names are always set; the foreign pair follows paese. A value with no case
        /// leaves the foreign names at their defaults.
        /// </summary>
        public VmFarmaWorld TransformToViewModel(FarmaWorld farmaWorld, Settings.Settings.Paesi paese)
        {
            VmFarmaWorld vmFarmaWorld = new VmFarmaWorld();
            vmFarmaWorld.NomeFarmacoIta = farmaWorld.nomeFarmacoIta;
            vmFarmaWorld.NomeMolecolaIta = farmaWorld.nomeMolecolaIta;

            switch (paese)
            {
                case Settings.Settings.Paesi.Italia:
                    // Italia shows the Italian names on both sides.
                    vmFarmaWorld.NomeFarmacoEstero = farmaWorld.nomeFarmacoIta;
                    vmFarmaWorld.NomeMolecolaEstero = farmaWorld.nomeMolecolaIta;
                    break;
                // For paese Francia, the Italian slots get nomeFarmacoIta and nomeMolecolaIta and
                // the foreign slots get nomeFarmacoFr and nomeMolecolaFr. Both names of a pair
                // always come from the same country.
                case Settings.Settings.Paesi.Francia:
                    vmFarmaWorld.NomeFarmacoEstero = farmaWorld.nomeFarmacoFr;
                    vmFarmaWorld.NomeMolecolaEstero = farmaWorld.nomeMolecolaFr;
                    break;
                case Settings.Settings.Paesi.Germania:
                    vmFarmaWorld.NomeFarmacoEstero = farmaWorld.nomeFarmacoGer;
                    vmFarmaWorld.NomeMolecolaEstero = farmaWorld.nomeMolecolaGer;
                    break;
                case Settings.Settings.Paesi.Usa:
                    vmFarmaWorld.NomeFarmacoEstero = farmaWorld.nomeFarmacoUsa;
                    vmFarmaWorld.NomeMolecolaEstero = farmaWorld.nomeMolecolaUsa;
                    break;
                // Gran_Bretagna reads the Uk pair, so the enum name does not match the field
                // suffix.
                case Settings.Settings.Paesi.Gran_Bretagna:
                    vmFarmaWorld.NomeFarmacoEstero = farmaWorld.nomeFarmacoUk;
                    vmFarmaWorld.NomeMolecolaEstero = farmaWorld.nomeMolecolaUk;
                    break;
                case Settings.Settings.Paesi.Cuba:
                    vmFarmaWorld.NomeFarmacoEstero = farmaWorld.nomeFarmacoCub;
                    vmFarmaWorld.NomeMolecolaEstero = farmaWorld.nomeMolecolaCub;
                    break;
                case Settings.Settings.Paesi.Romania:
                    vmFarmaWorld.NomeFarmacoEstero = farmaWorld.nomeFarmacoRom;
                    vmFarmaWorld.NomeMolecolaEstero = farmaWorld.nomeMolecolaRom;
                    break;
                case Settings.Settings.Paesi.Russia:
                    vmFarmaWorld.NomeFarmacoEstero = farmaWorld.nomeFarmacoRus;
                    vmFarmaWorld.NomeMolecolaEstero = farmaWorld.nomeMolecolaRus;
                    break;
                // Spagna reads the Sp pair, unlike the Spa suffix that DisturboTransformer uses
                // for the same country.
                case Settings.Settings.Paesi.Spagna:
                    vmFarmaWorld.NomeFarmacoEstero = farmaWorld.nomeFarmacoSp;
                    vmFarmaWorld.NomeMolecolaEstero = farmaWorld.nomeMolecolaSp;
                    break;
                case Settings.Settings.Paesi.Turchia:
                    vmFarmaWorld.NomeFarmacoEstero = farmaWorld.nomeFarmacoTur;
                    vmFarmaWorld.NomeMolecolaEstero = farmaWorld.nomeMolecolaTur;
                    break;
            }

            // Only the name fields are set here. The ailment fields of this VmFarmaWorld stay at
            // their defaults, because DisturboTransformer fills those in a separate VmFarmaWorld
            // of its own.
            return vmFarmaWorld;
        }
    }
}
