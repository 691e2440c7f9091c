/*
 * Record of id and nome, with an equality check that can match two rows under different ids.
 */
namespace TorvaDor.Model
{
    public class SostanzaAllergizzante
    {
        
        public SostanzaAllergizzante()
        {
        }

        public int id { get; set; }
        public string nome { get; set; }

        /// <summary>
        /// Compares only nome, ordinally, so rows with different ids but the same name are equal.
        /// </summary>
        public bool IsSemanticallyEquals(SostanzaAllergizzante compareObject)
        {
            return this.nome == compareObject.nome;
        }
    }
}
