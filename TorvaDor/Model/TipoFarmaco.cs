/*
 * Record of id and nome; equality compares nome only, case-sensitively, ignoring id.
 */
namespace TorvaDor.Model
{
    public class TipoFarmaco
    {
        public TipoFarmaco() { }

        public int id { get; set; }
        public string nome { get; set; }

        public bool IsSemanticallyEquals(TipoFarmaco compareObject)
        {
            return nome == compareObject.nome;
        }
    }
}
