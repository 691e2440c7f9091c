/*
 * Copies an AppSync record between its domain form and its stored form. Each direction builds a
 * fresh object and sets only id and syncStarter on it.
 */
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
        public StorableAppSync TransformToStorable(AppSync appSync)
        {
            // The argument is read with no null check, so a null input throws on the first field
            // access.
            StorableAppSync storableAppSync = new StorableAppSync();
            storableAppSync.id = appSync.id;
            storableAppSync.syncStarter = appSync.syncStarter;

            return storableAppSync;
        }

        public AppSync TransformFromStorable(StorableAppSync sAppSync)
        {
            AppSync appSync = new AppSync();
            appSync.id = sAppSync.id;
            appSync.syncStarter = sAppSync.syncStarter;

            return appSync;
        }
    }
}
