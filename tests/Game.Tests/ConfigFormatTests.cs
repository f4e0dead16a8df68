using Xunit;

namespace Game.Tests
{
    // The config tables' data format (AesSecret): what ConfigManager decrypts at start.
    public class ConfigFormatTests
    {
        [Fact]
        public void EncryptedTableDecryptsToItsText()
        {
            string table = "id\tname\n1\t英雄\n2\thero two\n";
            string sealedText = AesSecret.EncryptString(table);
            Assert.NotEqual(table, sealedText);
            Assert.Equal(table, AesSecret.DecryptString(sealedText));
        }

        [Fact]
        public void TextWithoutThePrefixIsReadAsItIs()
        {
            Assert.Equal("id\tname\n1\tx\n", AesSecret.DecryptString("id\tname\n1\tx\n"));
        }
    }
}
