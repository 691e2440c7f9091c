/*
 * Drives the app's search flows end to end through the Run helpers against an Api instance,
 * checking which page each search lands on and what that page holds. The helpers type into one of
 * the home page's three autocomplete boxes, wait for MainPage to change, assert the page type and
 * read values back from the page's view model. Each test starts the app to the walkthrough through
 * Home before any search, and Searched then fetches the home page again for every query. The tests
 * pin the routing: no match shows the no-results label, a single hit opens the detail page
 * directly, and several hits give a list whose rows open the detail.
 */
using System.Linq;
using Android.Content;
using TorvaDor.Controls;
using TorvaDor.Droid;
using TorvaDor.Manager;
using TorvaDor.Model;
using TorvaDor.Provider.Local;
using TorvaDor.Ux.Pages;
using TorvaDor.ViewModel;
using TorvaDor.Walkthrough;
using Xamarin.Forms;
using Xunit;

namespace TorvaDor.Tests
{
    public class SearchTests
    {
        /// <summary>
        /// SaysNoResults matches any label whose text starts with this, so a label that adds more
        /// text after it still counts.
        /// </summary>
        private const string NoResults = "La ricerca non ha prodotto risultati.";

        /// <summary>
        /// Starts the app against the given Api and expects the walkthrough page, then returns the
        /// home page that Run.Home yields after it.
        /// </summary>
        private static HomeSearchPage Home(Api api)
        {
            Run.Started<WalkthroughPage>(api);
            return Run.Home();
        }

        /// <summary>Types in the home page's box (0 name, 1 type, 2 molecule) and presses the keyboard's action.</summary>
        private static void Search(HomeSearchPage home, int box, string text)
        {
            // The box index selects from the autocomplete views in the order Run.Find returns
            // them, so that order decides which search runs.
            Run.Type(Run.Find<CustomAutocompleteTextView>(home)[box], text);
        }

        /// <summary>
        /// Fetches the home page on every call, so each query starts from home no matter where the
        /// previous step ended.
        /// </summary>
        private static T Searched<T>(int box, string text) where T : Page
        {
            var home = Run.Home();
            Search(home, box, text);
            // Waits for any page other than this home instance, which is why the empty search
            // below calls Search directly and does not use this wait.
            Run.Until(() => Application.Current.MainPage != home, "a page after the search");
            // The failure message carries the query and the page actually shown.
            Assert.True(Application.Current.MainPage is T, text + ": " + Application.Current.MainPage);
            return Run.Page<T>();
        }

        private static bool SaysNoResults(Page page)
        {
            // Labels with no text are skipped before the prefix test.
            return Run.Find<Label>(page).Any(l => l.Text != null && l.Text.StartsWith(NoResults));
        }

        private static string Detail()
        {
            // Waits until a detail page is shown and returns the medicine name held by its view
            // model.
            return ((VmMedicationDetail)Run.Shows<MedicationsDetailPage>().BindingContext).Nome;
        }

        private static string[] Listed(MedicationsPage page)
        {
            // Keeps the view model's order, so the assertions also check how the list is sorted.
            return ((VmMedications)page.BindingContext).Medications.Select(m => m.Nome).ToArray();
        }

        /// <summary>Taps a row of the page's list.</summary>
        private static void Pick(Page page, int index)
        {
            var list = Run.Find<ListView>(page)[0];
            // Setting SelectedItem to the row at that index stands in for a tap, and Settle lets
            // the resulting navigation finish before the caller checks the page.
            list.SelectedItem = list.ItemsSource.Cast<object>().ElementAt(index);
            Run.Settle();
        }

