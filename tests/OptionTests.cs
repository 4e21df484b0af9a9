/*
 * Jobs 8 and 10-13, and the rules the switch text rests on: quoting, repeated switches, margins,
 * paper size, and the content-source and header/footer setters that blank each other.
 */
using ALVOVIA.HtmlToPDF.Options;
using Xunit;

namespace ALVOVIA.HtmlToPDF.Tests
{
    public class OptionTests : ConverterTests
    {
        [Fact]
        public void PageLayoutFollowsPaperSizeAndOrientation()
        {
            // SetMargins takes top, right, bottom and left, as MarginsAreSetSideBySide shows, so
            // here top and bottom are 10 and the sides are 5.
            var named = new HtmlDocumentBuilder().SetHtmlContent("<p>x</p>").SetPaperSize(PaperSize.A5)
                .SetPaperOrientation(Orientation.Landscape).SetMargins(10, 5, 10, 5);
            // A5 is 148 x 210 mm, about 420 x 595 points; landscape swaps them to 595 x 420.
            Assert.Contains("595 x 420 pts (A5)", Info(Converter.Convert(named)));

            var custom = new HtmlDocumentBuilder().SetHtmlContent("<p>x</p>").SetPaperSize(100, 200);
            // The custom size becomes --page-width and --page-height in millimetres: 100 mm is
            // 283.46 points and 200 mm is 566.93, which pdfinfo rounds to 283 x 567.
            Assert.Contains("283 x 567 pts", Info(Converter.Convert(custom)));
        }

        [Fact]
        public void InlineHeaderBecomesATempPageWithTheSubstScript()
        {
            var builder = new HtmlDocumentBuilder()
                .SetHeaderFontSize(9).SetHeaderFontName("Serif").SetHeaderTexts("L", "C", "R")
                .SetHeaderLineSeparator(true).SetHeaderContentSpacing(2.5).SetHeaderHtmlContent("<b>Head</b>")
                .SetFooterFontSize(8).SetFooterFontName("Sans").SetFooterTexts("l", "c", "r")
                .SetFooterLineSeparator(true).SetFooterContentSpacing(1.5).SetFooterHtmlUri("footer.html");
            var list = new List<string>();
            // Passing a list writes the inline header to a temp page and adds that page's path to
            // the list; the footer is given by URI, so only one page appears.
            string options = builder.Document.GetConvertOptions(list);
            string page = Assert.Single(list);
            try
            {
                Assert.Matches(@"pdfgen-[^/]+\.html$", page);
                string html = File.ReadAllText(page);
                Assert.Contains("function subst()", html);
                // The header markup is placed inside a body that calls subst() on load.
                Assert.Contains("onload=\"subst()\"><b>Head</b></body>", html);
                // The inline header page brings --enable-internal-links to the front even though
                // no link setter was called.
                Assert.StartsWith("--enable-internal-links", options);
                // The header switches come in a fixed order, with --header-html last and pointing
                // at the temp page.
                Assert.Contains($@"--header-font-size ""9"" --header-font-name ""Serif"" --header-left ""L"" --header-center ""C"" --header-right ""R"" --header-line --header-spacing ""2.5"" --header-html ""{page}""", options);
                Assert.Contains(@"--footer-font-size ""8"" --footer-font-name ""Sans"" --footer-left ""l"" --footer-center ""c"" --footer-right ""r"" --footer-line --footer-spacing ""1.5"" --footer-html ""footer.html""", options);
            }
            finally
            {
                // Calling GetConvertOptions directly leaves the page behind, so the test deletes
                // it itself.
                builder.Document.DeleteFileIfExists(page);
            }
        }

        [Fact]
        public void ConversionDeletesTheHeaderAndFooterPages()
        {
            string[] before = TempPages();
            var builder = new HtmlDocumentBuilder().SetHtmlContent("<p>Body</p>")
                .SetHeaderHtmlContent("<b>Head</b>").SetFooterHtmlContent("<b>Foot</b>");
            Assert.Contains("Body", Text(Converter.Convert(builder)));
            // After conversion the document still points at its pdfgen- temp pages, but the
            // header's file must be gone and the temp listing must match the snapshot.
            Assert.Contains("pdfgen-", builder.Document.Footer.HtmlUrl);
            Assert.False(File.Exists(builder.Document.Header.HtmlUrl));
            Assert.Equal(before, TempPages());
        }

        [Fact]
        public void CustomHeadersAndCookiesReachThePage()
        {
            // The page keeps the headers of the last request, so the custom header and cookie the
            // tool sent can be read back.
            using var page = new LocalPage("<p>Loaded page</p>");
            var builder = new HtmlDocumentBuilder().SetPageUri(page.Url)
                .SetCustomHeaders(new Dictionary<string, string> { ["X-Report"] = "quarterly" }).SetRepeatCustomHeaders(true)
                .SetCookies(new Dictionary<string, string> { ["session"] = "42" })
                .SetUsername("user").SetPassword("secret").SetRenderDelay(10).SetZoomFactor(1.5)
                .SetAllowLocalContent(false).SetStopSlowScript(true).SetDebugJavascript(false)
                .SetLoadErrorHandling(Settings.ContentErrorHandling.Ignore);
            Assert.Contains("Loaded page", Text(Converter.Convert(builder)));
            Assert.Equal("quarterly", page.Headers["X-Report"]);
            Assert.Contains("session=42", page.Headers["Cookie"]);
        }

