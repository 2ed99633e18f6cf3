/*
 * Checks three address parsers (e-mail, fax number and URL) by the values they yield for given
 * input: a canonical form, a display form and parts such as file format, country code, extension,
 * port and login. Each theory row is one input with its expected values. The last test covers
 * malformed input: the parser must report itself invalid with an error text and keep the trimmed
 * input as both forms.
 */
using BRIRONIX.BL.UT.Parser;
using Xunit;

namespace BackEnd.Tests
{
    public class AddressParserTests
    {
        /// <summary>
        /// The rows set the file format rule. With an empty format argument, FileFormat is TIF but
        /// the canonical form has no bracket. A given format is upper-cased and appended in
        /// brackets ("pdf" gives "[PDF]"). A bracket already in the address wins over the argument,
        /// so PDF stays over TIF. The canonical form is lower-cased, while the display form keeps
        /// the typed case and drops the name and brackets.
        /// </summary>
        [Theory]
        [InlineData("john@Example.COM", "", "john@example.com", "john@Example.COM", "TIF")]
        [InlineData("John Lee <john@example.com>", "pdf", "john@example.com[PDF]", "john@example.com", "PDF")]
        [InlineData("john@example.com[PDF]", "TIF", "john@example.com[PDF]", "john@example.com", "PDF")]
        public void EmailIsPutInCanonicalAndDisplayForm(string input, string format, string canonical, string display, string fileFormat)
        {
            var p = new EmailParser(input, format);
            Assert.True(p.IsValid, p.ErrorInfo);
            Assert.Equal(canonical, p.CanonicalAddr);
            Assert.Equal(display, p.DisplayAddr);
            Assert.Equal(fileFormat, p.FileFormat);
            Assert.Equal("john@example.com", p.Email);
        }

        /// <summary>
        /// In the "+65  6123 4567;22" row, the canonical form drops the spaces but keeps "+" and
        /// ";22". The display form folds the double space into one. The cleansed form keeps the
        /// digits only. Country code is 65 and extension is ";22". Without a leading "+", the
        /// country code is empty.
        /// </summary>
        [Theory]
        [InlineData("+1 (555) 123-4567", "+15551234567", "+1 (555) 123-4567", "15551234567", "1", "")]
        [InlineData("+65  6123 4567;22", "+6561234567;22", "+65 6123 4567;22", "6561234567", "65", ";22")]
        [InlineData("+6012345678", "+6012345678", "+6012345678", "6012345678", "60", "")]
        [InlineData("6012345678", "6012345678", "6012345678", "6012345678", "", "")]
        public void FaxNumberIsPutInCanonicalAndDisplayForm(string input, string canonical, string display, string cleansed, string countryCode, string extension)
        {
            var p = new TelcoParser(input);
            Assert.True(p.IsValid, p.ErrorInfo);
            Assert.Equal(canonical, p.CanonicalAddr);
            Assert.Equal(display, p.DisplayAddr);
            Assert.Equal(cleansed, p.CleansedAddr);
            Assert.Equal(countryCode, p.CountryCode);
            Assert.Equal(extension, p.Extension);
        }

        /// <summary>
        /// Only the canonical form keeps the password; the display form keeps the user. Host holds
        /// the scheme, host and path, with no login or port. An http address with no port gives 80,
        /// and a format argument is bracketed onto it.
        /// </summary>
        [Fact]
        public void UrlKeepsItsLoginInCanonicalFormOnly()
        {
            var p = new UrlParser("ftp://scan:pw@Files.Example.com:2121/in[pdf]");
            Assert.True(p.IsValid, p.ErrorInfo);
            Assert.Equal("ftp://scan:pw@files.example.com:2121/in[PDF]", p.CanonicalAddr);
            Assert.Equal("ftp://scan@files.example.com:2121/in", p.DisplayAddr);
            Assert.Equal("ftp://files.example.com/in", p.Host);
            Assert.Equal(2121, p.Port);
            Assert.Equal("scan", p.AuthUsr);
            Assert.Equal("pw", p.AuthPwd);
            Assert.Equal("PDF", p.FileFormat);

            var http = new UrlParser("http://example.com/upload.aspx", "TIF");
            Assert.True(http.IsValid, http.ErrorInfo);
            Assert.Equal(80, http.Port);
            Assert.Equal("http://example.com/upload.aspx[TIF]", http.CanonicalAddr);
        }

        /// <summary>
        /// Each row fails one rule: "12" is too short, "+1234567890123456" has 16 digits,
        /// "5551234;2a" has a letter in its extension, "+1 (555 123" leaves a parenthesis open, and
        /// the URLs lack a scheme, use mailto or hold a space in the host.
        /// </summary>
        [Theory]
        [InlineData("email", "")]
        [InlineData("email", "john@")]
        [InlineData("email", "john smith@example.com")]
        [InlineData("email", "john@example")]
        [InlineData("fax", "")]
        [InlineData("fax", "fax me")]
        [InlineData("fax", "+1 (555 123")]
        [InlineData("fax", "12")]
        [InlineData("fax", "+1234567890123456")]
        [InlineData("fax", "5551234;2a")]
        [InlineData("url", "example.com/in")]
        [InlineData("url", "mailto:john@example.com")]
        [InlineData("url", "http://exa mple.com/")]
        public void BadAddressIsInvalidAndKeptAsTyped(string kind, string input)
        {
            AddrParser p = kind == "email" ? new EmailParser(input) : kind == "fax" ? (AddrParser)new TelcoParser(input) : new UrlParser(input);
            Assert.False(p.IsValid);
            Assert.NotEmpty(p.ErrorInfo);
            Assert.Equal(input.Trim(), p.CanonicalAddr);
            Assert.Equal(input.Trim(), p.DisplayAddr);
        }
    }
}
