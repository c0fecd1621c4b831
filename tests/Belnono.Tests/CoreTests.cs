/*
 * Checks the shared helpers against a device folder that is reset for each test. It covers token
 * encryption tied to the settings, hex conversion, query-string parsing, language strings loaded
 * from a script, numbered placeholders and base64 checks. Each test instance gets its own
 * temporary folder: the constructor hands it to Stubs.Phone.Reset and Dispose removes it with
 * everything under it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace Belnono.Tests
{
    // The shared core's helpers, with the settings kept on a fresh device.
    public class CoreTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps repeated or parallel runs from sharing one device folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "belnono-core-" + Guid.NewGuid().ToString("N"));

        public CoreTests()
        {
            // Reset runs before any test body, so every Settings value a test reads comes from
            // this folder alone.
            Stubs.Phone.Reset(dir);
        }

        public void Dispose()
        {
            // Recursive delete of the folder and all files the app wrote into it during the test.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void EncryptedTokenKeptAsHexInSettingsDecryptsAgain()
        {
            Settings.BelnonoUrl = "https://crm.example";
            // The token goes from string to encrypted bytes to hex text kept in a setting, and the
            // checks below reverse each step.
            Settings.EncryptedIdentityToken = Helpers.ToHexString(Helpers.Encrypt("token-é"));

            Assert.DoesNotContain("token", Settings.EncryptedIdentityToken);
            Assert.Equal("token-é", Helpers.Decrypt(Helpers.FromHexString(Settings.EncryptedIdentityToken)));

            // Each encryption has its own IV: the same text encrypts differently and both decrypt.
            var again = Helpers.Encrypt("token-é");
            Assert.NotEqual(Settings.EncryptedIdentityToken, Helpers.ToHexString(again));
            Assert.Equal("token-é", Helpers.Decrypt(again));
        }

        [Fact]
        public void DecryptAfterAChangedBelnonoUrlGivesEmpty()
        {
            // The key depends on RD and also on BelnonoUrl: the same bytes decrypt under one
            // address and give an empty string, not an exception, under another.
            Settings.RD = new string('1', 512);
            // "secret" encrypted under this RD and https://a.example (its random IV fixed here, so the wrong key's
            // padding check fails the same way every run).
            var encrypted = Helpers.FromHexString("0749b767881f232510f4ff24899da3be3b3a835a85c0b1ab9df175b93ac790f2");

            Settings.BelnonoUrl = "https://b.example";
            Assert.Equal("", Helpers.Decrypt(encrypted));

            Settings.BelnonoUrl = "https://a.example";
            Assert.Equal("secret", Helpers.Decrypt(encrypted));
        }

        [Fact]
        public void ParseQueryStringSplitsPairsAtTheFirstEqualsAndThrowsOnAPairWithout()
        {
            Assert.Equal(new Dictionary<string, string> { { "login", "a%20b" }, { "token", "dG9rZW4=" } }, Helpers.ParseQueryString("login=a%20b&token=dG9rZW4="));
            // A pair with no "=" throws IndexOutOfRangeException rather than being skipped or
            // given an empty value.
            Assert.Throws<IndexOutOfRangeException>(() => Helpers.ParseQueryString("login=x&token"));
        }

        [Fact]
        public void HexGoesBothWays()
        {
            Assert.Equal("0aff", Helpers.ToHexString(new byte[] { 0x0a, 0xff }));
            Assert.Equal(new byte[] { 0x0a, 0xff }, Helpers.FromHexString("0AFF"));
            // An odd-length string drops its last digit, so "0af" gives only 0x0a; upper-case
            // digits are read as well.
            Assert.Equal(new byte[] { 0x0a }, Helpers.FromHexString("0af"));
            Assert.Throws<FormatException>(() => Helpers.FromHexString("zz"));
        }

        [Fact]
        public void LanguageLoadedAsScriptGivesFormattedStringsAndAPlaceholderForAMissingId()
        {
            var text = "var i18n = {\"general\": {\"greeting\": \"Hallo {0}, {1}\"}}";
            var language = Language.LoadStrings(new MemoryStream(Encoding.UTF8.GetBytes(text)));

            // "Ann" fills {0} and 3 fills {1}; an unknown id yields a marker text instead of
            // throwing.
            Assert.Equal("Hallo Ann, 3", language.LoadGeneralString("greeting", "Ann", 3));
            Assert.Equal("<language id: missing not found!>", language.LoadGeneralString("missing"));
        }

        [Fact]
        public void SimpleFormatReplacesNumberedPlaceholdersLiterally()
        {
            // {0} becomes 5 at both places and {1} becomes x, so "{{1}}" turns into "{x}": double
            // braces are not treated as escapes.
            Assert.Equal("a5bx5{x}", "a{0}b{1}{0}{{1}}".SimpleFormat(5, "x"));
        }

        [Theory]
        [InlineData(" dGVzdA== ", true)]
        [InlineData("dGVzdA", false)]
        [InlineData("dGV*dA==", false)]
        public void IsBase64StringChecksLengthAndAlphabet(string text, bool expected)
        {
            // Surrounding spaces are accepted; "dGVzdA" fails on its length of 6, which is not a
            // multiple of 4; "*" lies outside the alphabet.
            Assert.Equal(expected, text.IsBase64String());
        }
    }
}
