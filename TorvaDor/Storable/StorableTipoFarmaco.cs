using global::SQLite.Net.Attributes;
using global::System;
using global::System.Collections.Generic;

namespace TorvaDor.Storable
{
    /// <summary>
    /// Tabella contenenti tutti i tipi di farmaco. In origine nel foglio elettronico molecole veniva indicato
    /// anche il tipo del farmaco.
    /// </summary>
    [TableAttribute("TipiFarmaco")]
    public class StorableTipoFarmaco
    {
        /// <summary>
        /// Required by SQLite.Net to create an instance for each row.
        /// </summary>
        public StorableTipoFarmaco()
        {

        }

        /// <summary>
        /// Auto-increment del sequence number per nuovo record.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }

        /// <summary>
        /// Nome del tipo farmaco
        /// </summary>
        [MaxLength(4096)]
        public string nome { get; set; }

        /// <summary>
        /// Equality uses nome alone and ignores id. It is ordinal and case-sensitive, and a null
        /// argument throws NullReferenceException.
        /// </summary>
        public Boolean IsSemanticallyEquals(StorableTipoFarmaco compareObject)
        {
            return this.nome == compareObject.nome;
        }
    }
}
