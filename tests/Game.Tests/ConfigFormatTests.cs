using Xunit;

namespace Game.Tests
{
    // The config tables: their data format (AesSecret), and the tables ConfigManager loaded from assets/ at start.
    [Collection("game")]
    public class ConfigFormatTests
    {
        readonly Session m_session;

        public ConfigFormatTests(Session session) { m_session = session; }

        [Fact]
        public void EncryptedTableDecryptsToItsText()
        {
            // The table holds non-ASCII text, so the round trip covers more than ASCII.
            string table = "id\tname\n1\t英雄\n2\thero two\n";
            string sealedText = AesSecret.EncryptString(table);
            Assert.NotEqual(table, sealedText);
            Assert.Equal(table, AesSecret.DecryptString(sealedText));
        }

        [Fact]
        public void TextWithoutThePrefixIsReadAsItIs()
        {
            // Text without the encrypted prefix passes through unchanged, so plain tables still
            // load.
            Assert.Equal("id\tname\n1\tx\n", AesSecret.DecryptString("id\tname\n1\tx\n"));
        }

        [Fact]
        public void TablesLoadedAtStartAreReadByKey()
        {
            ConfigMallLine offer = ConfigManager.GetConfig<ConfigMall>().GetLine(1);
            Assert.Equal(2, offer.ItemId);
            Assert.Equal(EnumMoneyType.COIN, offer.MoneyType);
            Assert.Equal(5, ConfigManager.GetConfig<ConfigMisc>().GetLine("min_match_level").ValueInt);
            // A key that is not in the table gives null, not an exception.
            Assert.Null(ConfigManager.GetConfig<ConfigMisc>().GetLine("no such key"));
        }
    }
}
