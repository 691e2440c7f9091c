using global::SQLite.Net.Attributes;

namespace TorvaDor.Storable
{
    /// <summary>
    /// Rappresenta la tabella Utente rappresentato da una riga nella tabella Utente
    /// attraverso i campi id, nomeCognome, telefono, contattoMedico, farmaciAbituali,
    /// farmaciPassatiSenzaDisturbi e farmaciPassatiConDisturbi.
    /// Identificativo univoco dell'utente è il campo id.
    /// </summary>
    [Table("Utente")]
    public class StorableUtente
    {
        /// <summary>
        /// Required by SQLite.Net for materialising rows. The medicine lists are single strings of
        /// at most 4096 characters, so how entries are separated inside them is not set by this
        /// class.
        /// </summary>
        public StorableUtente()
        {

        }

        /// <summary>
        /// Auto-increment del sequence number per nuovo record. 
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }

        /// <summary>
        /// Nome e cognome dell'utente.
        /// </summary>
        [MaxLength(4096)]
        public string nomeCognome { get; set; }

        /// <summary>
        /// Numero di telefono dell'utente.
        /// </summary>
        [MaxLength(4096)]
        public string telefono { get; set; }

        /// <summary>
        /// Campo destinato ad inserire il contatto del medico.
        /// </summary>
        [MaxLength(4096)]
        public string contattoMedico { get; set; }

        /// <summary>
        /// Tutti i farmaci abituali dell'utente in stringa.
        /// </summary>
        [MaxLength(4096)]
        public string farmaciAbituali { get; set; }

        /// <summary>
        /// Tutti i farmaci passati e senza disturbo dell'utente in stringa.
        /// </summary>
        [MaxLength(4096)]
        public string farmaciPassatiSenzaDisturbi { get; set; }

        /// <summary>
        /// Tutti i farmaci passati e con disturbo dell'utente in stringa.
        /// </summary>
        [MaxLength(4096)]
        public string farmaciPassatiConDisturbi { get; set; }
    }
}
