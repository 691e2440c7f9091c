using global::SQLite.Net.Attributes;
using global::System;
using global::System.Collections.Generic;

namespace TorvaDor.Storable
{
    /// <summary>
    /// Tabella contenenti tutte le allergie.
    /// Viene compilata e aggiornata ogni volta che viene aggiornato il foglio elettronico delle allergie. 
    /// Le allergie vengono lette dal foglio elettronico attraverso delle stored procedure.
    /// </summary>
    [TableAttribute("SostanzeAllergizzanti")]
    public class StorableSostanzeAllergizzanti
    {
        /// <summary>
        /// The table it maps to is SostanzeAllergizzanti. This constructor is required by
        /// SQLite.Net to create rows.
        /// </summary>
        public StorableSostanzeAllergizzanti()
        {

        }

        /// <summary>
        /// Auto-increment del sequence number per nuovo record.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }

        /// <summary>
        /// Nome sostanza allergizzante
        /// </summary>
        [MaxLength(4096)]
        public string nome { get; set; }

        /// <summary>
        /// Equality uses nome alone and ignores id. Comparison is ordinal and case-sensitive, and a
        /// null compareObject throws NullReferenceException.
        /// </summary>
        public Boolean IsSemanticallyEquals(StorableSostanzeAllergizzanti compareObject)
        {
            return this.nome == compareObject.nome;
        }
    }
}
