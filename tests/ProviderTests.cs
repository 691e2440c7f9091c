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
            string db = Path.Combine(Path.GetTempPath(), "torvador-" + Guid.NewGuid().ToString("N"), "bribenor.db3");
            Directory.CreateDirectory(Path.GetDirectoryName(db));
            var provider = TipoFarmacoProvider.Instance;
            await provider.InitProvider(new SQLitePlatformAndroid(), db, true);
            await provider.UpdateTipoFarmaco(null, new TipoFarmaco { nome = "Antibiotico" });
            await provider.UpdateTipoFarmaco(null, new TipoFarmaco { nome = "diuretico" });

            var found = await provider.RetrieveTipoFarmacoThatContainsName("ANTI");

            Assert.Equal(new[] { "Antibiotico" }, found.Select(t => t.nome));
        }
    }
}
