/*
 * Maps an ailment record between domain, stored and view forms; the record has an id and one
 * ailment name for each of ten countries. TransformToStorable and TransformFromStorable copy id
 * and all ten country fields one by one, so a round trip keeps the values only while both methods
 * list the same fields. TransformToViewModel takes a domain record and a Paesi value and returns a
 * new VmFarmaWorld holding the Italian name plus the name for the chosen country.
 */
using TorvaDor.Model;
using TorvaDor.Settings;
using TorvaDor.Storable;
using TorvaDor.ViewModel;

namespace TorvaDor.Transformer
{
    public class DisturboTransformer
    {
        public DisturboTransformer() { }

        /// <summary>
        /// One ailment name per country; the list must match TransformFromStorable and the switch
        /// in TransformToViewModel.
        /// </summary>
        public StorableDisturbo TransformToStorable(Disturbo disturbo)
        {
            StorableDisturbo storableDisturbo = new StorableDisturbo();
            // id is copied first and the country names follow in the same order that
            // TransformFromStorable uses, which makes a missing field easy to spot when comparing
            // the two methods.
            storableDisturbo.id = disturbo.id;

            storableDisturbo.disturboFr = disturbo.disturboFr;
            storableDisturbo.disturboGer = disturbo.disturboGer;
            storableDisturbo.disturboIta = disturbo.disturboIta;
            storableDisturbo.disturboUk = disturbo.disturboUk;
            storableDisturbo.disturboUsa = disturbo.disturboUsa;
            storableDisturbo.disturboSpa = disturbo.disturboSpa;
            storableDisturbo.disturboTur = disturbo.disturboTur;
            storableDisturbo.disturboCub = disturbo.disturboCub;
            storableDisturbo.disturboRus = disturbo.disturboRus;
            storableDisturbo.disturboRom = disturbo.disturboRom;

            return storableDisturbo;
        }

        public Disturbo TransformFromStorable(StorableDisturbo sDisturbo)
        {
            Disturbo disturbo = new Disturbo();
            disturbo.id = sDisturbo.id;

            disturbo.disturboFr = sDisturbo.disturboFr;
            disturbo.disturboGer = sDisturbo.disturboGer;
            disturbo.disturboIta = sDisturbo.disturboIta;
            disturbo.disturboUk = sDisturbo.disturboUk;
            disturbo.disturboUsa = sDisturbo.disturboUsa;
            disturbo.disturboSpa = sDisturbo.disturboSpa;
            disturbo.disturboTur = sDisturbo.disturboTur;
            disturbo.disturboCub = sDisturbo.disturboCub;
            disturbo.disturboRus = sDisturbo.disturboRus;
            disturbo.disturboRom = sDisturbo.disturboRom;

            return disturbo;
        }

        /// <summary>
        /// Fills only the ailment fields of VmFarmaWorld; the medicine and molecule names stay at
        /// their defaults.
        /// </summary>
        public VmFarmaWorld TransformToViewModel(Disturbo disturbo, Settings.Settings.Paesi paese)
        {
            VmFarmaWorld vmFarmaWorld = new VmFarmaWorld();
            // DisturboIta is set before the switch, so the Italian column is filled even when
            // paese matches no case.
            vmFarmaWorld.DisturboIta = disturbo.disturboIta;

            // A country with no case leaves DisturboEstero at its default.
            switch (paese)
            {
                // For Italia, DisturboIta and DisturboEstero both end up holding disturboIta.
                case Settings.Settings.Paesi.Italia:
                    vmFarmaWorld.DisturboEstero = disturbo.disturboIta;
                    break;
                case Settings.Settings.Paesi.Francia:
                    vmFarmaWorld.DisturboEstero = disturbo.disturboFr;
                    break;
                case Settings.Settings.Paesi.Germania:
                    vmFarmaWorld.DisturboEstero = disturbo.disturboGer;
                    break;
                case Settings.Settings.Paesi.Usa:
                    vmFarmaWorld.DisturboEstero = disturbo.disturboUsa;
                    break;
                // The enum names and the field suffixes differ (Gran_Bretagna reads the Uk field,
                // Spagna the Spa field), so each new country has to be matched by hand.
                case Settings.Settings.Paesi.Gran_Bretagna:
                    vmFarmaWorld.DisturboEstero = disturbo.disturboUk;
                    break;
                case Settings.Settings.Paesi.Spagna:
                    vmFarmaWorld.DisturboEstero = disturbo.disturboSpa;
                    break;
                case Settings.Settings.Paesi.Turchia:
                    vmFarmaWorld.DisturboEstero = disturbo.disturboTur;
                    break;
                case Settings.Settings.Paesi.Cuba:
                    vmFarmaWorld.DisturboEstero = disturbo.disturboCub;
                    break;
                case Settings.Settings.Paesi.Russia:
                    vmFarmaWorld.DisturboEstero = disturbo.disturboRus;
                    break;
                case Settings.Settings.Paesi.Romania:
                    vmFarmaWorld.DisturboEstero = disturbo.disturboRom;
                    break;
            }

            // The transformer keeps no state, and every call returns a new view model.
            return vmFarmaWorld;
        }
    }
}
