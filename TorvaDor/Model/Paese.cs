/*
 * Record of id, two strings and a flag.
 */
namespace TorvaDor.Model
{
    public class Paese
    {
        public Paese() { }

        public int id { get; set; }
        public string nome { get; set; }
        public string prefix { get; set; }
        public bool isActive { get; set; }

        /// <summary>
        /// Requires nome, prefix and isActive to match while ignoring id, so toggling isActive
        /// alone makes otherwise identical records unequal.
        /// </summary>
        public bool IsSemanticallyEquals(Paese compareObject)
        {
            return
                this.nome == compareObject.nome &&
                this.prefix == compareObject.prefix &&
                this.isActive == compareObject.isActive;
        }
    }
}
