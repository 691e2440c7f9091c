/*
 * Plain record of id and three strings; it defines no equality check.
 */
namespace TorvaDor.Model
{
    public class Preferito
    {
        public Preferito()
        {
        }

        public int id { get; set; }
        public string nomeFarmaco { get; set; }
        public string cosaE { get; set; }
        public string cosaContiene { get; set; }
    }
}
