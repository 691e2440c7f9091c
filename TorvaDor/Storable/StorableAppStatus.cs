using global::SQLite.Net.Attributes;
using global::System;
using global::System.Collections.Generic;

namespace TorvaDor.Storable
{
    /// <summary>
    /// Tabella contenente lo stato di aggiornamento dell'app.
    /// </summary>
    [TableAttribute("AppStatus")]
    public class StorableAppStatus
    {
        /// <summary>
        /// Parameterless constructor required by SQLite.Net.
        /// </summary>
        public StorableAppStatus()
        {

        }

        /// <summary>
        /// Auto-increment del sequence number per nuovo record.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }

        /// <summary>
        /// Data di update dell'app
        /// </summary>
        [MaxLength(50)]
        public string data { get; set; }

        /// <summary>
        /// Versione di update
        /// </summary>
        [MaxLength(50)]
        public string versione { get; set; }

        /// <summary>
        /// Dettaglio aggiornato
        /// </summary>
        [MaxLength(4096)]
        public string dettaglio { get; set; }

        /// <summary>
        /// data and versione are plain strings of at most 50 characters, so they are compared as
        /// text and not as dates or version numbers. For example, "1.10" and "1.1" differ, and they
        /// cannot be ordered by this method.
        /// </summary>
        public Boolean IsSemanticallyEquals(StorableAppStatus compareObject)
        {
            // All three fields must match exactly, ordinal and case-sensitive, with id ignored. A
            // null compareObject throws NullReferenceException.
            return
                this.data == compareObject.data &&
                this.versione == compareObject.versione &&
                this.dettaglio == compareObject.dettaglio;
        }
    }
}
