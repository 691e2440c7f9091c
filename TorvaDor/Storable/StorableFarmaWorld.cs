using global::SQLite.Net.Attributes;

namespace TorvaDor.Storable
{
    /// <summary>
    /// Tabella di associazione farmaco e molecola ed inoltre permette la traduzione.
    /// </summary>
    [TableAttribute("FarmaWorld")]
    public class StorableFarmaWorld
    {
        /// <summary>
        /// Needed by SQLite.Net to build an instance for each row it reads back.
        /// </summary>
        public StorableFarmaWorld()
        {

        }

        /// <summary>
        /// Id del farmaco in world
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }

        /// <summary>
        /// Guid della riga sul server, con cui la sync confronta le righe
        /// </summary>
        [MaxLength(256)]
        public string guid { get; set; }

        /// <summary>
        /// Nome del farmaco in lingua italiana
        /// </summary>
        [MaxLength(4096)]
        public string nomeFarmacoIta { get; set; }

        /// <summary>
        /// Nome della molecola in lingua italiana
        /// </summary>
        [MaxLength(4096)]
        public string nomeMolecolaIta { get; set; }

        /// <summary>
        /// Nome del farmaco in world
        /// </summary>
        [MaxLength(4096)]
        public string nomeFarmacoUsa { get; set; }

        /// <summary>
        /// Nome della molecola in lingua USA
        /// </summary>
        [MaxLength(4096)]
        public string nomeMolecolaUsa { get; set; }

        /// <summary>
        /// Nome del farmaco in world
        /// </summary>
        [MaxLength(4096)]
        public string nomeFarmacoGer { get; set; }

        /// <summary>
        /// Nome del molecola in lingua Germania
        /// </summary>
        [MaxLength(4096)]
        public string nomeMolecolaGer { get; set; }

        /// <summary>
        /// Nome del farmaco in world
        /// </summary>
        [MaxLength(4096)]
        public string nomeFarmacoUk { get; set; }

        /// <summary>
        /// Nome della molecola in lingua UK
        /// </summary>
        [MaxLength(4096)]
        public string nomeMolecolaUk { get; set; }

        /// <summary>
        /// Nome del farmaco in world
        /// </summary>
        [MaxLength(4096)]
        public string nomeFarmacoFr { get; set; }

        /// <summary>
        /// Nome della molecola in lingua Francese
        /// </summary>
        [MaxLength(4096)]
        public string nomeMolecolaFr { get; set; }

        /// <summary>
        /// Nome del farmaco in world
        /// </summary>
        [MaxLength(4096)]
        public string nomeFarmacoRom { get; set; }

        /// <summary>
        /// Nome della molecola in lingua Rom
        /// </summary>
        [MaxLength(4096)]
        public string nomeMolecolaRom { get; set; }

        /// <summary>
        /// Nome del farmaco in world
        /// </summary>
        [MaxLength(4096)]
        public string nomeFarmacoRus { get; set; }

        /// <summary>
        /// Nome della molecola in lingua Russa
        /// </summary>
        [MaxLength(4096)]
        public string nomeMolecolaRus { get; set; }

        /// <summary>
        /// Nome del farmaco in world
        /// </summary>
        [MaxLength(4096)]
        public string nomeFarmacoSp { get; set; }

        /// <summary>
        /// Nome del molecola in lingua Spagnola
        /// </summary>
        [MaxLength(4096)]
        public string nomeMolecolaSp { get; set; }

        /// <summary>
        /// Nome del farmaco in world
        /// </summary>
        [MaxLength(4096)]
        public string nomeFarmacoTur { get; set; }

        /// <summary>
        /// Nome del molecola in lingua Turco
        /// </summary>
        [MaxLength(4096)]
        public string nomeMolecolaTur { get; set; }

        /// <summary>
        /// Nome del farmaco in world
        /// </summary>
        [MaxLength(4096)]
        public string nomeFarmacoCub { get; set; }

        /// <summary>
        /// Nome del molecola in lingua Cubana
        /// </summary>
        [MaxLength(4096)]
        public string nomeMolecolaCub { get; set; }

        /// <summary>
        /// Equal only when all twenty name columns match, ten languages with one medicine name and
        /// one molecule name each. The id is ignored, so the same translation set stored under two
        /// ids counts as equal.
        /// </summary>
        public bool IsSemanticallyEquals(StorableFarmaWorld compareObject)
        {
            // Each column is compared with ordinal, case-sensitive string ==, and null equals only
            // null. If one language differs in a single character, or is null on one side and
            // empty on the other, the whole record differs. A column added to the table but not to
            // this chain is invisible to the comparison. A null compareObject throws
            // NullReferenceException.
            // Because && stops early, the first mismatching column ends the comparison.
            return
                this.nomeFarmacoIta == compareObject.nomeFarmacoIta &&
                this.nomeMolecolaIta == compareObject.nomeMolecolaIta &&
                this.nomeFarmacoFr == compareObject.nomeFarmacoFr &&
                this.nomeMolecolaFr == compareObject.nomeMolecolaFr &&
                this.nomeFarmacoGer == compareObject.nomeFarmacoGer &&
                this.nomeMolecolaGer == compareObject.nomeMolecolaGer &&
                this.nomeFarmacoUk == compareObject.nomeFarmacoUk &&
                this.nomeMolecolaUk == compareObject.nomeMolecolaUk &&
                this.nomeFarmacoUsa == compareObject.nomeFarmacoUsa &&
                this.nomeMolecolaUsa == compareObject.nomeMolecolaUsa &&
                this.nomeFarmacoRom == compareObject.nomeFarmacoRom &&
                this.nomeMolecolaRom == compareObject.nomeMolecolaRom &&
                this.nomeFarmacoRus == compareObject.nomeFarmacoRus &&
                this.nomeMolecolaRus == compareObject.nomeMolecolaRus &&
                this.nomeFarmacoSp == compareObject.nomeFarmacoSp &&
                this.nomeMolecolaSp == compareObject.nomeMolecolaSp &&
                this.nomeFarmacoTur == compareObject.nomeFarmacoTur &&
                this.nomeMolecolaTur == compareObject.nomeMolecolaTur &&
                this.nomeFarmacoCub == compareObject.nomeFarmacoCub &&
                this.nomeMolecolaCub == compareObject.nomeMolecolaCub;
        }
    }
}
