using global::SQLite.Net.Attributes;
using global::System;
using global::System.Collections.Generic;

namespace TorvaDor.Storable
{
    /// <summary>
    /// Rappresenta la tabella GruppoSanguignoUtente contenente il gruppo sanguigno associato all'utente
    /// attraverso il campo gruppo di tipo stringa.
    /// </summary>
    [TableAttribute("GruppoSanguignoUtente")]
    public class StorableGruppoSanguignoUtente
    {
        /// <summary>
        /// Parameterless constructor required by SQLite.Net to read rows.
        /// </summary>
        public StorableGruppoSanguignoUtente()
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
        /// Takes a StorableGruppiSanguigni and not this class, so the user's group is matched
        /// against a catalogue entry by gruppo text. It is ordinal and case-sensitive, and a null
        /// argument throws NullReferenceException.
        /// </summary>
        public Boolean IsSemanticallyEquals(StorableGruppiSanguigni compareObject)
        {
            return this.gruppo == compareObject.gruppo;
        }
    }
}
