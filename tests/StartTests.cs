/*
 * Checks the app's start-up: which pages the activity records as shown, what the first sync stores
 * in the two SQLite files, how a database path that cannot be opened stops start-up, and how
 * remote reads fail on a server error. Each test opens an Api in a using block and starts the app
 * through Run.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TorvaDor.Droid;
using TorvaDor.Provider.Remote;
using TorvaDor.Ux.Pages;
using TorvaDor.Walkthrough;
using Xunit;

namespace TorvaDor.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartSyncsThenWalkthroughAndSecondStartGoesHome()
        {
            using (var api = new Api())
            {
                MainActivity first = Run.Started<WalkthroughPage>(api);
                // The first start passes through the status page and the sync page before the
                // walkthrough.
                Assert.Equal(new[] { "page: TorvaDor.Ux.Pages.AppStatusRecognizer", "page: TorvaDor.SyncPage", "page: TorvaDor.Walkthrough.WalkthroughPage" }, first.Shown);
                Assert.Equal(4, Run.Query<int>("bribenor.db3", "select count(*) from Farmaco"));
                Assert.Equal(4, Run.Query<int>("bribenoruser.db3", "select count(*) from Paese"));

                // Reusing the parent folder of Run.Personal lets the second start find the
                // databases from the first, so it skips both sync and walkthrough.
                MainActivity second = Run.Started<HomeSearchPage>(api, System.IO.Path.GetDirectoryName(Run.Personal));
                Assert.Equal(new[] { "page: TorvaDor.Ux.Pages.AppStatusRecognizer", "page: TorvaDor.Ux.Pages.HomeSearchPage" }, second.Shown);
            }
        }

        [Fact]
        public void DatabaseThatCannotBeOpenedEndsTheAppWithItsErrorAndSyncsNothing()
        {
            using (var api = new Api())
            {
                string home = Run.NewFolder();
                // A directory with the database file's name sits where the file is expected, so
                // the database cannot be opened there.
                Directory.CreateDirectory(Path.Combine(home, "Documents", "bribenor.db3"));
                MainActivity activity = Run.Start(api, home);

                // Record.Exception catches whatever the wait throws; a non-timeout error means the
                // app's own failure ended the wait before it expired.
                Exception error = Record.Exception(() => Run.Until(() => activity.Shown.Count > 1, "a page after the splash"));

                Assert.NotNull(error);
                Assert.IsNotType<TimeoutException>(error);
                // Only the status page was shown, so no sync page appeared and nothing was synced.
                Assert.Equal(new[] { "page: TorvaDor.Ux.Pages.AppStatusRecognizer" }, activity.Shown);
            }
        }

        [Fact]
        public void ServerErrorEndsEveryReadAndTheSyncCheckGoesHome()
        {
            using (var api = new Api())
            {
                // The stand-in answers 500 while its data file can't be read.
                File.WriteAllText(api.DataFile, "{");
                // Start-up still reaches the home page while the server errors.
                Run.Started<HomeSearchPage>(api);

                Task[] reads =
                {
                    AppStatusRemoteProvider.Instance.RetrieveAppStatus(), FarmacoRemoteProvider.Instance.RetrieveFarmaci(),
                    DisturboRemoteProvider.Instance.RetrieveDisturbi(), MolecolaRemoteProvider.Instance.RetrieveMolecole(),
                    FarmaWorldRemoteProvider.Instance.RetrieveFarmaWorld(), SintomatologieRemoteProvider.Instance.RetrieveSintomatologie(),
                    SostanzeAllergizzantiRemoteProvider.Instance.RetrieveSostanzeAllergizzanti(), TipoFarmacoRemoteProvider.Instance.RetrieveTipiFarmaco()
                };
                foreach (Task read in reads)
                    Assert.Throws<AggregateException>(() => read.Wait(Run.Timeout));
            }
        }
    }
}
