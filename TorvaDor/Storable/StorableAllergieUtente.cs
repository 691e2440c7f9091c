using global::SQLite.Net.Attributes;
using global::System;
using global::System.Collections.Generic;

namespace TorvaDor.Storable
{
    /// <summary>
    /// Rappresenta l'allergia dell'utente.
    /// </summary>
    [TableAttribute("AllergieUtente")]
    public class StorableAllergieUtente
    {
        /// <summary>
        /// SQLite.Net needs a public parameterless constructor to create an instance for each row
        /// it reads, so keep this constructor even though it is empty.
        /// </summary>
        public StorableAllergieUtente()
        {

        }

        /// <summary>
        /// Auto-increment del sequence number per nuovo record.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }

        /// <summary>
        /// Nome allergia
        /// </summary>
        [MaxLength(4096)]
        public string nome { get; set; }

        /// <summary>
        /// Compares by content only and ignores id, so a row already stored and a new unsaved one
        /// with the same nome count as equal.
        /// </summary>
        public Boolean IsSemanticallyEquals(StorableAllergieUtente compareObject)
        {
            // String == is ordinal and case-sensitive: "Polline" and "polline" differ. Two null
            // names are equal. A null compareObject throws NullReferenceException.
            return this.nome == compareObject.nome;
        }
    }
}
