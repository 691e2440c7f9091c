/*
 * Record of id and one string; equality ignores id and compares only that string.
 */
namespace TorvaDor.Model
{
    public class AppSync
    {
        public AppSync()
        {
        }

        public int id { get; set; }
        public string syncStarter { get; set; }

        public bool IsSemanticallyEquals(AppSync compareObject)
        {
            return syncStarter == compareObject.syncStarter;
        }
    }
}
