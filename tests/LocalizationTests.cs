using BattleTech;
using BattleTech.Data;
using Localize;
using Xunit;

namespace Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void TextIsLookedUpInTheCurrentCulturesTableAndFallsBackToItself()
        {
            var previous = Strings.Provider;
            try
            {
                // As UnityGameInstance sets localization up, then a change of language.
                var provider = new CSVStringsProvider();
                provider.Initialize(new DataManager(new MessageCenter()));
                Strings.Initialize(provider, null);
                provider.LoadCulture(Strings.Culture.CULTURE_DE_DE);

                Assert.Contains(Strings.Culture.CULTURE_DE_DE, provider.SupportedCultures);
                Assert.Equal(Strings.Culture.CULTURE_DE_DE, Strings.CurrentCulture);
                Assert.Equal("Bestätigen", Strings.T("Confirm"));
                Assert.Equal("Runde 3", Strings.T("Round {0}", 3));
                Assert.Equal("Cancel", Strings.T("Cancel")); // its row has no translation
                Assert.Equal("No such text 7", Strings.T("No such text {0}", 7));
            }
            finally { Strings.Initialize(previous, Strings.FontProvider); }
        }
    }
}
