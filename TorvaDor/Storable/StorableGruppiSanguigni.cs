using global::SQLite.Net.Attributes;
using global::System;
using global::System.Collections.Generic;

namespace TorvaDor.Storable
{
  
    /// <summary>
    /// Elenco dei gruppi sanguigni ufficiali.
    /// </summary>
    [TableAttribute("GruppiSanguigni")]
    public class StorableGruppiSanguigni
    {
        /// <summary>
        /// Parameterless constructor required by SQLite.Net.
        /// </summary>
        public StorableGruppiSanguigni()
        {

        }

        /// <summary>
        /// Auto-increment del sequence number per nuovo record.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }

        /// <summary>
        /// Gruppo sanguigno ufficiale
        /// </summary>
        [MaxLength(256)]
        public string gruppo { get; set; }

        /// <summary>
        /// Equality uses gruppo text alone, ordinal and case-sensitive, so "a+" does not equal
        /// "A+". A null argument throws NullReferenceException.
        /// </summary>
        public Boolean IsSemanticallyEquals(StorableGruppiSanguigni compareObject)
        {
            return this.gruppo == compareObject.gruppo;
        }
    }
}
