/*
 * Turns a list of drug models into one VmMedications by running each through
 * FarmacoTransformer.TransformToViewModel, keeping the list order.
 */
using TorvaDor.Model;
using TorvaDor.ViewModel;
using System.Collections.Generic;


namespace TorvaDor.Transformer
{
    public class FarmaciCollectionTransformer
    {
        public FarmaciCollectionTransformer() { }

       
        public VmMedications TransformToViewModel(List<Farmaco> farmaci)
        {
            VmMedications vmMedications = new VmMedications();
            FarmacoTransformer farmacoTransformer = new FarmacoTransformer();
            // An empty list gives an empty result, and a null list makes foreach throw.
            foreach (Farmaco farmaco in farmaci)
            {
                vmMedications.Medications.Add(farmacoTransformer.TransformToViewModel(farmaco));
            }

            return vmMedications;
        }

    }
}
