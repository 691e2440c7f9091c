/*
 * Plain record of id and four strings with no equality check of its own, so Equals stays
 * reference-based.
 */
namespace TorvaDor.Model
{
    public class Nota
    {
        public Nota()
        {
        }

        public int id { get; set; }
        public string nomeFarmaco { get; set; }
        public string cosaE { get; set; }
        public string cosaContiene { get; set; }
        public string nota { get; set; }
    }
}
