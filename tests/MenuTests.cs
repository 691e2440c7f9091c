using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TorvaDor.Manager;
using TorvaDor.Ux.Pages;
using TorvaDor.ViewModel;
using TorvaDor.Walkthrough;
using Xamarin.Forms;
using Xunit;

namespace TorvaDor.Tests
{
    /// <summary>
    /// The side menu (DispatchPage) and the walkthrough, run from the start as a user runs them.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// Items is the count of instruction pages, so the paging tests expect i1.jpg up to
        /// i&lt;Items&gt;.jpg.
        /// </summary>
        private static readonly int Items = TorvaDor.Settings.Settings.NumberOfItemsInInstruction;

        [Fact]
        public void CloseAndBackReturnToThePageThatOpenedTheMenu()
        {
            using (var api = new Api())
            {
                Run.Started<WalkthroughPage>(api);
                var home = Run.Home();
                // For each page that offers the menu, the very same page instance must come back,
                // whether the menu is closed with X or with back.
                ClosesBackTo(home);
                ((VmBase)home.BindingContext).GoToUserProfilePageCommand.Execute(null);
                var profile = Run.Shows<UserProfilePage>();
                ClosesBackTo(profile);
                ((VmBase)profile.BindingContext).GoToFarmaWorldPageCommand.Execute(null);
                ClosesBackTo(Run.Shows<FarmaWorldPage>());
                // Notes and bookmarks are entered through their managers directly, as Run.Home
                // does for the home page.
                NoteManager.Instance.EnterContext();
                ClosesBackTo(Run.Shows<CercaNote>());
                BookmarkManager.Instance.EnterContext();
                ClosesBackTo(Run.Shows<BookmarksPage>());
            }
        }

        [Fact]
        public void InstructionsPageThroughTheItemsAndStopAtTheEnds()
        {
            using (var api = new Api())
            {
                var menu = MenuFromHome(api);
                var vm = (VmDispatch)menu.BindingContext;
                Tap(menu, "Istruzioni");
                // On the first item the left arrow is dimmed to 0.4. The tuple checks the image
                // and the opacity in one assertion.
                Assert.Equal(("i1.jpg", .4), (Item(menu), vm.LeftArrowOpacity));
                vm.ShowPrevInstructionItemCommand.Execute(null);
                // Previous on the first item stays on i1.jpg.
                Assert.Equal("i1.jpg", Item(menu));
                for (int i = 2; i <= Items; i++)
                {
                    vm.ShowNextInstructionItemCommand.Execute(null);
                    Assert.Equal("i" + i + ".jpg", Item(menu));
                }
                // One more Next stays on the last item. The right arrow dims to 0.4 and the left
                // one is fully opaque again.
                vm.ShowNextInstructionItemCommand.Execute(null);
                Assert.Equal(("i" + Items + ".jpg", .4, 1.0), (Item(menu), vm.RightArrowOpacity, vm.LeftArrowOpacity));

                Tap(menu, "< Indietro");
                Assert.False(vm.IstruzioniIsVisible);
                // Closing removes the instruction image, so Item finds none, and the menu stays
                // the main page.
                Assert.Null(Item(menu));
                Assert.Same(menu, Application.Current.MainPage);
            }
        }

        [Fact]
        public void MapAndDisclaimerOpenAndClose()
        {
            using (var api = new Api())
            {
                var menu = MenuFromHome(api);
                var vm = (VmDispatch)menu.BindingContext;
                Tap(menu, "Mappa");
                Assert.True(vm.MappaIsVisible);
                // The map is a WebView that exists only while the map part is open.
                Assert.Single(menu.Descendants().OfType<WebView>());
                Tap(menu, "< Indietro");
                Assert.False(vm.MappaIsVisible);
                Assert.Empty(menu.Descendants().OfType<WebView>());

                Tap(menu, "Disclaimer");
                Assert.True(vm.DisclaimerIsVisible);
                // While the disclaimer is open, "Disclaimer" is visible twice, as the menu row and
                // as the part's title. After closing, only the row is left.
                Assert.Equal(2, Texts(menu).Count(t => t == "Disclaimer"));
                Tap(menu, "< Indietro");
                Assert.False(vm.DisclaimerIsVisible);
                Assert.Single(Texts(menu), "Disclaimer");
            }
        }

