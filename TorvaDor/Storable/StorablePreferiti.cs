using global::SQLite.Net.Attributes;

namespace TorvaDor.Storable
{
    /// <summary>
    /// Rappresenta la tabella Preferiti contenente il nome del farmaco preferito.
    /// </summary>
    [TableAttribute("Preferiti")]
    public class StorablePreferiti
    {
        /// <summary>
        /// Parameterless constructor required by SQLite.Net. Nothing here stops the same
        /// nomeFarmaco from being saved twice, because id is the only key.
        /// </summary>
        public StorablePreferiti()
        {

        }

        /// <summary>
        /// Auto-increment del sequence number per nuovo record.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }

        /// <summary>
        /// Nome del farmaco rappresentato come stringa di max 4096 caratteri.
        /// </summary>
        [MaxLength(4096)]
        public string nomeFarmaco { get; set; }

        /// <summary>
        /// Descrizione del farmaco
        /// </summary>
        [MaxLength(4096)]
        public string cosaE { get; set; }

        /// <summary>
        /// Descrizione (semplice) del farmaco
        /// </summary>
        [MaxLength(4096)]
        public string cosaContiene { get; set; }
    }
}
