/*
 * Holds app-wide constants: an API root address that an environment variable can override, a fixed
 * item count, and enums naming app screens and countries.
 */
namespace TorvaDor.Settings
{
    public static class Settings
    {
        public static string BribeNorApiRoot
        {
            // Plain HTTP on a non-default port; BRIBENOR_API_ROOT, when set, points it elsewhere.
            get { return System.Environment.GetEnvironmentVariable("BRIBENOR_API_ROOT") ?? "http://api.pharmacy-service.example:8080"; }
        }

        /// <summary>
        /// Returns 10 on every read; nothing overrides it.
        /// </summary>
        public static int NumberOfItemsInInstruction
        {
            get { return 10; }
        }

        /// <summary>
        /// Context and AndroidContext share member names but number them differently, e.g. HomePage
        /// is 0 here and 1 there, so casting between them by value mismatches.
        /// </summary>
        public enum Context
        {
            HomePage,
            ProfilePage,
            PreferredPage,
            NotesPage,
            FarmaWorldPage,
            ReturnMedicationResultList,
            ReturnMolecoleResultList,
            ReturnTipiFarmacoResultList
        }

        public enum Paesi
        {
            Italia,
            Usa,
            Gran_Bretagna,
            Francia,
            Germania,
            Spagna,
            Russia,
            Turchia,
            Cuba,
            Romania,
            /// <summary>
            /// NotImplemented follows the ten countries and has value 10.
            /// </summary>
            NotImplemented
        }

        public enum AndroidContext
        {
            /// <summary>
            /// Being first, NO_BACK is value 0 and so the default of an unassigned AndroidContext.
            /// </summary>
            NO_BACK,
            HomePage,
            MedicationsResultList,
            MoleculeResultList,
            MedicationtTypesResultList,
            MedicationDetail,
            ProfilePage,
            NotesPage,
            PreferitiPage,
            FarmaWorldPage,
            DispatchPage
        }
    }
}
