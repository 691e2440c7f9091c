/*
 * Verifies how sync copies server data into bribenor.db3 and bribenoruser.db3: the full first
 * download, a new download when syncStarter changes, an offline run, and a rerun from the side
 * menu. The tests read the server data with Api.Data, edit it, save it with api.Write, then
 * restart or trigger sync and query the databases through Run.Query or Names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using TorvaDor.Manager;
using TorvaDor.Ux.Pages;
using TorvaDor.ViewModel;
using TorvaDor.Walkthrough;
using Xunit;

namespace TorvaDor.Tests
{
    public class SyncTests
    {
        /// <summary>
        /// Paired by index with the resources array in the first test, so both lists must keep the
        /// same order.
        /// </summary>
        private static readonly string[] Tables = { "Farmaco", "Disturbo", "Molecola", "FarmaWorld", "Sintomatologie", "SostanzeAllergizzanti", "TipiFarmaco", "GruppiSanguigni", "AppStatus" };

        [Fact]
        public void FirstStartStoresEveryTableAsTheServerHoldsIt()
        {
            using (var api = new Api())
            {
                Run.Start(api);
                // The sync view model is taken while its page is shown, before the walkthrough
                // replaces it, so its final message and progress can be read afterwards.
                var progress = (VmSync)Run.Shows<SyncPage>().BindingContext;
                Run.Shows<WalkthroughPage>();

                JsonObject data = Api.Data();
                string[] resources = { "farmaci", "disturbi", "molecole", "farmaworld", "sintomatologie", "sostanzeallergizzanti", "tipifarmaco", "gruppisanguigni", "appstatus" };
                for (int i = 0; i < Tables.Length; i++)
                    Assert.Equal(data[resources[i]].AsArray().Count, Run.Query<int>("bribenor.db3", "select count(*) from " + Tables[i]));
                Assert.Equal(4, Run.Query<int>("bribenoruser.db3", "select count(*) from Paese"));
                Assert.Equal("Paracetamol", Run.Query<string>("bribenor.db3", "select nomeFarmacoInter from Farmaco where nome = ?", "Tachipirina"));
                Assert.Equal("g-2", Run.Query<string>("bribenor.db3", "select guid from FarmaWorld where nomeFarmacoIta = ?", "Aulin"));
                // The stored syncStarter is what later starts compare against the server's value.
                Assert.Equal("test-1", Run.Query<string>("bribenor.db3", "select syncStarter from AppSync"));
                Assert.Equal("BribeNor: Sincronizzazione completata.", progress.SyncMessage);
                // Progress ends at 1 once the sync completes.
                Assert.Equal(1, progress.Progress);
            }
        }

        [Fact]
        public void ChangedSyncStarterDownloadsAgainAndGoesHome()
        {
            using (var api = new Api())
            {
                Run.Started<WalkthroughPage>(api);
                string home = System.IO.Path.GetDirectoryName(Run.Personal);
                JsonObject data = Api.Data();
                // A changed syncStarter makes the next start download again; the other edits show
                // that old rows are replaced, renamed or dropped.
                data["appsync"][0]["syncStarter"] = "test-2";
                data["farmaci"][0]["nome"] = "Tachipirina 1000";
                data["farmaci"][0]["nomeFarmacoInter"] = "Acetaminophen";
                // Removing index 3 leaves three medicines, which Names returns sorted.
                data["farmaci"].AsArray().RemoveAt(3);
                data["farmaworld"][0]["nomeFarmacoIta"] = "Tachipirina";
                data["paesi"][1]["nome"] = "Stati_Uniti";
                api.Write(data);

                // Restarting in the same folder keeps the first start's databases.
                var activity = Run.Started<HomeSearchPage>(api, home);

                // The second start shows the sync page between the status page and home, with no
                // walkthrough.
                Assert.Equal(new[] { "page: TorvaDor.Ux.Pages.AppStatusRecognizer", "page: TorvaDor.SyncPage", "page: TorvaDor.Ux.Pages.HomeSearchPage" }, activity.Shown);
                Assert.Equal(new[] { "Efferalgan", "Tachifludec", "Tachipirina 1000" }, Names("bribenor.db3", "Farmaco"));
                Assert.Equal(new[] { "Aulin", "Tachipirina" }, Names("bribenor.db3", "FarmaWorld", "nomeFarmacoIta"));
                // The renamed country appears in the user database.
                Assert.Equal(new[] { "Gran_Bretagna", "Italia", "Romania", "Stati_Uniti" }, Names("bribenoruser.db3", "Paese"));
                Assert.Equal("test-2", Run.Query<string>("bribenor.db3", "select syncStarter from AppSync"));
            }
        }

        [Fact]
        public void OfflineStartGoesHomeWithTheAlertAndDownloadsNothing()
        {
            using (var api = new Api())
            {
                var activity = Run.Started<WalkthroughPage>(api);
                JsonObject data = Api.Data();
                data["appsync"][0]["syncStarter"] = "test-2";
                data["farmaci"].AsArray().RemoveAt(0);
                api.Write(data);

                // Running InitAppSync directly with these flags ends on home with one alert, and
                // Farmaco keeps four rows although the server now holds three.
                SyncManager.Instance.InitAppSync(false, false, true, true);
                Run.Shows<HomeSearchPage>();
                Run.Until(() => Run.Alerts(activity).Count == 1, "the alert");

                Assert.StartsWith("alert: Connessione Internet Assente |", Run.Alerts(activity)[0]);
                Assert.Equal(4, Run.Query<int>("bribenor.db3", "select count(*) from Farmaco"));
            }
        }

        [Fact]
        public void SideMenuSyncRunsAgainWithEveryStepAndEndsHome()
        {
            using (var api = new Api())
            {
                Run.Start(api);
                var progress = (VmSync)Run.Shows<SyncPage>().BindingContext;
                Run.Shows<WalkthroughPage>();
                var home = Run.Home();
                JsonObject data = Api.Data();
                data["farmaci"][3]["nome"] = "Aulin Gel";
                data["farmaci"][3]["nomeFarmacoInter"] = "Nimesulide gel";
                api.Write(data);
                var messages = new List<string>();
                // The handler is attached before the sync starts, and the list is locked both here
                // and when read, so adds and reads never overlap.
                progress.PropertyChanged += (sender, e) => { if (e.PropertyName == "SyncMessage") lock (messages) messages.Add(progress.SyncMessage); };

                ((VmSearchHome)home.BindingContext).ShowDispatchContextCommand.Execute(null);
                ((VmDispatch)Run.Shows<DispatchPage>().BindingContext).GoToSyncPageCommand.Execute(null);
                Run.Shows<SyncPage>();
                Run.Shows<HomeSearchPage>();

                // The renamed medicine replaced the old row instead of being added beside it.
                Assert.Equal(1, Run.Query<int>("bribenor.db3", "select count(*) from Farmaco where nome = ?", "Aulin Gel"));
                Assert.Equal(0, Run.Query<int>("bribenor.db3", "select count(*) from Farmaco where nome = ?", "Aulin"));
                lock (messages)
                {
                    // Each step message is recorded once, and the completion message comes last.
                    Assert.Equal(1, messages.Count(m => m == "BribeNor: Reperimento tipi farmaco..."));
                    Assert.Contains("BribeNor: Reperimento gruppi sanguigni...", messages);
                    Assert.Equal("BribeNor: Sincronizzazione completata.", messages.Last());
                }
            }
        }

        /// <summary>
        /// Opens the named file under Run.Personal and returns one column's values sorted by that
        /// column, so the expected arrays are in ascending order.
        /// </summary>
        private static string[] Names(string database, string table, string column = "nome")
        {
            using (var db = new SQLite.SQLiteConnection(System.IO.Path.Combine(Run.Personal, database)))
                return db.QueryScalars<string>("select " + column + " from " + table + " order by " + column).ToArray();
        }
    }
}
