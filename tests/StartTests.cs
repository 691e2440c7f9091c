using System.Linq;
using TorvaDor.Droid;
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
                Assert.Equal(new[] { "page: TorvaDor.Ux.Pages.AppStatusRecognizer", "page: TorvaDor.SyncPage", "page: TorvaDor.Walkthrough.WalkthroughPage" }, first.Shown);
                Assert.Equal(4, Run.Query<int>("bribenor.db3", "select count(*) from Farmaco"));
                Assert.Equal(4, Run.Query<int>("bribenoruser.db3", "select count(*) from Paese"));

                MainActivity second = Run.Started<HomeSearchPage>(api, System.IO.Path.GetDirectoryName(Run.Personal));
                Assert.Equal(new[] { "page: TorvaDor.Ux.Pages.AppStatusRecognizer", "page: TorvaDor.Ux.Pages.HomeSearchPage" }, second.Shown);
            }
        }
    }
}