        [Fact]
        public void ByNameRoutesByTheNumberOfMatches()
        {
            using (var api = new Api())
            {
                var home = Home(api);
                // An empty query in the name box changes nothing: the same home instance stays as
                // MainPage.
                Search(home, 0, "");
                Run.Settle();
                Assert.Same(home, Application.Current.MainPage);

                // A name with no match still opens the medicine list, which then shows the
                // no-results label.
                Assert.True(SaysNoResults(Searched<MedicationsPage>(0, "Okitask")));

                Searched<MedicationsDetailPage>(0, "Aulin");
                Assert.Equal("Aulin", Detail());

                // The note is stored first so that the list row for that medicine has a preview to
                // show.
                Assert.True(NotaProvider.Instance.InsertNote(new Nota { nomeFarmaco = "Tachipirina", nota = "Dopo i pasti" }).Result);
                var list = Searched<MedicationsPage>(0, "tachi");
                // The lower-case query matches both capitalised names, so the match ignores case.
                Assert.Equal(new[] { "Tachifludec", "Tachipirina" }, Listed(list));
                var medications = ((VmMedications)list.BindingContext).Medications;
                // The list is shown before the preview is looked up, and the preview lands on the main loop.
                Run.Hold(null, () => medications[1].AnteprimaNotaUtente);
                Run.Until(() => medications[1].AnteprimaNotaUtente == "Dopo i pasti", "the note's preview");
                // Row 1 is Tachipirina, the row whose note preview was just checked.
                Pick(list, 1);
                Assert.Equal("Tachipirina", Detail());
            }
        }

        [Fact]
        public void ByTypeRoutesByTypesThenMedicines()
        {
            using (var api = new Api())
            {
                Home(api);
                // A type with no match opens the type list, which then shows the no-results label.
                Assert.True(SaysNoResults(Searched<TipoFarmacoCollectionPage>(1, "omeopatico")));

                // This type query goes straight to a single medicine's detail and skips both
                // lists.
                Searched<MedicationsDetailPage>(1, "influ");
                Assert.Equal("Tachifludec", Detail());

                Assert.Equal(new[] { "Efferalgan", "Tachipirina" }, Listed(Searched<MedicationsPage>(1, "analg")));

                // Three types contain the query; picking row 1, the anti-inflammatory type, opens
                // Aulin, matching the description checked in the detail test.
                var types = (VmTipoFarmacoCollection)Searched<TipoFarmacoCollectionPage>(1, "anti").BindingContext;
                Assert.Equal(new[] { "Antinfluenzale", "Antinfiammatorio", "Antibiotico" }, types.CollectionTipiFarmaco.Select(t => t.Nome));
                Pick(Run.Page<TipoFarmacoCollectionPage>(), 1);
                Assert.Equal("Aulin", Detail());
            }
        }

        [Fact]
        public void ByMoleculeRoutesByMoleculesThenMedicines()
        {
            using (var api = new Api())
            {
                Home(api);
                // A molecule with no match opens the molecule list, which shows the no-results
                // label.
                Assert.True(SaysNoResults(Searched<MolecolaCollectionPage>(2, "morfina")));

                Searched<MedicationsDetailPage>(2, "nime");
                Assert.Equal("Aulin", Detail());

                var list = Searched<MedicationsPage>(2, "para");
                Assert.Equal(new[] { "Efferalgan", "Tachifludec", "Tachipirina" }, Listed(list));
                // A molecule search that ends in a medicine list also records the selected
                // molecule on the list's view model.
                Assert.Equal("Paracetamolo", ((VmMedications)list.BindingContext).MolecolaSelezionata.Nome);

                // The one-letter query matches letters inside names, so molecule matching is by
                // substring and not by prefix; row 1 is Nimesulide, found in Aulin.
                var molecules = (VmMolecolaCollection)Searched<MolecolaCollectionPage>(2, "i").BindingContext;
                Assert.Equal(new[] { "Amoxicillina", "Nimesulide" }, molecules.CollectionMolecole.Select(m => m.Nome));
                Pick(Run.Page<MolecolaCollectionPage>(), 1);
                Assert.Equal("Aulin", Detail());
            }
        }

