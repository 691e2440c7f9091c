/*
 * Holds a guid and a pair of strings for each country suffix, a nomeFarmaco and a nomeMolecola.
 * Its equality check looks at only some of those pairs. Two objects can therefore differ in
 * several stored names and still be reported as equal.
 */
namespace TorvaDor.Model
{
    public class FarmaWorld
    {
        public FarmaWorld() { }

        public int id { get; set; }
        /// <summary>
        /// The guid takes no part in IsSemanticallyEquals.
        /// </summary>
        public string guid { get; set; }
        public string nomeFarmacoIta { get; set; }
        public string nomeMolecolaIta { get; set; }
        public string nomeFarmacoUsa { get; set; }
        public string nomeMolecolaUsa { get; set; }
        public string nomeFarmacoGer { get; set; }
        public string nomeMolecolaGer { get; set; }
        public string nomeFarmacoUk { get; set; }
        public string nomeMolecolaUk { get; set; }
        public string nomeFarmacoFr { get; set; }
        public string nomeMolecolaFr { get; set; }
        /// <summary>
        /// The Rom, Rus, Sp, Tur and Cub pairs from here down are stored but never compared.
        /// </summary>
        public string nomeFarmacoRom { get; set; }
        public string nomeMolecolaRom { get; set; }
        public string nomeFarmacoRus { get; set; }
        public string nomeMolecolaRus { get; set; }
        public string nomeFarmacoSp { get; set; }
        public string nomeMolecolaSp { get; set; }
        public string nomeFarmacoTur { get; set; }
        public string nomeMolecolaTur { get; set; }
        public string nomeFarmacoCub { get; set; }
        public string nomeMolecolaCub { get; set; }

        /// <summary>
        /// Returns true when the Ita, Fr, Ger, Uk and Usa pairs all match by ordinal,
        /// case-sensitive string equality, ignoring id and guid. For example, two objects equal in
        /// those ten fields but with different nomeFarmacoSp still return true. The first mismatch
        /// stops the chain, and a null compareObject throws.
        /// </summary>
        public bool IsSemanticallyEquals(FarmaWorld compareObject)
        {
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
            this.nomeMolecolaUsa == compareObject.nomeMolecolaUsa;
        }
    }
}
