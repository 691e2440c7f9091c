/*
 * Record of id, nome and funzione.
 */
namespace TorvaDor.Model
{
    public class Molecola
    {
        public Molecola()
        {
        }

        public int id { get; set; }
        public string nome { get; set; }
        public string funzione { get; set; }

        /// <summary>
        /// Both strings must match exactly; id is ignored, and a null argument throws.
        /// </summary>
        public bool IsSemanticallyEquals(Molecola compareObject)
        {
            return this.nome == compareObject.nome &&
             this.funzione == compareObject.funzione;
        }
    }
}
