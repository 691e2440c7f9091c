using global::SQLite.Net.Attributes;
using global::System;
using global::System.Collections.Generic;

namespace TorvaDor.Storable
{
    /// <summary>
    /// Tabella contenenti tutte le sintomatologie passate per l'utente.
    /// Le informazioni sono inserite dall'utente e salvate in questa tabella.
    /// </summary>
    [TableAttribute("SintomatologiePassateUtente")]
    public class StorableSintomatologiePassateUtente
    {
        /// <summary>
        /// Needed by SQLite.Net to create an instance per row. It has the same columns as the
        /// current-symptoms table but is stored in a separate table, SintomatologiePassateUtente.
        /// </summary>
        public StorableSintomatologiePassateUtente()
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
