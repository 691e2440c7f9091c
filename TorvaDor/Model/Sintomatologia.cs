/*
 * Record of id, nome and periodo.
 */
namespace TorvaDor.Model
{
    public class Sintomatologia
    {
        public Sintomatologia()
        {
        }

        public int id { get; set; }
        public string nome { get; set; }
        public string periodo { get; set; }

        /// <summary>
        /// Both strings must match exactly, so the same nome with another periodo is unequal; id is
        /// ignored.
        /// </summary>
        public bool IsSemanticallyEquals(Sintomatologia compareObject)
        {
            return this.nome == compareObject.nome &&
             this.periodo == compareObject.periodo;
        }
    }
}
