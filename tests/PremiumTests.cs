/*
 * Drives the notes and bookmarks screens end to end. Each test opens an Api in a using block and
 * calls Started, which also seeds three notes and two bookmarks through the app's own providers.
 * It then calls EnterContext on NoteManager or BookmarkManager and works the pages through their
 * view models. Tap first looks for a view whose TapGestureRecognizer is bound to the command, so a
 * command with no control on the page fails the test before it runs. Results are checked against
 * the view model collections, the alerts Run records on the activity, Application.Current.MainPage
 * and rows queried from bribenoruser.db3.
 */
using System.Linq;
using System.Windows.Input;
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
    /// <summary>
    /// Notes and bookmarks, behind the Lite premium gate: each test starts the app, stores its rows
    /// through the app's providers and enters the manager as the premium tabs would.
    /// </summary>
    public class PremiumTests
    {
        /// <summary>
        /// Seeds the rows once the app has reached its walkthrough page. Each insert is asserted
        /// true, so a failed write stops the test at once. Two notes hold "pasti" in lower case and
        /// Aulin's does not, which is what the upper-case search below expects to tell apart.
        /// </summary>
        private static MainActivity Started(Api api)
        {
            MainActivity activity = Run.Started<WalkthroughPage>(api);
            // Result waits for each insert to finish, so every row is in place before a test
            // enters a manager.
            Assert.True(NotaProvider.Instance.InsertNote(new Nota { nomeFarmaco = "Tachipirina", cosaE = "Analgesico", nota = "Dopo i pasti" }).Result);
            Assert.True(NotaProvider.Instance.InsertNote(new Nota { nomeFarmaco = "Aulin", cosaE = "Antinfiammatorio", nota = "Solo con febbre alta" }).Result);
            // No medicine has this name.
            Assert.True(NotaProvider.Instance.InsertNote(new Nota { nomeFarmaco = "Moment", cosaE = "Analgesico", nota = "Lontano dai pasti" }).Result);
            // Two bookmarks: Tachipirina, which opens a detail page, and Moment, which has no
            // medicine behind it. The bookmark tests can then reach both the detail page and the
            // missing-details alert.
            Assert.True(PreferitiProvider.Instance.InsertPreferred(new Preferito { nomeFarmaco = "Tachipirina", cosaE = "Analgesico" }).Result);
            Assert.True(PreferitiProvider.Instance.InsertPreferred(new Preferito { nomeFarmaco = "Moment", cosaE = "Analgesico" }).Result);
            return activity;
        }

        /// <summary>The control of the page that is bound to this command.</summary>
        private static View Control(Page page, ICommand command)
        {
            Assert.NotNull(command);
            // Searches every view under the page for a recognizer bound to this very command
            // instance. First throws when none is found, which fails the test, and the first match
            // in tree order wins.
            return page.Descendants().OfType<View>().First(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any(t => t.Command == command));
        }

        /// <summary>The user taps the control of the page that is bound to this command.</summary>
        private static void Tap(Page page, ICommand command)
        {
            // The found view is discarded. The lookup is there only to fail the test when no
            // control on the page carries the command, before the command runs.
            Control(page, command);
            command.Execute(null);
        }

        /// <summary>Whether the control bound to this command is drawn: it and every view holding it are visible.</summary>
        private static bool Shown(Page page, ICommand command)
        {
            // Climbs from the control through its parents while they are VisualElements, and
            // answers false at the first hidden one. The climb stops at the first parent that is
            // not a VisualElement, such as the Application above a page, so the page is the last
            // element checked.
            for (Element element = Control(page, command); element is VisualElement visual; element = element.Parent)
            {
                if (!visual.IsVisible)
                    return false;
            }
            return true;
        }

        private static void Pick(Page page, object item)
        {
            // Single fails the test when the page holds no ListView or more than one. Setting
            // SelectedItem stands in for the user's pick and reaches the view model through its
            // binding.
            page.Descendants().OfType<ListView>().Single().SelectedItem = item;
        }

        private static string[] Names(VmNote vm)
        {
            // Keeps the view model's own order, since the tests compare these names as ordered
            // arrays.
            return vm.NoteCollection.Select(n => n.NomeFarmaco).ToArray();
        }

        private static string Alert(MainActivity activity, int count)
        {
            // Waits until exactly count alerts are recorded, so callers pass counts that rise by
            // one per expected alert. It returns the newest alert.
            Run.Until(() => Run.Alerts(activity).Count == count, "alert " + count);
            return Run.Alerts(activity).Last();
        }

        [Fact]
        public void NotesSearchAndShowAllListNotesAndAPickedNoteOpensItsMedicineUntilBack()
        {
            using (var api = new Api())
            {
                Started(api);
                NoteManager.Instance.EnterContext();
                CercaNote search = Run.Shows<CercaNote>();
                var vm = (VmNote)search.BindingContext;
                CustomEditor box = search.Descendants().OfType<CustomEditor>().Single();
                // Upper-case input against lower-case note text, so getting two results back also
                // shows the search ignores case. Typing alone, with no button, is expected to lead
                // to the results page.
                Run.Type(box, "PASTI");
                RisultatoRicercaNote results = Run.Shows<RisultatoRicercaNote>();
                // Moment comes before Tachipirina although they were inserted the other way round,
                // so the list is expected sorted by name.
                Assert.Equal(new[] { "Moment", "Tachipirina" }, Names(vm));

                Pick(results, vm.NoteCollection[1]);
                // The getter is null-safe because NoteSelected may still be null when it is first
                // read.
                Run.Hold("Tachipirina", () => vm.NoteSelected?.NomeFarmaco);
                MedicationsDetailPage detail = Run.Shows<MedicationsDetailPage>();
                Assert.Equal("Tachipirina", ((VmMedicationDetail)detail.BindingContext).Nome);
                // Hardware back from the detail. The next line expects the notes search page, not
                // the results list.
                detail.SendBackButtonPressed();

                Tap(Run.Shows<CercaNote>(), vm.ShowAllUserNotesCommand);
                results = Run.Shows<RisultatoRicercaNote>();
                // All three notes, again in name order, so index 0 below is Aulin.
                Assert.Equal(new[] { "Aulin", "Moment", "Tachipirina" }, Names(vm));
                Pick(results, vm.NoteCollection[0]);
                detail = Run.Shows<MedicationsDetailPage>();
                // The detail's home command is expected to lead back to the notes search page, as
                // the next line checks.
                Tap(detail, ((VmMedicationDetail)detail.BindingContext).GoToHomeCommand);
                Run.Shows<CercaNote>();
                // Picked on the second list: the detail opened once, nothing comes after the back.
                Run.Settle();
                Assert.IsType<CercaNote>(Application.Current.MainPage);
            }
        }

        [Fact]
        public void NotesAlertWhenNoMedicineOrNothingSelectedAndEditModeDeletesTheSelectedNote()
        {
            using (var api = new Api())
            {
                MainActivity activity = Started(api);
                NoteManager.Instance.EnterContext();
                var vm = (VmNote)Run.Shows<CercaNote>().BindingContext;
                // Shows the full list once and backs out, then shows it again, so every check
                // below runs on a results page reached a second time.
                Tap(Run.Page<CercaNote>(), vm.ShowAllUserNotesCommand);
                Run.Shows<RisultatoRicercaNote>().SendBackButtonPressed();
                Tap(Run.Shows<CercaNote>(), vm.ShowAllUserNotesCommand);
                RisultatoRicercaNote results = Run.Shows<RisultatoRicercaNote>();

                // Index 1 is Moment, which has no medicine behind it, so the pick raises the
                // missing-details alert instead of opening a detail page.
                Pick(results, vm.NoteCollection[1]);
                // Recorded alerts read "alert: title | message | [buttons]", and only the title is
                // matched here.
                Assert.StartsWith("alert: Dettagli Farmaco Assenti |", Alert(activity, 1));
                // Once pending work has run, there is still one alert and the results page is
                // still in front: the pick neither opened a page nor repeated the alert.
                Run.Settle();
                Assert.Single(Run.Alerts(activity));
                Assert.Same(results, Application.Current.MainPage);

                // Edit mode is where the delete command acts. The earlier pick of Moment is not
                // taken as a selection, so deleting now gives the no-item alert as the second one
                // recorded.
                Tap(results, vm.ChangeActionListCommand);
                Tap(results, vm.DeleteSelectedNoteCommand);
                Assert.StartsWith("alert: Nessun Item Selezionato |", Alert(activity, 2));

                // Index 0 is Aulin, which is removed from the list and leaves the other two in
                // name order.
                Pick(results, vm.NoteCollection[0]);
                Tap(results, vm.DeleteSelectedNoteCommand);
                Run.Until(() => vm.NoteCollection.Count == 2, "the note gone from the list");
                Assert.Equal(new[] { "Moment", "Tachipirina" }, Names(vm));
                // The database is checked as well: no Aulin row and two notes in all, so the
                // delete reached storage and removed exactly one row.
                Assert.Equal(0, Run.Query<int>("bribenoruser.db3", "select count(*) from Nota where nomeFarmaco = ?", "Aulin"));
                Assert.Equal(2, Run.Query<int>("bribenoruser.db3", "select count(*) from Nota"));
                Assert.Same(results, Application.Current.MainPage);
            }
        }

        [Fact]
        public void BookmarksListThemAndAPickedOneOpensItsMedicineUntilBack()
        {
            using (var api = new Api())
            {
                Started(api);
                BookmarkManager.Instance.EnterContext();
                BookmarksPage page = Run.Shows<BookmarksPage>();
                var vm = (VmPreferiti)page.BindingContext;
                // Sorted by name: Moment, then Tachipirina.
                Assert.Equal(new[] { "Moment", "Tachipirina" }, vm.Preferiti.Select(p => p.NomeFarmaco));

                Pick(page, vm.Preferiti[1]);
                // The expected text joins the selected name with the whole list, so the check also
                // covers the bookmarks staying complete and in order after the pick.
                Run.Hold("Tachipirina: Moment,Tachipirina", () => vm.PreferitoSelezionato?.NomeFarmaco + ": " + string.Join(",", vm.Preferiti.Select(p => p.NomeFarmaco)));
                MedicationsDetailPage detail = Run.Shows<MedicationsDetailPage>();
                Assert.Equal("Tachipirina", ((VmMedicationDetail)detail.BindingContext).Nome);
                detail.SendBackButtonPressed();

                // The same bookmark is picked again, this time on the page shown after back.
                Pick(Run.Shows<BookmarksPage>(), vm.Preferiti[1]);
                detail = Run.Shows<MedicationsDetailPage>();
                Tap(detail, ((VmMedicationDetail)detail.BindingContext).GoToHomeCommand);
                Run.Shows<BookmarksPage>();
                // Picked on the second page: the detail opened once, nothing comes after the back.
                Run.Settle();
                Assert.IsType<BookmarksPage>(Application.Current.MainPage);
            }
        }

        [Fact]
        public void BookmarksAlertWhenNotFoundOrNothingSelectedAndEditModeRemovesTheSelectedOne()
        {
            using (var api = new Api())
            {
                MainActivity activity = Started(api);
                BookmarkManager.Instance.EnterContext();
                var vm = (VmPreferiti)Run.Shows<BookmarksPage>().BindingContext;
                // Goes to notes and back, so the checks run on a bookmarks page reached a second
                // time. Taps below still use vm's commands, so the new page must be bound to the
                // same view model or Control finds nothing.
                Tap(Run.Page<BookmarksPage>(), vm.GoToUserNotesPageCommand);
                Tap(Run.Shows<CercaNote>(), ((VmNote)Run.Page<CercaNote>().BindingContext).GoToBookmarksPageCommand);
                BookmarksPage page = Run.Shows<BookmarksPage>();

                // Index 0 is Moment, which has no medicine behind it.
                Pick(page, vm.Preferiti[0]);
                Assert.StartsWith("alert: Dettagli Farmaco Assenti |", Alert(activity, 1));
                Run.Settle();
                Assert.Single(Run.Alerts(activity));

                // In edit mode with nothing selected, removal gives the no-item alert as the
                // second one recorded.
                Tap(page, vm.ChangeActionListCommand);
                Tap(page, vm.RimuoviDaPreferitiItemSelezionatoCommand);
                Assert.StartsWith("alert: Nessun Item Selezionato |", Alert(activity, 2));

                // Picks Moment and asks to remove it. Right after the tap, both bookmarks are
                // expected still listed.
                Pick(page, vm.Preferiti[0]);
                Tap(page, vm.RimuoviDaPreferitiItemSelezionatoCommand);
                Run.Hold("Moment,Tachipirina", () => string.Join(",", vm.Preferiti.Select(p => p.NomeFarmaco)));
                // Another pick before the removal lands: the one tapped away still goes.
                Pick(page, vm.Preferiti[1]);
                // Once the removal lands only Tachipirina is left, and the Preferiti table holds
                // no Moment row.
                Run.Until(() => vm.Preferiti.Count == 1, "the bookmark gone from the list");
                Assert.Equal("Tachipirina", vm.Preferiti.Single().NomeFarmaco);
                Assert.Equal(0, Run.Query<int>("bribenoruser.db3", "select count(*) from Preferiti where nomeFarmaco = ?", "Moment"));
                Assert.Same(page, Application.Current.MainPage);
            }
        }

        [Fact]
        public void TabBarsLeadWhereTheyName()
        {
            using (var api = new Api())
            {
                Started(api);
                NoteManager.Instance.EnterContext();
                var notes = (VmNote)Run.Shows<CercaNote>().BindingContext;
                // notes and bookmarks are the view models captured on first showing. Every later
                // tap reuses them, so each re-entered page must be bound to the same instance.
                Tap(Run.Shows<CercaNote>(), notes.GoToBookmarksPageCommand);

                var bookmarks = (VmPreferiti)Run.Shows<BookmarksPage>().BindingContext;
                Tap(Run.Shows<BookmarksPage>(), bookmarks.GoToUserNotesPageCommand);

                // Leaving for the profile, world or search page takes the user out of notes, so
                // EnterContext is called again before the next notes tab is tried.
                Tap(Run.Shows<CercaNote>(), notes.GoToUserProfilePageCommand);
                Run.Shows<UserProfilePage>();
                NoteManager.Instance.EnterContext();
                Tap(Run.Shows<CercaNote>(), notes.GoToFarmaWorldPageCommand);
                Run.Shows<FarmaWorldPage>();
                NoteManager.Instance.EnterContext();
                Tap(Run.Shows<CercaNote>(), notes.GoToSearchPageCommand);
                Run.Shows<HomeSearchPage>();

                // The same three exits are tried from the bookmarks tab bar, each after
                // re-entering bookmarks.
                BookmarkManager.Instance.EnterContext();
                Tap(Run.Shows<BookmarksPage>(), bookmarks.GoToUserProfilePageCommand);
                Run.Shows<UserProfilePage>();
                BookmarkManager.Instance.EnterContext();
                Tap(Run.Shows<BookmarksPage>(), bookmarks.GoToFarmaWorldPageCommand);
                Run.Shows<FarmaWorldPage>();
                BookmarkManager.Instance.EnterContext();
                Tap(Run.Shows<BookmarksPage>(), bookmarks.GoToSearchPageCommand);
                Run.Shows<HomeSearchPage>();
            }
        }

        [Fact]
        public void NotesAndBookmarksEnteredAgainStartWithoutTheDeleteBar()
        {
            using (var api = new Api())
            {
                Started(api);
                NoteManager.Instance.EnterContext();
                var notes = (VmNote)Run.Shows<CercaNote>().BindingContext;
                Tap(Run.Page<CercaNote>(), notes.ShowAllUserNotesCommand);
                RisultatoRicercaNote results = Run.Shows<RisultatoRicercaNote>();
                // Edit mode makes the delete control shown, counting the visibility of every view
                // above it.
                Tap(results, notes.ChangeActionListCommand);
                Assert.True(Shown(results, notes.DeleteSelectedNoteCommand));
                // After back and a fresh show-all, the delete control is hidden again, so edit
                // mode does not carry over.
                results.SendBackButtonPressed();
                Tap(Run.Shows<CercaNote>(), notes.ShowAllUserNotesCommand);
                results = Run.Shows<RisultatoRicercaNote>();
                Assert.False(Shown(results, notes.DeleteSelectedNoteCommand));

                BookmarkManager.Instance.EnterContext();
                BookmarksPage page = Run.Shows<BookmarksPage>();
                var bookmarks = (VmPreferiti)page.BindingContext;
                // The same check for bookmarks, this time leaving through GoDirectlyToHome and
                // re-entering through the manager.
                Tap(page, bookmarks.ChangeActionListCommand);
                Assert.True(Shown(page, bookmarks.RimuoviDaPreferitiItemSelezionatoCommand));
                Tap(page, bookmarks.GoDirectlyToHome);
                Run.Shows<HomeSearchPage>();
                BookmarkManager.Instance.EnterContext();
                page = Run.Shows<BookmarksPage>();
                Assert.False(Shown(page, bookmarks.RimuoviDaPreferitiItemSelezionatoCommand));
            }
        }

        [Fact]
        public void BookmarksKeepHardwareBackInBothModesUntilLeft()
        {
            using (var api = new Api())
            {
                Started(api);
                BookmarkManager.Instance.EnterContext();
                BookmarksPage page = Run.Shows<BookmarksPage>();
                var vm = (VmPreferiti)page.BindingContext;
                // In both list modes the page consumes hardware back, returning true, and stays in
                // front.
                Tap(page, vm.ChangeActionListCommand);
                Assert.True(page.SendBackButtonPressed());
                Tap(page, vm.ChangeActionListCommand);
                Assert.True(page.SendBackButtonPressed());
                Assert.Same(page, Application.Current.MainPage);

                // Once the page has been left for search, its back handler returns false and no
                // longer takes the key.
                Tap(page, vm.GoToSearchPageCommand);
                Run.Shows<HomeSearchPage>();
                Assert.False(page.SendBackButtonPressed());
            }
        }
    }
}