        [Fact]
        public void DetailShowsMoleculeCopiesTextAndKeepsThePremiumGate()
        {
            using (var api = new Api())
            {
                // The activity is kept to read the system clipboard and the alerts it records.
                MainActivity activity = Run.Started<WalkthroughPage>(api);
                Searched<MedicationsDetailPage>(0, "Aulin");
                var detail = Run.Page<MedicationsDetailPage>();
                var vm = (VmMedicationDetail)detail.BindingContext;
                // The detail text is built from the medicine's type, molecule and form.
                Assert.Equal("E' un farmaco Antinfiammatorio che contiene Nimesulide. E' disponibile in compresse", vm.CosaE);

                // The molecule info arrives after the page is shown, so it is awaited before the
                // popup command runs.
                Run.Until(() => vm.InfoMolecola != null && vm.InfoMolecola.Nome == "Nimesulide", "the molecule");
                vm.ShowMoleculeDetailCommand.Execute(null);
                Assert.True(vm.PopUpIsVisible);
                Assert.Equal("Antinfiammatorio", vm.InfoMolecola.Funzione);

                vm.CopyTextToClipboardCommand.Execute(null);
                // The copied text is read back through Android's ClipboardManager and must open
                // with the medicine-name header.
                var clipboard = (ClipboardManager)activity.GetSystemService(Context.ClipboardService);
                Assert.StartsWith("Nome Farmaco: Aulin\n\n", clipboard.Text);
                Assert.Contains(Run.Find<Label>(detail), l => l.Text == "Testo copiato correttamente" && l.IsVisible);

                // Both the note command and the favourites command answer with the same
                // not-allowed alert.
                vm.ShowMedicationNoteCommand.Execute(null);
                vm.AddToPreferCommand.Execute(null);
                // The alerts arrive asynchronously, so both are awaited before they are checked.
                Run.Until(() => Run.Alerts(activity).Count == 2, "two alerts");
                Assert.All(Run.Alerts(activity), a => Assert.StartsWith("alert: Azione non consentita |", a));
            }
        }

        [Fact]
        public void BackReturnsWhereItCameFromAndTheLogoGoesHome()
        {
            using (var api = new Api())
            {
                Home(api);
                Searched<MedicationsPage>(0, "tachi");
                // The same query is searched twice, and the second list is the one whose back
                // navigation is traced.
                var list = Searched<MedicationsPage>(0, "tachi");
                Pick(list, 0);
                Run.Shows<MedicationsDetailPage>().SendBackButtonPressed();
                // Back from the detail returns to that same list instance, not a new one.
                Assert.Same(list, Run.Shows<MedicationsPage>());
                Pick(list, 0);
                ((VmMedicationDetail)Run.Shows<MedicationsDetailPage>().BindingContext).GoToHomeCommand.Execute(null);
                // The detail's home command also lands on the list it came from.
                Assert.Same(list, Run.Shows<MedicationsPage>());
                list.SendBackButtonPressed();
                Run.Shows<HomeSearchPage>();
                // The detail page was shown twice, once for each pick.
                Assert.Equal(2, Run.Activity.Shown.Count(l => l == "page: TorvaDor.Ux.Pages.MedicationsDetailPage"));

                Searched<TipoFarmacoCollectionPage>(1, "anti");
                var types = Searched<TipoFarmacoCollectionPage>(1, "anti");
                Pick(types, 1);
                Run.Shows<MedicationsDetailPage>().SendBackButtonPressed();
                // Back from a detail opened from the type list returns to that type list instance.
                Assert.Same(types, Run.Shows<TipoFarmacoCollectionPage>());
                types.SendBackButtonPressed();
                Run.Shows<HomeSearchPage>();

                Searched<MolecolaCollectionPage>(2, "i");
                var molecules = Searched<MolecolaCollectionPage>(2, "i");
                Pick(molecules, 1);
                ((VmMedicationDetail)Run.Shows<MedicationsDetailPage>().BindingContext).GoDirectlyToHome.Execute(null);
                Run.Shows<HomeSearchPage>();
                Run.Settle();
                // Four detail pages were shown: two from the medicine list, one from the type list
                // and one from the molecule list.
                Assert.Equal(4, Run.Activity.Shown.Count(l => l == "page: TorvaDor.Ux.Pages.MedicationsDetailPage"));
            }
        }

        [Fact]
        public void SearchWorksAfterTheLogoOnTheHomePage()
        {
            using (var api = new Api())
            {
                var home = Home(api);
                ((VmSearchHome)home.BindingContext).GoDirectlyToHome.Execute(null);
                var again = Run.Shows<HomeSearchPage>();
                Assert.NotSame(home, again);

                // Search is called on the new instance directly; Detail waits until the detail
                // page appears.
                Search(again, 0, "Aulin");
                Assert.Equal("Aulin", Detail());

                // The same with the home page's own search tab.
                home = Run.Home();
                ((VmSearchHome)home.BindingContext).GoToSearchPageCommand.Execute(null);
                again = Run.Shows<HomeSearchPage>();
                Assert.NotSame(home, again);
                Search(again, 0, "Aulin");
                Assert.Equal("Aulin", Detail());
            }
        }
    }
}
