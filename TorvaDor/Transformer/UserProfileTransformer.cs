/*
 * Maps the user's profile between view-model, model and storable forms. It covers name, phone,
 * doctor contact and three drug lists: usual drugs, and past drugs with and without problems. The
 * view uses different property names, NomeECognome and TelefonoMedico, for nomeCognome and
 * contattoMedico. The mappings do not all copy the same fields, so which fields survive depends on
 * the path taken.
 */
using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.ViewModel;

namespace TorvaDor.Transformer
{
    public class UserProfileTransformer
    {
        public UserProfileTransformer() { }

        /// <summary>
        /// Only the three contact fields are read; id and all three drug lists stay unset on the
        /// new UserProfile.
        /// </summary>
        public UserProfile TransformFromViewModel(VmUserProfile vmUserProfile)
        {
            UserProfile userProfile = new UserProfile();

            userProfile.nomeCognome = vmUserProfile.NomeECognome;
            userProfile.telefono = vmUserProfile.Telefono;
            userProfile.contattoMedico = vmUserProfile.TelefonoMedico;

            return userProfile;
        }

        /// <summary>
        /// Copies the three drug lists along with the contact fields, but id is not set on the
        /// storable object.
        /// </summary>
        public StorableUtente TransformToStorable(UserProfile userProfile)
        {
            StorableUtente storableUserProfile = new StorableUtente();
            storableUserProfile.nomeCognome = userProfile.nomeCognome;
            storableUserProfile.telefono = userProfile.telefono;
            storableUserProfile.contattoMedico = userProfile.contattoMedico;
            storableUserProfile.farmaciAbituali = userProfile.farmaciAbituali;
            storableUserProfile.farmaciPassatiConDisturbi = userProfile.farmaciPassatiConDisturbi;
            storableUserProfile.farmaciPassatiSenzaDisturbi = userProfile.farmaciPassatiSenzaDisturbi;

            return storableUserProfile;
        }

        /// <summary>
        /// Copies every field, id included, so TransformToViewModel on the result shows the stored
        /// id and drug lists.
        /// </summary>
        public UserProfile TransformFromStorable(StorableUtente sUserProfile)
        {
            UserProfile userProfile = new UserProfile();
            userProfile.id = sUserProfile.id;
            userProfile.nomeCognome = sUserProfile.nomeCognome;
            userProfile.telefono = sUserProfile.telefono;
            userProfile.contattoMedico = sUserProfile.contattoMedico;
            userProfile.farmaciAbituali = sUserProfile.farmaciAbituali;
            userProfile.farmaciPassatiConDisturbi = sUserProfile.farmaciPassatiConDisturbi;
            userProfile.farmaciPassatiSenzaDisturbi = sUserProfile.farmaciPassatiSenzaDisturbi;

            return userProfile;
        }

        public VmUserProfile TransformToViewModel(UserProfile userProfile)
        {
            VmUserProfile vmUserProfile = new VmUserProfile();
            vmUserProfile.Id = userProfile.id;
            vmUserProfile.NomeECognome = userProfile.nomeCognome;
            vmUserProfile.Telefono = userProfile.telefono;
            vmUserProfile.TelefonoMedico = userProfile.contattoMedico;
            vmUserProfile.FarmaciAbituali = userProfile.farmaciAbituali;
            vmUserProfile.FarmaciPassatiConDisturbi = userProfile.farmaciPassatiConDisturbi;
            vmUserProfile.FarmaciPassatiSenzaDisturbi = userProfile.farmaciPassatiSenzaDisturbi;

            return vmUserProfile;
        }
    }
}
