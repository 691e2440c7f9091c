/*
 * Drives the user profile page. Each test starts the app past the walkthrough, opens the profile
 * from the home page's view model, and checks what the page shows against the Utente table and its
 * side tables in bribenoruser.db3. Texts reads every input and label in the order Run.Find gives
 * them. Shows waits on the main looper until the wanted texts appear, and Tap finds the tap area
 * for a label. Premium-only actions are compared against the full text of the free-version alert.
 */
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using TorvaDor.Droid;
using TorvaDor.Manager;
using TorvaDor.Ux.Pages;
using TorvaDor.ViewModel;
using TorvaDor.Walkthrough;
using Xamarin.Forms;
using Xunit;

namespace TorvaDor.Tests
{
    public class ProfileTests
    {
        /// <summary>
        /// The whole recorded alert in the "alert: title | message | [buttons]" form. Tests compare
        /// it whole, so any change to its wording breaks them.
        /// </summary>
        private const string Premium = "alert: Azione non consentita | L'azione che stai cercando di effettuare non è consentita dalla versione gratuita di BribeNor, per poter utilizzare questa funzione prego scarica la versione \"premium\" di BribeNor. | [OK]";

        /// <summary>The app started and past the walkthrough, on the home page's profile tab.</summary>
        private static UserProfilePage OpenFromHome()
        {
            ((VmSearchHome)Run.Home().BindingContext).GoToUserProfilePageCommand.Execute(null);
            return Run.Shows<UserProfilePage>();
        }

        /// <summary>What the page's boxes and labels show, in layout order.</summary>
        private static List<string> Texts(Page page)
        {
            // Inputs give their Text, labels theirs, and any other element null. Nulls and empty
            // strings are dropped, so empty boxes add no entry.
            return Run.Find<Element>(page).Select(e => (e as InputView)?.Text ?? (e as Label)?.Text)
                .Where(t => !string.IsNullOrEmpty(t)).ToList();
        }

        /// <summary>Taps the area that takes the taps for the label with this text (the last one: overlays lie on top).</summary>
        private static void Tap(Page page, string text)
        {
            // Last throws when no label has this text, which fails the test.
            var label = Run.Find<Label>(page).Last(l => l.Text == text);
            var parent = (Layout<View>)label.Parent;
            // When the parent has no recognizer, the search starts just after the label among its
            // siblings, so a tappable view placed before the label is never chosen.
            View area = parent.GestureRecognizers.Count > 0 ? parent
                : parent.Children.Skip(parent.Children.IndexOf(label) + 1).First(v => v.GestureRecognizers.Count > 0);
            // Only the first recognizer is used, and its command runs with the recognizer's own
            // CommandParameter.
            var tap = (TapGestureRecognizer)area.GestureRecognizers[0];
            tap.Command.Execute(tap.CommandParameter);
        }

        /// <summary>Runs the main loop until the page shows all these texts.</summary>
        private static void Shows(Page page, params string[] texts)
        {
            // Except yields the wanted texts not yet shown, and the loop ends when none remain or
            // Run.Timeout passes. When the timeout ends the wait, the assert reports what is
            // missing.
            Looper.RunUntil(() => !texts.Except(Texts(page)).Any(), Run.Timeout);
            // Sets make the check ignore order and repeats, so a text wanted twice is satisfied by
            // one occurrence.
            Assert.Subset(new HashSet<string>(Texts(page)), new HashSet<string>(texts));
        }

        private static string Stored(string column)
        {
            // The column name is spliced into the statement, because SQLite parameters bind values
            // only. The query expects one Utente row.
            return Run.Query<string>("bribenoruser.db3", "select " + column + " from Utente");
        }

