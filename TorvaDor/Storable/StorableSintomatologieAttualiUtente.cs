using global::SQLite.Net.Attributes;
using global::System;
using global::System.Collections.Generic;

namespace TorvaDor.Storable
{
    /// <summary>
    /// Tabella contenenti tutte le sintomatologie attuali per l'utente.
    /// Le informazioni sono inserite dall'utente e salvate in questa tabella.
    /// </summary>
    [TableAttribute("SintomatologieAttualiUtente")]
    public class StorableSintomatologieAttualiUtente
    {
        /// <summary>
        /// Needed by SQLite.Net to create an instance per row. It has the same columns as
        /// StorableSintomatologie but no equality method, so duplicates are not detected here.
        /// </summary>
        public StorableSintomatologieAttualiUtente()
        {

        }

        /// <summary>
        /// Auto-increment del sequence number per nuovo record.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }

        /// <summary>
        /// Nome sintomatologia
        /// </summary>
        [MaxLength(4096)]
        public string nome { get; set; }

        /// <summary>
        /// Periodo
        /// </summary>
        [MaxLength(4096)]
        public string periodo { get; set; }
    }
}
