/*
 * Plain data row of ailment names, one string per country column, with a content comparison
 * between two such rows.
 */
namespace TorvaDor.Model
{
    /// <summary>
    /// One row holds the name of an ailment in each country column.
    /// </summary>
    public class Disturbo
    {

        /// <summary>
        /// Leaves every string null and id zero, so values must be assigned through the setters
        /// afterwards.
        /// </summary>
        public Disturbo() { }

        public int id { get; set; }
        public string disturboIta { get; set; }
        public string disturboUsa { get; set; }
        public string disturboGer { get; set; }
        public string disturboUk { get; set; }
        public string disturboFr { get; set; }
        public string disturboSpa { get; set; }
        public string disturboTur { get; set; }
        public string disturboCub { get; set; }
        public string disturboRus { get; set; }
        public string disturboRom { get; set; }

        /// <summary>
        /// Every translation is compared. id is ignored; a null argument throws.
        /// </summary>
        public bool IsSemanticallyEquals(Disturbo compareObject)
        {
            // String == is ordinal and case-sensitive and stops at the first differing column; two
            // null columns match, so two freshly constructed rows compare equal, while null
            // against an empty string does not.
            return
            this.disturboIta == compareObject.disturboIta &&
            this.disturboUsa == compareObject.disturboUsa &&
            this.disturboGer == compareObject.disturboGer &&
            this.disturboUk == compareObject.disturboUk &&
            this.disturboFr == compareObject.disturboFr &&
            this.disturboSpa == compareObject.disturboSpa &&
            this.disturboTur == compareObject.disturboTur &&
            this.disturboRom == compareObject.disturboRom &&
            this.disturboCub == compareObject.disturboCub &&
            this.disturboRus == compareObject.disturboRus;
        }
    }
}
