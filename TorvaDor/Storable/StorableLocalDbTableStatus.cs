using global::SQLite.Net.Attributes;
using global::System;
using global::System.Collections.Generic;

namespace TorvaDor.Storable
{
    /// <summary>
    /// Tabella contenente lo stato del database locale.
    /// </summary>
    [TableAttribute("LocalDbTableStatus")]
    public class StorableLocalDbTableStatus
    {
        /// <summary>
        /// Parameterless constructor required by SQLite.Net. status is free text of at most 255
        /// characters, so its values are not restricted by this class.
        /// </summary>
        public StorableLocalDbTableStatus()
        {

        }

        /// <summary>
        /// Auto-increment del sequence number per nuovo record.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }

        /// <summary>
        /// Stato del database se presente
        /// </summary>
        [MaxLength(255)]
        public string status { get; set; }
    }
}