        [Fact]
        public void WebOptionsChangeTheRendering()
        {
            const string html = "<p>Caf\u00e9 static</p><script>document.write('scripted')</script>";
            // The utf-8 fallback encoding keeps the é in Café, and JavaScript is on by default, so
            // the written text appears.
            string plain = Text(Converter.Convert(new HtmlDocumentBuilder().SetHtmlContent(html).SetFallbackEncoding("utf-8")));
            Assert.Contains("Caf\u00e9 static", plain);
            Assert.Contains("scripted", plain);

            var off = new HtmlDocumentBuilder().SetHtmlContent(html).SetEnableJavascript(false).SetBackground(false)
                .SetLoadImages(false).SetEnableIntelligentShrinking(true).SetMinimumFontSize(8).SetPrintMediaType(true)
                .SetUserStyleSheet("/nonexistent/user.css").SetEnablePlugins(false);
            // The user stylesheet path does not exist, yet the run below must still return PDF
            // bytes, because Text cannot read a null result.
            Assert.Equal(@"--no-background --no-images --disable-javascript --enable-smart-shrinking --minimum-font-size ""8"" --print-media-type --user-style-sheet ""/nonexistent/user.css"" --disable-plugins", off.Document.GetConvertOptions());
            Assert.DoesNotContain("scripted", Text(Converter.Convert(off)));
        }

        [Fact]
        public void DocumentLevelOptionsBecomeSwitches()
        {
            var builder = new HtmlDocumentBuilder().SetCreateExternalLinks(false).SetCreateInternalLinks(true)
                .SetCreateForms(true).SetIncludeInOutline(false).SetAffectPageCounts(true);
            // False values of external links and outline inclusion emit negative switches, and
            // true values emit positive ones.
            Assert.Equal("--disable-external-links --enable-internal-links --enable-forms --exclude-from-outline --pages-count", builder.Document.GetConvertOptions());
        }

        [Fact]
        public void ValuesAreQuotedAndEscapedForTheTool()
        {
            using var page = new LocalPage("<p>x</p>");
            var builder = new HtmlDocumentBuilder().SetPageUri(page.Url)
                .SetCustomHeaders(new Dictionary<string, string> { ["X-Quote"] = @"Say ""hi"" C:\dir\" });
            // Embedded quotes become \" and the trailing backslash is doubled so that it does not
            // escape the closing quote. The backslash inside C:\dir stays single because no quote
            // follows it.
            Assert.Equal(@"--custom-header ""X-Quote"" ""Say \""hi\"" C:\dir\\""", builder.Document.GetConvertOptions());
            Assert.NotNull(Converter.Convert(builder));
            // The page receives the value unchanged, so the escaping survives the tool's argument
            // parsing.
            Assert.Equal(@"Say ""hi"" C:\dir\", page.Headers["X-Quote"]);
        }

        [Fact]
        public void DictionaryEntriesBecomeRepeatedSwitches()
        {
            var builder = new HtmlDocumentBuilder().SetReplacements(new Dictionary<string, string> { ["a"] = "1", ["b"] = "x y" });
            // Each entry gets its own --replace switch, and "x y" stays one argument because it is
            // quoted.
            Assert.Equal(@"--replace ""a"" ""1"" --replace ""b"" ""x y""", builder.Document.GetConvertOptions());
        }

        [Fact]
        public void MarginsAreSetSideBySide()
        {
            var builder = new HtmlDocumentBuilder().SetMarginTop(10).SetMarginLeft(5);
            // Setting two sides leaves the other two unset and out of the text. The sides come out
            // as bottom, left, right, top, whatever the call order.
            Assert.Equal(@"-L ""5"" -T ""10""", builder.Document.GetConvertOptions());

            // SetMargins(1, 2, 3, 4) sets top, right, bottom and left; the Margins object then
            // sets only Top, so the other sides keep 2, 3 and 4 while top becomes 20.
            builder.SetMargins(1, 2, 3, 4).SetMargins(new Margins { Top = 20 });
            Assert.Equal(@"-B ""3"" -L ""4"" -R ""2"" -T ""20""", builder.Document.GetConvertOptions());
        }

        [Fact]
        public void PaperSizeAndCustomSizeReplaceEachOther()
        {
            var builder = new HtmlDocumentBuilder().SetPaperSize(100, 200).SetPaperSize(PaperSize.Legal);
            // The named size replaced the custom one, so no --page-width or --page-height remains.
            Assert.Equal(@"-s ""Legal""", builder.Document.GetConvertOptions());

            builder.SetPaperSize(100, 200);
            // Setting the custom size again clears the named size in turn.
            Assert.Equal(@"--page-width ""100"" --page-height ""200""", builder.Document.GetConvertOptions());
        }

        [Fact]
        public void LastContentSourceWins()
        {
            using var page = new LocalPage("<p>Latest source</p>");
            // Each content setter blanks the others. If the inline text or the missing file were
            // still used, the run would show stale text or fail.
            var builder = new HtmlDocumentBuilder().SetHtmlContent("<p>Stale inline</p>")
                .SetHtmlFilePath("/nonexistent/stale.html").SetPageUri(page.Url);
            Assert.Contains("Latest source", Text(Converter.Convert(builder)));
        }

        [Fact]
        public void HeaderAndFooterSourcesReplaceEachOther()
        {
            // For the header, the URI comes first and the content second, so the content wins and
            // a temp page is made. For the footer the order is reversed, so its URI wins and no
            // footer page is written.
            var builder = new HtmlDocumentBuilder().SetHeaderHtmlUri("header.html").SetHeaderHtmlContent("<b>h</b>")
                .SetFooterHtmlContent("<b>f</b>").SetFooterHtmlUri("footer.html");
            var list = new List<string>();
            string options = builder.Document.GetConvertOptions(list);
            // The pages are deleted before the assertion, so a failing assertion leaves none
            // behind.
            list.ForEach(builder.Document.DeleteFileIfExists);
            Assert.Equal($@"--enable-internal-links --header-html ""{Assert.Single(list)}"" --footer-html ""footer.html""", options);
        }
    }
}
