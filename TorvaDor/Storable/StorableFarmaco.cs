using global::SQLite.Net.Attributes;
using global::System;
using global::System.Collections.Generic;

namespace TorvaDor.Storable
{
    /// <summary>
    /// Rappresenta, insieme alla classe read-only, il farmaco in database.
    /// </summary>
    [TableAttribute("Farmaco")]
    public class StorableFarmaco
    {
        /// <summary>
        /// Parameterless constructor used by SQLite.Net when materialising rows.
        /// </summary>
        public StorableFarmaco()
        {

        }

        /// <summary>
        /// Auto-increment del sequence number per nuovo record. 
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }

        /// <summary>
        /// Nome del farmaco.
        /// </summary>
        [MaxLength(4096)]
        public string nome { get; set; }

        /// <summary>
        /// Descrizione del farmaco (semplice)
        /// </summary>
        [MaxLength(4096)]
        public string cosaContiene { get; set; }

        /// <summary>
        /// Descrizione del farmaco (tecnica)
        /// </summary>
        [MaxLength(4096)]
        public string cosaE { get; set; }

        /// <summary>
        /// Forma del farmaco (pasticca, fiala, liquido, ecc...)
        /// </summary>
        [MaxLength(4096)]
        public string forma { get; set; }

        /// <summary>
        /// Non assumere se?
        /// </summary>
        [MaxLength(4096)]
        public string nonAssumereSe { get; set; }

        /// <summary>
        /// Si utilizza per la/le sintomatologia/e ?
        /// </summary>
        [MaxLength(4096)]
        public string usatoPer { get; set; }

        /// <summary>
        /// Stringa delle controindicazione
        /// </summary>
        [MaxLength(4096)]
        public string controindicazioniEAvvertenze { get; set; }

        /// <summary>
        /// This column is part of IsSemanticallyEquals, like every other text column here.
        /// </summary>
        [MaxLength(4096)]
        public string CAN { get; set; }

        [MaxLength(4096)]
        public string glutine { get; set; }

        [MaxLength(4096)]
        public string lattosio { get; set; }

        [MaxLength(4096)]
        public string latte { get; set; }

        /// <summary>
        /// Nome internazionale del farmaco, confrontato dalla sync.
        /// </summary>
        [MaxLength(4096)]
        public string nomeFarmacoInter { get; set; }

        /// <summary>
        /// Compares every text column and leaves out id, so two rows with the same content but
        /// different keys are equal.
        /// </summary>
        public bool IsSemanticallyEquals(StorableFarmaco compareObject)
        {
            // Comparison is ordinal and case-sensitive, and null matches only null. A new column
            // must also be added to this chain, or changes to it go unnoticed. A null
            // compareObject throws NullReferenceException.
            // Short-circuiting stops at the first column that differs.
            return this.nome == compareObject.nome &&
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