        [Fact]
        public void BackClosesTheOpenPartBeforeTheMenu()
        {
            using (var api = new Api())
            {
                var menu = MenuFromHome(api);
                var vm = (VmDispatch)menu.BindingContext;
                // Each part is paired with the view-model flag that tells whether it is open.
                var parts = new (string row, Func<bool> open)[]
                {
                    ("Istruzioni", () => vm.IstruzioniIsVisible), ("Mappa", () => vm.MappaIsVisible),
                    ("Disclaimer", () => vm.DisclaimerIsVisible), ("Versione e Contatti", () => vm.VersionAndContactIsVisible)
                };
                foreach (var (row, open) in parts)
                {
                    Tap(menu, row);
                    Run.Until(open, row);
                    // Hardware back closes only the open part. No "< Indietro" stays visible, and
                    // the menu remains the main page.
                    menu.SendBackButtonPressed();
                    Assert.False(open(), row);
                    Assert.DoesNotContain("< Indietro", Texts(menu));
                    Assert.Same(menu, Application.Current.MainPage);
                }
            }
        }

        [Fact]
        public void CreditsShowTheStoredAppStatusOrNoData()
        {
            // First start while the server can't be reached: the home opens with nothing synced.
            var down = new Api();
            down.Dispose();
            Run.Started<HomeSearchPage>(down);
            // All three credits fields read NO_DATA, so Distinct leaves one value.
            Assert.Equal(new[] { "NO_DATA" }, Credits(MenuFromHome()).Distinct());

            using (var api = new Api())
            {
                // The second start uses the first start's home folder, the parent of its Documents
                // folder, so its databases are found again. This time the sync reaches the server.
                Run.Started<HomeSearchPage>(api, Path.GetDirectoryName(Run.Personal));
                // These are the version, date and detail stored from the test rows' sync.
                Assert.Equal(new[] { "1.0.0", "2024-05-10", "Dati di prova" }, Credits(MenuFromHome()));
            }
        }

        [Fact]
        public void WalkthroughPagesThroughTheItemsAndItsLastLeadsHome()
        {
            using (var api = new Api())
            {
                var activity = Run.Started<WalkthroughPage>(api);
                var page = Run.Page<WalkthroughPage>();
                var vm = (VmWalkthrough)page.BindingContext;
                // The manager is one for the whole test run: it resumes on the item last shown.
                int first = int.Parse(Regex.Match(Item(page), @"\d+").Value);
                // The loop presses Previous `first` times. Math.Max keeps the expected image at i1
                // once the start is reached: from i3 it expects i2, i1, i1.
                for (int i = first; i >= 1; i--)
                {
                    vm.ShowPrevInstructionItemCommand.Execute(null);
                    Assert.Equal("i" + Math.Max(i - 1, 1) + ".jpg", Item(page));
                }
                Assert.Equal(.4, vm.LeftArrowOpacity);
                for (int i = 2; i <= Items; i++)
                {
                    // The button that starts the app is not visible before the last item.
                    Assert.DoesNotContain("Inizia ad usare BribeNor", Texts(page));
                    vm.ShowNextInstructionItemCommand.Execute(null);
                    Assert.Equal("i" + i + ".jpg", Item(page));
                }
                // On the last item the right arrow is hidden here, not dimmed to 0.4 as in the
                // menu's instructions.
                Assert.False(vm.RightArrowIsVisible);

                Tap(page, "Inizia ad usare BribeNor");
                Run.Shows<HomeSearchPage>();
                // Shown holds the sync page exactly once, so leaving the walkthrough goes home
                // without a second sync.
                Assert.Single(activity.Shown, "page: TorvaDor.SyncPage");
            }
        }

        /// <summary>The menu icon, then "X", then the menu icon again and hardware back.</summary>
        private static void ClosesBackTo<TPage>(TPage page) where TPage : Page
        {
            ((VmBase)page.BindingContext).ShowDispatchContextCommand.Execute(null);
            ((VmDispatch)Run.Shows<DispatchPage>().BindingContext).CloseDispatchContextCommand.Execute(null);
            Assert.Same(page, Run.Shows<TPage>());
            ((VmBase)page.BindingContext).ShowDispatchContextCommand.Execute(null);
            Run.Shows<DispatchPage>().SendBackButtonPressed();
            Assert.Same(page, Run.Shows<TPage>());
        }

