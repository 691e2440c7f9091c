using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Android.Views.InputMethods;
using BribeNor.Droid.Provider;
using BribeNor.Droid.Renderers;
using TorvaDor.Controls;
using TorvaDor.Manager;
using TorvaDor.Ux.Pages;
using TorvaDor.ViewModel;
using TorvaDor.Walkthrough;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace TorvaDor.Tests
{
    /// <summary>
    /// Each test owns one Api process, which is killed when its using block ends. The app's
    /// managers outlive single tests, and the assembly attribute makes the tests run one at a time.
    /// </summary>
    public class FarmaWorldTests
    {
        /// <summary>Starts the app on the tests' rows and opens FarmaWorld from the home page's tab.</summary>
        private static FarmaWorldPage Open(Api api)
        {
            // Started waits for the walkthrough, the first page after the sync. Home then enters
            // the home page through its manager, without paging through the walkthrough.
            Run.Started<WalkthroughPage>(api);
            var home = Run.Home();
            ((VmSearchHome)home.BindingContext).GoToFarmaWorldPageCommand.Execute(null);
            return Run.Shows<FarmaWorldPage>();
        }

        private static ListView List(Page page)
        {
            ListView list = null;
            // The list exists only after the show command's work has run on the main loop, so the
            // loop runs until it appears. The assignment inside the lambda keeps the view that was
            // found, so it can be returned.
            Run.Until(() => (list = page.Descendants().OfType<ListView>().FirstOrDefault()) != null, "selection list");
            return list;
        }

        private static IEnumerable<VmFarmaWorldListItem> Items(ListView list)
        {
            // ItemsSource is read again on each call, so a filter that ran after the list opened
            // is seen. The cast assumes that the list holds only VmFarmaWorldListItem rows.
            return ((IEnumerable<VmFarmaWorldListItem>)list.ItemsSource).ToList();
        }

        private static void Pick(ListView list, string name)
        {
            // Setting SelectedItem stands for a tap on the row. First throws when no row has
            // exactly this name, and that fails the test.
            list.SelectedItem = Items(list).First(i => i.Name == name);
        }

        private static void Country(FarmaWorldPage page, string name)
        {
            ((VmFarmaWorld)page.BindingContext).ShowPaeseListSelectionCommand.Execute(null);
            // The pick also closes the list, as the country test asserts.
            Pick(List(page), name);
        }

        private static bool Shows(Page page, string text)
        {
            // Only the label's own IsVisible is checked, not its parents'.
            return page.Descendants().OfType<Label>().Any(l => l.IsVisible && l.Text == text);
        }

        /// <summary>Waits for the result popup to show and reads its title and text.</summary>
        private static string Result(Page page)
        {
            // The popup counts as shown once any button's grandparent is visible. The cast expects
            // each button to sit two levels under a VisualElement.
            Run.Until(() => page.Descendants().OfType<Button>().Any(b => ((VisualElement)b.Parent.Parent).IsVisible), "result");
            // The labels come in tree order, so the expected text is the title, then the body
            // lines, for example "Febbre\nFebbre Uk".
            return string.Join("\n", page.Descendants().OfType<ScrollView>().SelectMany(s => s.Descendants().OfType<Label>()).Select(l => l.Text));
        }

        private static void Close(Page page)
        {
            // Exactly one button may read Chiudi. After its command runs, Descendants may hold no
            // button at all, so the popup's views are removed and not only hidden.
            page.Descendants().OfType<Button>().Single(b => b.Text == "Chiudi").Command.Execute(null);
            Assert.Empty(page.Descendants().OfType<Button>());
        }

        /// <summary>
        /// The filter entry sits inside the Italian medicines list, which opens while the page is
        /// on screen. A view added this way must still get a native renderer that carries the
        /// entry's settings.
        /// </summary>
        [Fact]
        public void EntryAddedToTheShownPageGetsItsRendererWithTheKeyAndHintOfItsSettings()
        {
            using (var api = new Api())
            {
                var page = Open(api);
                ((VmFarmaWorld)page.BindingContext).ShowFarmaciItaSelectionListCommand.Execute(null);
                var list = List(page);
                var filter = page.Descendants().OfType<CustomEntry>().Single(e => e.Placeholder == "Cerca per Nome");

                // TorvaDor.Droid's own lookup, which reaches Platform.GetRenderer by name.
                var renderer = Assert.IsType<CustomEntryRenderer>(NativeAnimationProvider.GetRenderer(filter));
                // Run.Type presses this same ImeOptions value as the action key in the other
                // tests.
                Assert.Equal(ImeAction.Search, renderer.Control.ImeOptions);
                Assert.Equal("Cerca per Nome", renderer.Control.Hint);
                // The ListView that holds the entry has no renderer here, while the entry inside
                // it has one.
                Assert.Null(Platform.GetRenderer(list));
            }
        }

        [Fact]
        public void CountryRowListsActiveCountriesButItaliaAndShowsThePick()
        {
            using (var api = new Api())
            {
                var page = Open(api);
                ((VmFarmaWorld)page.BindingContext).ShowPaeseListSelectionCommand.Execute(null);
                var list = List(page);
                // Italia is left out, and the rows come in this order.
                Assert.Equal(new[] { "Usa", "Gran Bretagna" }, Items(list).Select(i => i.Name));

                Pick(list, "Gran Bretagna");

                // No ListView remains after the pick, and the chosen name is shown as a visible
                // label.
                Assert.Empty(page.Descendants().OfType<ListView>());
                Assert.True(Shows(page, "Gran Bretagna"));
            }
        }

        [Fact]
        public void ItalianMedicineShowsItsMoleculeAndMedicinesAbroad()
        {
            using (var api = new Api())
            {
                var page = Open(api);
                var vm = (VmFarmaWorld)page.BindingContext;
                Country(page, "Gran Bretagna");

                vm.ShowFarmaciItaSelectionListCommand.Execute(null);
                var list = List(page);
                // Typing without the action key only sets the filter text. The filter runs on the
                // next command and ignores case, so "tachi" matches both names.
                Run.Type(page.Descendants().OfType<CustomEntry>().Single(e => e.Placeholder == "Cerca per Nome"), "tachi", false);
                vm.FilterByNameCommand.Execute(null);
                Assert.Equal(new[] { "Tachifludec", "Tachipirina" }, Items(list).Select(i => i.Name));
                Pick(list, "Tachipirina");
                Assert.True(Shows(page, "Tachipirina"));

                // The search uses the country and the medicine that were picked, with nothing
                // typed in the search entry.
                vm.SearchInFarmaWorldCommand.Execute(null);

                // The lines are the title, then the molecule and its name in the country, then
                // that country's medicines containing it. The molecule's country name stands in
                // brackets.
                Assert.Equal("Tachipirina in Gran Bretagna\n"
                    + "Tachipirina contiene Paracetamolo che in Gran Bretagna si scrive Paracetamolo Uk\n"
                    + "I farmaci in Gran Bretagna che contengono Paracetamolo (Paracetamolo Uk) sono: \nTylenol Uk", Result(page));
                Close(page);
            }
        }

        [Fact]
        public void ForeignMedicineShowsItsItalianMoleculeAndMedicines()
        {
            JsonObject data = Api.Data();
            // DeepClone is needed because a JsonNode can belong to only one parent. Index 1 is the
            // second farmaworld row of the test data.
            JsonNode retard = data["farmaworld"][1].DeepClone();
            // The copy gets its own id and guid, so it is a separate row. It becomes a second Usa
            // name containing "sulidin", with a molecule of its own.
            retard["id"] = 3;
            retard["guid"] = "g-3";
            retard["nomeFarmacoUsa"] = "SULIDIN RETARD";
            retard["nomeMolecolaUsa"] = "Nimesulide Retard Usa";
            data["farmaworld"].AsArray().Add(retard);
            using (var api = new Api(data))
            {
                var page = Open(api);
                Country(page, "Usa");
                var entry = page.Descendants().OfType<CustomEntry>().Single();
                // With the action key, the typed text alone runs the search in the chosen country.
                // No list is involved.
                Run.Type(entry, "sulidin");

                // The title keeps the text as it was typed. The match is the row with Nimesulide
                // Usa, not the Retard copy with its longer name.
                Assert.Equal("sulidin in Usa\n"
                    + "sulidin è un farmaco commercializzato in Usa che contiene Nimesulide Usa che in Italia si scrive Nimesulide\n"
                    + "I farmaci in Italia che contengono Nimesulide Usa (Nimesulide) sono: \nAulin", Result(page));
                Close(page);

                // Both names hold the text in another case: the closer one is picked all the same.
                Run.Type(entry, "Sulidin");
                Assert.Contains("contiene Nimesulide Usa che", Result(page));
            }
        }

        [Fact]
        public void AilmentShowsItsNameInTheCountry()
        {
            using (var api = new Api())
            {
                var page = Open(api);
                var vm = (VmFarmaWorld)page.BindingContext;
                Country(page, "Gran Bretagna");

                vm.ShowDisturboListSelectionCommand.Execute(null);
                var list = List(page);
                Assert.Equal(new[] { "Mal di testa", "Febbre" }, Items(list).Select(i => i.Name));
                Pick(list, "Febbre");
                Assert.True(Shows(page, "Febbre"));

                vm.SearchInFarmaWorldCommand.Execute(null);

                // An ailment's result has two lines: the Italian name, then its name in the chosen
                // country.
                Assert.Equal("Febbre\nFebbre Uk", Result(page));
                Close(page);
            }
        }

        [Fact]
        public void SearchWithoutCountryOrWithoutMatchSaysSo()
        {
            using (var api = new Api())
            {
                var page = Open(api);
                var vm = (VmFarmaWorld)page.BindingContext;
                vm.SearchInFarmaWorldCommand.Execute(null);
                // This is checked right after Execute, without running the loop, so the command
                // sets the message itself.
                Assert.Contains(page.Descendants().OfType<Label>(), l => l.IsVisible && l.Text.StartsWith("Specifica un paese"));

                Country(page, "Usa");
                var entry = page.Descendants().OfType<CustomEntry>().Single();
                // "Zzz" matches no row. The search command then runs with a country chosen.
                Run.Type(entry, "Zzz", false);
                vm.SearchInFarmaWorldCommand.Execute(null);

                // This message appears only after queued work has run, so the loop runs until it
                // shows.
                Run.Until(() => Shows(page, "La ricerca non ha prodotto nessun risultato"), "no result");
                // No result means no popup, so no button at all is on the page.
                Assert.Empty(page.Descendants().OfType<Button>());
            }
        }

        /// <summary>
        /// A back press must close the popup both after a typed search and after an ailment search,
        /// with no list left open.
        /// </summary>
        [Fact]
        public void BackClosesTheResultOnceCountryAndAilmentListsWereClosed()
        {
            using (var api = new Api())
            {
                var page = Open(api);
                var vm = (VmFarmaWorld)page.BindingContext;
                Country(page, "Usa");
                var entry = page.Descendants().OfType<CustomEntry>().Single();
                Run.Type(entry, "Tylenol");
                // Result is called only to wait for the popup. Its text isn't needed here.
                Result(page);
                // This runs the page's own back handling, as the hardware key does.
                page.SendBackButtonPressed();
                Assert.Empty(page.Descendants().OfType<Button>());

                vm.ShowDisturboListSelectionCommand.Execute(null);
                Pick(List(page), "Febbre");
                vm.SearchInFarmaWorldCommand.Execute(null);
                Result(page);
                page.SendBackButtonPressed();
                Assert.Empty(page.Descendants().OfType<Button>());
            }
        }

        /// <summary>
        /// The test leaves for home once with a result open and once with the Italian medicines
        /// list open. Each time it searches again after coming back, and back must close the new
        /// popup.
        /// </summary>
        [Fact]
        public void BackClosesTheMedicinePopupOnAPageEnteredAgainAfterLeavingWithAPopupOrAListOpen()
        {
            using (var api = new Api())
            {
                var page = Open(api);
                var vm = (VmFarmaWorld)page.BindingContext;
                Country(page, "Gran Bretagna");
                vm.ShowDisturboListSelectionCommand.Execute(null);
                Pick(List(page), "Febbre");
                vm.SearchInFarmaWorldCommand.Execute(null);
                Result(page);
                vm.GoDirectlyToHome.Execute(null);
                // From here on, the page reference is the FarmaWorld page shown after the return,
                // and the back press goes to it.
                page = SearchTylenolAgain();
                page.SendBackButtonPressed();
                Assert.Empty(page.Descendants().OfType<Button>());

                vm.ShowFarmaciItaSelectionListCommand.Execute(null);
                List(page);
                vm.GoDirectlyToHome.Execute(null);
                page = SearchTylenolAgain();
                page.SendBackButtonPressed();
                Assert.Empty(page.Descendants().OfType<Button>());
            }
        }

        /// <summary>From home, opens FarmaWorld again and searches Tylenol in Usa, up to its result.</summary>
        private static FarmaWorldPage SearchTylenolAgain()
        {
            ((VmSearchHome)Run.Shows<HomeSearchPage>().BindingContext).GoToFarmaWorldPageCommand.Execute(null);
            // The command's page change is queued, so the loop runs until FarmaWorld is the main
            // page again.
            var page = Run.Shows<FarmaWorldPage>();
            Country(page, "Usa");
            // With the action key pressed, typing alone runs the search, and Result waits for its
            // popup.
            Run.Type(page.Descendants().OfType<CustomEntry>().Single(), "Tylenol");
            Result(page);
            return page;
        }

        /// <summary>
        /// The first back press closes only the open list. After a pick and a search, the next one
        /// closes the result popup.
        /// </summary>
        [Fact]
        public void BackClosesTheItalianMedicinesListAndThenTheResult()
        {
            using (var api = new Api())
            {
                var page = Open(api);
                var vm = (VmFarmaWorld)page.BindingContext;
                Country(page, "Gran Bretagna");
                vm.ShowFarmaciItaSelectionListCommand.Execute(null);
                List(page);
                page.SendBackButtonPressed();
                // The list is gone, and the page itself stays shown.
                Assert.Empty(page.Descendants().OfType<ListView>());

                vm.ShowFarmaciItaSelectionListCommand.Execute(null);
                var list = List(page);
                Run.Type(page.Descendants().OfType<CustomEntry>().Single(e => e.Placeholder == "Cerca per Nome"), "tachi", false);
                vm.FilterByNameCommand.Execute(null);
                Pick(list, "Tachipirina");
                vm.SearchInFarmaWorldCommand.Execute(null);
                Result(page);
                page.SendBackButtonPressed();

                // The popup's buttons are removed, so the back press closed the result.
                Assert.Empty(page.Descendants().OfType<Button>());
            }
        }
    }
}
