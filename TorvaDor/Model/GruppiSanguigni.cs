/*
 * Record of id and one string; IsSemanticallyEquals compares only gruppo, ordinally, and throws on
 * a null argument.
 */
namespace TorvaDor.Model
{
    public class GruppiSanguigni
    {
        public GruppiSanguigni()
        {
        }

        public int id { get; set; }
        public string gruppo { get; set; }

        public bool IsSemanticallyEquals(GruppiSanguigni compareObject)
        {
            return gruppo == compareObject.gruppo;
        }
    }
}
