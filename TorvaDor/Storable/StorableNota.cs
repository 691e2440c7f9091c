using global::SQLite.Net.Attributes;
using global::System;
using global::System.Collections.Generic;

namespace TorvaDor.Storable
{
    /// <summary>
    /// Rappresenta, insieme alla classe read-only Nota, la nota associata a un farmaco.
    /// </summary>
    [TableAttribute("Nota")]
    public class StorableNota
    {
        /// <summary>
        /// Required by SQLite.Net to create instances when reading rows. This class has no
        /// IsSemanticallyEquals, so duplicates can only be found by comparing fields directly.
        /// </summary>
        public StorableNota()
        {

        }

        /// <summary>
        /// Auto-increment del sequence number per nuovo record.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }

        /// <summary>
        /// Nome del farmaco associabile alla nota.
        /// </summary>
        [MaxLength(4096)]
        public string nomeFarmaco { get; set; }

        /// <summary>
        /// Descrizione del farmaco.
        /// </summary>
        [MaxLength(4096)]
        public string cosaE { get; set; }

        /// <summary>
        /// Descrizione semplice del farmaco.
        /// </summary>
        [MaxLength(4096)]
        public string cosaContiene { get; set; }

        /// <summary>
        /// Descrizione della nota.
        /// </summary>
        [MaxLength(4096)]
        public string nota { get; set; }
    }
}
