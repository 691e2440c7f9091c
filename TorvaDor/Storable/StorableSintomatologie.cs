using global::SQLite.Net.Attributes;
using global::System;
using global::System.Collections.Generic;

namespace TorvaDor.Storable
{
    /// <summary>
    /// Tabella contenenti tutte le sintomatologie.
    /// Viene compilata e aggiornata ogni volta che viene aggiornato il foglio elettronico delle sintomatologie. 
    /// Le sintomatologie vengono lette dal foglio elettronico attraverso delle stored procedure.
    /// </summary>
    [TableAttribute("Sintomatologie")]
    public class StorableSintomatologie
    {
        /// <summary>
        /// Parameterless constructor required by SQLite.Net to build each row.
        /// </summary>
        public StorableSintomatologie()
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

        /// <summary>
        /// Content equality on nome and periodo only. The same nome with a different periodo is a
        /// different record, and id plays no part.
        /// </summary>
        public Boolean IsSemanticallyEquals(StorableSintomatologie compareObject)
        {
            // Ordinal, case-sensitive string ==, and null equals null. A null compareObject throws
            // NullReferenceException.
            return
                this.nome == compareObject.nome &&
                this.periodo == compareObject.periodo;
        }
    }
}
