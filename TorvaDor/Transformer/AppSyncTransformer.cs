using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.ViewModel;

namespace TorvaDor.Transformer
{
    public class AppSyncTransformer
    {
        public AppSyncTransformer() { }

        /// <summary>
        /// Only id and syncStarter are mapped, between stored and domain forms.
        /// </summary>
        public StorableAppSync TransformToStorable(AppSync appStatus)
        {
            StorableAppSync storableAppSync = new StorableAppSync();
            storableAppSync.id = appStatus.id;
            storableAppSync.syncStarter = appStatus.syncStarter;

            return storableAppSync;
        }

        public AppSync TransformFromStorable(StorableAppSync sAppStatus)
        {
            AppSync appSync = new AppSync();
            appSync.id = sAppStatus.id;
            appSync.syncStarter = sAppStatus.syncStarter;

            return appSync;
        }
    }
}
