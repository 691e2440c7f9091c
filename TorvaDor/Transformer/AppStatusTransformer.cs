/*
 * Copies an app status record field by field between its model form and its storable form, in both
 * directions, without converting any value.
 */
using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.ViewModel;

namespace TorvaDor.Transformer
{
    public class AppStatusTransformer
    {
        public AppStatusTransformer() { }

        /// <summary>
        /// All four fields are copied, id included, so passing a record through both methods gives
        /// back the same values.
        /// </summary>
        public StorableAppStatus TransformToStorable(AppStatus appStatus)
        {
            StorableAppStatus storableAppStatus = new StorableAppStatus();
            storableAppStatus.id = appStatus.id;
            storableAppStatus.data = appStatus.data;
            storableAppStatus.versione = appStatus.versione;
            storableAppStatus.dettaglio = appStatus.dettaglio;

            return storableAppStatus;
        }

        public AppStatus TransformFromStorable(StorableAppStatus sAppStatus)
        {
            AppStatus appStatus = new AppStatus();
            appStatus.id = sAppStatus.id;
            appStatus.data = sAppStatus.data;
            appStatus.dettaglio = sAppStatus.dettaglio;
            appStatus.versione = sAppStatus.versione;

            return appStatus;
        }
    }
}
