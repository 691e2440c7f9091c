/*
 * Checks two local providers against a SQLite file in a new folder. Each test opens the provider's
 * singleton on that file, stores two rows, and then searches with an upper-case fragment found in
 * only one row, which is stored in another case. Getting exactly that row back shows the search
 * ignores case.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SQLite.Net.Platform.XamarinAndroid;
using TorvaDor.Model;
using TorvaDor.Provider.Local;
using Xunit;

namespace TorvaDor.Tests
{
    public class ProviderTests
    {
        [Fact]
        public async Task TipoFarmacoSearchIgnoresCase()
        {
            string db = Path.Combine(Run.NewFolder(), "bribenor.db3");
            var provider = TipoFarmacoProvider.Instance;
            await provider.InitProvider(new SQLitePlatformAndroid(), db, true);
            // Rows are stored through the update method, with null as its first argument.
            await provider.UpdateTipoFarmaco(null, new TipoFarmaco { nome = "Antibiotico" });
            await provider.UpdateTipoFarmaco(null, new TipoFarmaco { nome = "diuretico" });

            var found = await provider.RetrieveTipoFarmacoThatContainsName("ANTI");

            Assert.Equal(new[] { "Antibiotico" }, found.Select(t => t.nome));
        }

        [Fact]
        public async Task FarmacoFilterByNameMatchesTheName()
        {
            string db = Path.Combine(Run.NewFolder(), "bribenor.db3");
            var provider = FarmacoProvider.Instance;
            await provider.InitProvider(new SQLitePlatformAndroid(), db, true);
            await provider.UpdateFarmaco(null, new Farmaco { nome = "Tachipirina", cosaE = "Analgesico" });
            await provider.UpdateFarmaco(null, new Farmaco { nome = "Aulin", cosaE = "Antinfiammatorio" });

            // FilterMedicationsByName returns names, compared directly.
            Assert.Equal(new[] { "Aulin" }, await provider.FilterMedicationsByName("AUL"));
        }
    }
}
