using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace Belnono.Tests
{
    // J6: the shared core's helpers, with the settings kept on a fresh device.
    public class CoreTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "belnono-core-" + Guid.NewGuid().ToString("N"));

        public CoreTests()
        {
            Stubs.Phone.Reset(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void EncryptedTokenKeptAsHexInSettingsDecryptsAgain()
        {
            Settings.BelnonoUrl = "https://crm.example";
            Settings.EncryptedIdentityToken = Helpers.ToHexString(Helpers.Encrypt("token-é"));

            Assert.DoesNotContain("token", Settings.EncryptedIdentityToken);
            Assert.Equal("token-é", Helpers.Decrypt(Helpers.FromHexString(Settings.EncryptedIdentityToken)));
        }

        [Fact]
        public void DecryptAfterAChangedBelnonoUrlGivesEmpty()
        {
            Settings.RD = new string('1', 512);
            Settings.IV = new string('2', 32);
            Settings.BelnonoUrl = "https://a.example";
            var encrypted = Helpers.Encrypt("secret");

            Settings.BelnonoUrl = "https://b.example";
            Assert.Equal("", Helpers.Decrypt(encrypted));

            Settings.BelnonoUrl = "https://a.example";
            Assert.Equal("secret", Helpers.Decrypt(encrypted));
        }

        [Fact]
        public void ParseQueryStringSplitsPairsAtTheFirstEqualsAndThrowsOnAPairWithout()
        {
            Assert.Equal(new Dictionary<string, string> { { "login", "a%20b" }, { "token", "dG9rZW4=" } }, Helpers.ParseQueryString("login=a%20b&token=dG9rZW4="));
            Assert.Throws<IndexOutOfRangeException>(() => Helpers.ParseQueryString("login=x&token"));
        }

        [Fact]
        public void HexGoesBothWays()
        {
            Assert.Equal("0aff", Helpers.ToHexString(new byte[] { 0x0a, 0xff }));
            Assert.Equal(new byte[] { 0x0a, 0xff }, Helpers.FromHexString("0AFF"));
            Assert.Equal(new byte[] { 0x0a }, Helpers.FromHexString("0af"));
            Assert.Throws<FormatException>(() => Helpers.FromHexString("zz"));
        }

        [Fact]
        public void LanguageLoadedAsScriptGivesFormattedStringsAndAPlaceholderForAMissingId()
        {
            var text = "var i18n = {\"general\": {\"greeting\": \"Hallo {0}, {1}\"}}";
            var language = Language.LoadStrings(new MemoryStream(Encoding.UTF8.GetBytes(text)));

            Assert.Equal("Hallo Ann, 3", language.LoadGeneralString("greeting", "Ann", 3));
            Assert.Equal("<language id: missing not found!>", language.LoadGeneralString("missing"));
        }

        [Fact]
        public void SimpleFormatReplacesNumberedPlaceholdersLiterally()
        {
            Assert.Equal("a5bx5{x}", "a{0}b{1}{0}{{1}}".SimpleFormat(5, "x"));
        }

        [Theory]
        [InlineData(" dGVzdA== ", true)]
        [InlineData("dGVzdA", false)]
        [InlineData("dGV*dA==", false)]
        public void IsBase64StringChecksLengthAndAlphabet(string text, bool expected)
        {
            Assert.Equal(expected, text.IsBase64String());
        }
    }
}
