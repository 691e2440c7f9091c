using global::SQLite.Net.Attributes;
using global::System;
using global::System.Collections.Generic;

namespace TorvaDor.Storable
{
  
    /// <summary>
    /// Quali sono le cose nel DB che deve sincronizzare?
    /// </summary>
    [TableAttribute("AppSync")]
    public class StorableAppSync
    {
        /// <summary>
        /// Parameterless constructor required by SQLite.Net to build rows.
        /// </summary>
        public StorableAppSync()
        {

        }

        /// <summary>
        /// Auto-increment del sequence number per nuovo record.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }

        /// <summary>
        /// Primo sync --> Iniziale
        /// </summary>
        [MaxLength(256)]
        public string syncStarter { get; set; }

        /// <summary>
        /// Equality uses syncStarter alone, with an ordinal, case-sensitive match. id is ignored,
        /// and a null argument throws NullReferenceException.
        /// </summary>
        public Boolean IsSemanticallyEquals(StorableAppSync compareObject)
        {
            return this.syncStarter == compareObject.syncStarter;
        }
    }
}
