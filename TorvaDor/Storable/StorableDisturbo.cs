using SQLite.Net.Attributes;

namespace TorvaDor.Storable
{
    /// <summary>
    /// Rappresenta la tabella Disturbo contenente datagli tutte dell'utente dopo aver assunto un determinato farmaco.
    /// </summary>
    [Table("Disturbo")]
    public class StorableDisturbo
    {
        /// <summary>
        /// Parameterless constructor required by SQLite.Net when reading rows.
        /// </summary>
        public StorableDisturbo()
		{
			
		}

        /// <summary>
        /// Auto-increment del sequence number per nuovo record. 
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }

        /// <summary>
        /// Creare una stringa per ogni lingua per una corretta sincronizzazione con il DB
        /// </summary>
        [MaxLength(4096)]
        public string disturboIta { get; set; }

        /// <summary>
        /// One column per language. Each of them is part of IsSemanticallyEquals, so a new language
        /// column must be added there too.
        /// </summary>
        [MaxLength(4096)]
        public string disturboUsa { get; set; }

        [MaxLength(4096)]
        public string disturboGer { get; set; }

        [MaxLength(4096)]
        public string disturboUk { get; set; }

        [MaxLength(4096)]
        public string disturboFr { get; set; }

        [MaxLength(4096)]
        public string disturboSpa { get; set; }

        [MaxLength(4096)]
        public string disturboTur { get; set; }
        
        [MaxLength(4096)]
        public string disturboCub { get; set; }

        [MaxLength(4096)]
        public string disturboRus { get; set; }

        [MaxLength(4096)]
        public string disturboRom { get; set; }

        /// <summary>
        /// Equal only when all ten language strings match exactly; id is ignored. A difference in
        /// any single translation makes the records unequal.
        /// </summary>
        public bool IsSemanticallyEquals(StorableDisturbo compareObject)
        {
            // Ordinal, case-sensitive string ==, where null matches only null and not "".
            // Evaluation stops at the first mismatch. A null compareObject throws
            // NullReferenceException.
            return this.disturboIta == compareObject.disturboIta &&
                   this.disturboUsa == compareObject.disturboUsa &&
                   this.disturboGer == compareObject.disturboGer &&
                   this.disturboUk == compareObject.disturboUk &&
                   this.disturboFr == compareObject.disturboFr &&
                   this.disturboSpa == compareObject.disturboSpa &&
                   this.disturboTur == compareObject.disturboTur &&
                   this.disturboCub == compareObject.disturboCub &&
                   this.disturboRus == compareObject.disturboRus &&
                   this.disturboRom == compareObject.disturboRom;
        }
    }
}
