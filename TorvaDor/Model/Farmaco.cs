/*
 * Holds one record of an id and twelve strings, with an equality check over eleven of the strings
 * that ignores id. This lets two instances with different keys but the same text be treated as the
 * same content.
 */
namespace TorvaDor.Model
{
    public class Farmaco
    {
        public Farmaco()
        {
        }

        public int id { get; set; }
        public string nome { get; set; }
        public string cosaContiene { get; set; }
        public string cosaE { get; set; }
        public string forma { get; set; }
        public string nonAssumereSe { get; set; }
        public string usatoPer { get; set; }
        public string controindicazioniEAvvertenze { get; set; }
        public string CAN { get; set; }
        public string glutine { get; set; }
        public string lattosio { get; set; }
        public string latte { get; set; }
        /// <summary>
        /// This field is left out of IsSemanticallyEquals, so records that differ only here compare
        /// as equal.
        /// </summary>
        public string nomeFarmacoInter { get; set; }

        /// <summary>
        /// All eleven strings from nome through latte must match exactly: ordinal, case-sensitive,
        /// with null equal only to null. Evaluation stops at the first mismatch. A null
        /// compareObject throws NullReferenceException.
        /// </summary>
        public bool IsSemanticallyEquals(Farmaco compareObject)
        {
            return
                this.nome == compareObject.nome &&
                this.cosaContiene == compareObject.cosaContiene &&
                this.cosaE == compareObject.cosaE &&
                this.forma == compareObject.forma &&
                this.nonAssumereSe == compareObject.nonAssumereSe &&
                this.usatoPer == compareObject.usatoPer &&
                this.controindicazioniEAvvertenze == compareObject.controindicazioniEAvvertenze &&
                this.CAN == compareObject.CAN &&
                this.glutine == compareObject.glutine &&
                this.lattosio == compareObject.lattosio &&
                this.latte == compareObject.latte;
        }
    }
}
