/*
 * Plain record of id and six strings with no equality check. Each of the three farmaci fields
 * holds a single string rather than a collection.
 */
namespace TorvaDor.Model
{
    public class UserProfile
    {
        
        public UserProfile()
        {
        }

        public int id { get; set; }
        public string nomeCognome { get; set; }
        public string telefono { get; set; }
        public string contattoMedico { get; set; }
        public string farmaciAbituali { get; set; }
        public string farmaciPassatiSenzaDisturbi { get; set; }
        public string farmaciPassatiConDisturbi { get; set; }
    }
}
