using global::SQLite.Net.Attributes;
using global::System;
using global::System.Collections.Generic;

namespace TorvaDor.Storable
{
    /// <summary>
    /// Elenco dei paesi ufficiali.
    /// </summary>
    [TableAttribute("Paese")]
    public class StorablePaese
    {

        /// <summary>
        /// Required by SQLite.Net to build rows. isActive is stored as a plain integer column, so
        /// any integer value is accepted.
        /// </summary>
        public StorablePaese()
        {

        }

        /// <summary>
        /// Auto-increment del sequence number per nuovo record.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }

        /// <summary>
        /// Nome del paese
        /// </summary>
        [MaxLength(256)]
        public string nome { get; set; }

        /// <summary>
        /// Prefisso del paese
        /// </summary>
        [MaxLength(10)]
        public string prefix { get; set; }

        /// <summary>
        /// Lingua attiva 
        /// </summary>
        public int isActive { get; set; }
    }
}