        [Fact]
        public void OpenShowsWhatIsStored()
        {
            using (var api = new Api())
            {
                Run.Started<WalkthroughPage>(api);
                // Run.Query<int> is used for inserts as well, and its result is ignored.
                Run.Query<int>("bribenoruser.db3", "insert into Utente (nomeCognome, telefono, contattoMedico, farmaciAbituali, farmaciPassatiSenzaDisturbi, farmaciPassatiConDisturbi) values (?, ?, ?, ?, ?, ?)",
                    "Anna Verdi", "02 7654321", "Dr. Neri 02 111", "Aspirina", "Moment", "Brufen");
                Run.Query<int>("bribenoruser.db3", "insert into GruppoSanguignoUtente (gruppo) values (?)", "0+");
                // Three side tables, each with a nome column, one row per name.
                foreach (var row in new[] { ("SintomatologieAttualiUtente", "Diabete"), ("SintomatologieAttualiUtente", "Asma"), ("SintomatologiePassateUtente", "Varicella"), ("AllergieUtente", "Penicilline"), ("AllergieUtente", "Lattosio") })
                    Run.Query<int>("bribenoruser.db3", "insert into " + row.Item1 + " (nome) values (?)", row.Item2);

                // Each list shows as one text, names sorted and each followed by "; ". Diabete and
                // Asma, inserted in that order, show as "Asma; Diabete; ".
                Shows(OpenFromHome(), "Anna Verdi", "0+", "02 7654321", "Dr. Neri 02 111", "Aspirina", "Moment", "Brufen", "Asma; Diabete; ", "Varicella; ", "Penicilline; Lattosio; ");
            }
        }

        [Fact]
        public void CompletedFieldStoresProfileAndReopeningShowsIt()
        {
            using (var api = new Api())
            {
                Run.Started<WalkthroughPage>(api);
                var page = OpenFromHome();
                // Only the enabled inputs are the six profile fields. Their Find order is taken to
                // match fields, and the count check confirms at least the number.
                var inputs = Run.Find<InputView>(page).Where(i => i.IsEnabled).ToList();
                var fields = new[] { ("nomeCognome", "Mario Rossi"), ("telefono", "333 1234567"), ("contattoMedico", "Dr. Bianchi 06 555"),
                    ("farmaciAbituali", "Tachipirina"), ("farmaciPassatiSenzaDisturbi", "Aulin"), ("farmaciPassatiConDisturbi", "Efferalgan") };
                Assert.Equal(fields.Length, inputs.Count);
                // On a fresh database every box is expected empty.
                Run.Until(() => inputs.All(i => i.Text == string.Empty), "no profile stored yet");
                // The boxes may already be empty from an earlier visit; let the page's own load land
                // before typing, or it empties a box after the text is set.
                Run.Settle();
                for (int i = 0; i < fields.Length; i++)
                {
                    Run.Type(inputs[i], fields[i].Item2);
                    // On Android an Editor completes when it loses focus; nothing holds focus here.
                    if (inputs[i] is Editor editor)
                        editor.SendCompleted();
                    // Each field is waited on until its column holds the text, so a later field
                    // cannot hide an earlier lost write. The lambda reads i while the loop is
                    // still on it.
                    Run.Until(() => Stored(fields[i].Item1) == fields[i].Item2, fields[i].Item1 + " stored");
                }
                // All six writes land in one Utente row, not one per field.
                Assert.Equal(1, Run.Query<int>("bribenoruser.db3", "select count(*) from Utente"));

                ((VmUserProfile)page.BindingContext).GoToFarmaWorldPageCommand.Execute(null);
                ((VmFarmaWorld)Run.Shows<FarmaWorldPage>().BindingContext).GoToUserProfilePageCommand.Execute(null);

                // Leaving for the world page and coming back must show every typed value.
                Shows(Run.Shows<UserProfilePage>(), fields.Select(f => f.Item2).ToArray());
            }
        }

