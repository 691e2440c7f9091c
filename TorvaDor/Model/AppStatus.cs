/*
 * Status record whose equality check compares its three strings and ignores id.
 */
namespace TorvaDor.Model
{
    public class AppStatus
    {
        public AppStatus() { }

        public int id { get; set; } 
        public string data { get; set; }
        public string versione { get; set; }
        public string dettaglio { get; set; }

        /// <summary>
        /// Strings match ordinally and case-sensitively, two nulls count as equal, and a null
        /// argument throws.
        /// </summary>
        public bool IsSemanticallyEquals(AppStatus compareObject)
        {
            return
                this.data == compareObject.data &&
                this.versione == compareObject.versione &&
                this.dettaglio == compareObject.dettaglio;
        }
    }
}