        /// <summary>Enters the home (after the walkthrough) or takes the one shown, and opens the menu.</summary>
        private static DispatchPage MenuFromHome(Api api = null)
        {
            // With an api, the app is started and the home is entered. Without one, the caller's
            // start must already be showing the home.
            if (api != null)
            {
                Run.Started<WalkthroughPage>(api);
                SearchHomeManager.Instance.EnterContext();
            }
            ((VmBase)Run.Shows<HomeSearchPage>().BindingContext).ShowDispatchContextCommand.Execute(null);
            return Run.Shows<DispatchPage>();
        }

        /// <summary>Opens "Versione e Contatti", reads version, date and detail, and closes it.</summary>
        private static string[] Credits(DispatchPage menu)
        {
            var vm = (VmDispatch)menu.BindingContext;
            // The three fields are joined so that one comparison covers them before and after the
            // tap.
            Func<string> fields = () => vm.AppVersion + " " + vm.UpdatingData + " " + vm.UpdateMessage;
            string before = fields();
            Tap(menu, "Versione e Contatti");
            // Hold keeps the main loop still and then requires the fields unchanged. Work started
            // by the tap may go on meanwhile, but the bound fields must change only on the main
            // thread.
            Run.Hold(before, fields);
            Run.Until(() => vm.VersionAndContactIsVisible, "credits");
            var texts = Texts(menu).ToList();
            // Each value is the visible label that follows its caption: the one after "Versione:"
            // gives 1.0.0.
            var shown = new[] { "Versione:", "Data ultimo aggiornamento:", "Dettaglio ultimo aggiornamento:" }
                .Select(label => texts[texts.IndexOf(label) + 1]).ToArray();
            Tap(menu, "< Indietro");
            Assert.False(vm.VersionAndContactIsVisible);
            return shown;
        }

        private static bool Visible(Element element)
        {
            // The walk goes up through every parent until it reaches null. Any hidden
            // VisualElement on the way makes the element invisible.
            for (; element != null; element = element.Parent)
                if (element is VisualElement v && !v.IsVisible)
                    return false;
            return true;
        }

        private static IEnumerable<string> Texts(Page page)
        {
            return page.Descendants().OfType<Label>().Where(Visible).Select(l => l.Text);
        }

        /// <summary>The instruction image shown, or null.</summary>
        private static string Item(Page page)
        {
            // The image must match i<number>.jpg. SingleOrDefault gives null when none matches and
            // throws when two do.
            return page.Descendants().OfType<Image>().Select(i => (i.Source as FileImageSource)?.File)
                .SingleOrDefault(f => f != null && Regex.IsMatch(f, @"^i\d+\.jpg$"));
        }

        /// <summary>
        /// Taps the visible label with this text as a finger would: the nearest tap area on it or
        /// beside it (the label, then its siblings, then the same one level up).
        /// </summary>
        private static void Tap(Page page, string text)
        {
            // First fails the test when no visible label has exactly this text.
            Element at = page.Descendants().OfType<Label>().First(l => l.Text == text && Visible(l));
            for (; at != null; at = at.Parent)
            {
                // The element comes first, then its siblings when its parent is a layout.
                // Otherwise only the element itself is tried, and that gives null if it isn't a
                // View.
                var around = at.Parent is Layout<View> parent ? new[] { (View)at }.Concat(parent.Children.Where(c => c != at)) : new[] { at as View };
                // The first TapGestureRecognizer on a visible candidate wins. Hidden siblings are
                // passed over.
                var tap = around.Where(v => v != null && v.IsVisible).SelectMany(v => v.GestureRecognizers).OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null)
                {
                    Assert.NotNull(tap.Command);
                    // The tap's command runs with its own CommandParameter, as a finger's tap
                    // would run it.
                    tap.Command.Execute(tap.CommandParameter);
                    return;
                }
            }
            // Reached only when no tap area was found on the label or on any ancestor level.
            Assert.Fail("nothing to tap: " + text);
        }
    }
}