        [Fact]
        public void BloodGroupIsPickedFromTheSyncedGroupsAndSaved()
        {
            using (var api = new Api())
            {
                Run.Started<WalkthroughPage>(api);
                var page = OpenFromHome();
                var vm = (VmUserProfile)page.BindingContext;
                // With nothing stored, the group reads as an empty string rather than null.
                Run.Until(() => vm.GruppoSanguignoUtente == string.Empty, "no blood group stored yet");
                // Taps the header, waits for a list bound to the selectable groups and returns it.
                // Single fails if two lists are bound.
                ListView Open()
                {
                    Tap(page, "Gruppo sanguigno:");
                    Run.Until(() => Run.Find<ListView>(page).Any(l => l.ItemsSource == vm.GruppiSanguigniSelezionabili), "blood groups listed");
                    return Run.Find<ListView>(page).Single(l => l.ItemsSource == vm.GruppiSanguigniSelezionabili);
                }

                var groups = Open();
                // Reads the single label of each templated cell, so the check covers what the list
                // draws, in order.
                var rows = ((ITemplatedItemsView<Cell>)groups).TemplatedItems.Select(c => Run.Find<Label>(((ViewCell)c).View).Single().Text);
                Assert.Equal(new[] { "0+", "A+" }, rows);
                // Picks A+ and saves. group_concat would show any second row joined by a comma, so
                // "A+" means it is the only row.
                groups.SelectedItem = vm.GruppiSanguigniSelezionabili[1];
                Tap(page, "Salva");
                Run.Until(() => !Run.Find<ListView>(page).Any(), "list closed");
                Assert.Equal("A+", Run.Query<string>("bribenoruser.db3", "select group_concat(gruppo) from GruppoSanguignoUtente"));
                Shows(page, "A+");

                // Picking 0+ then Annulla closes the list without storing: the table still reads
                // A+, and 0+ appears nowhere on the page.
                Open().SelectedItem = vm.GruppiSanguigniSelezionabili[0];
                Tap(page, "Annulla");
                Run.Settle();
                Assert.Empty(Run.Find<ListView>(page));
                Assert.Equal("A+", Run.Query<string>("bribenoruser.db3", "select group_concat(gruppo) from GruppoSanguignoUtente"));
                Assert.DoesNotContain("0+", Texts(page));
            }
        }

        [Fact]
        public void IllnessesAndAllergiesShowThePremiumAlert()
        {
            using (var api = new Api())
            {
                MainActivity activity = Run.Started<WalkthroughPage>(api);
                var page = OpenFromHome();

                // All three headers are premium-only: three identical alerts, and no list opens.
                foreach (var header in new[] { "Ho le seguenti malattie:", "In passato ho avuto:", "Sono allergico a:" })
                    Tap(page, header);

                Run.Until(() => Run.Alerts(activity).Count == 3, "three alerts");
                Assert.Equal(new[] { Premium, Premium, Premium }, Run.Alerts(activity));
                Assert.Empty(Run.Find<ListView>(page));
            }
        }

        [Fact]
        public void TabsMenuAndLogoLeadWhereTheyName()
        {
            using (var api = new Api())
            {
                MainActivity activity = Run.Started<WalkthroughPage>(api);
                var page = OpenFromHome();
                var vm = (VmUserProfile)page.BindingContext;

                // From the profile, notes and bookmarks are premium-only, and each command records
                // the alert in call order.
                vm.GoToUserNotesPageCommand.Execute(null);
                vm.GoToBookmarksPageCommand.Execute(null);
                Run.Until(() => Run.Alerts(activity).Count == 2, "two alerts");
                Assert.Equal(new[] { Premium, Premium }, Run.Alerts(activity));

                // The dispatch page returns to the same profile page instance, both through its
                // close command and through hardware back.
                vm.ShowDispatchContextCommand.Execute(null);
                ((VmDispatch)Run.Shows<DispatchPage>().BindingContext).CloseDispatchContextCommand.Execute(null);
                Assert.Same(page, Run.Shows<UserProfilePage>());
                vm.ShowDispatchContextCommand.Execute(null);
                Run.Shows<DispatchPage>().SendBackButtonPressed();
                Assert.Same(page, Run.Shows<UserProfilePage>());

                // Profile and home lead to each other both ways.
                vm.GoDirectlyToHome.Execute(null);
                ((VmSearchHome)Run.Shows<HomeSearchPage>().BindingContext).GoToUserProfilePageCommand.Execute(null);
                ((VmUserProfile)Run.Shows<UserProfilePage>().BindingContext).GoToSearchPageCommand.Execute(null);
                Run.Shows<HomeSearchPage>();
            }
        }
    }
}
