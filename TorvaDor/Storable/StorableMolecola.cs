using global::SQLite.Net.Attributes;
using global::System;
using global::System.Collections.Generic;

namespace TorvaDor.Storable
{
    /// <summary>
    /// Tabella contenente tutte le molecole presenti nel foglioelettronico molecole.
    /// Esse rappresentano le molecole utilizzate nei farmaci.
    /// </summary>
    [TableAttribute("Molecola")]
    public class StorableMolecola
    {
        /// <summary>
        /// Parameterless constructor required by SQLite.Net for row materialisation.
        /// </summary>
        public StorableMolecola()
        {

        }

        /// <summary>
        /// Auto-increment del sequence number per nuovo record. 
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }

        /// <summary>
        /// Nome della molecola.
        /// </summary>
        [MaxLength(4096)]
        public string nome { get; set; }

        /// <summary>
        /// Descrizione della funzione della molecola.
        /// </summary>
        [MaxLength(4096)]
        public string funzione { get; set; }

        /// <summary>
        /// Two molecules are equal when nome and funzione both match, whatever their ids.
        /// </summary>
        public bool IsSemanticallyEquals(StorableMolecola compareObject)
        {
            // Ordinal, case-sensitive comparison, with null matching only null. A null
            // compareObject throws NullReferenceException.
            return this.nome == compareObject.nome && this.funzione == compareObject.funzione;
        }
    }
}
