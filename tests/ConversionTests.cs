/*
 * Jobs 1-7: the conversion entry points and registration, on the real wkhtmltopdf, and how each
 * reports a failure.
 */
using ALVOVIA.HtmlToPDF.Options;
using ALVOVIA.HtmlToPDF.Settings;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Xunit;

namespace ALVOVIA.HtmlToPDF.Tests
{
    public class ConversionTests : ConverterTests
    {
        /// <summary>
        /// A folder that cannot exist, so the tool exits with code 1 and each way the converter
        /// reports a failure can be exercised.
        /// </summary>
        private const string MissingFile = "/nonexistent/missing.html";

        [Fact]
        public void InlineHtmlBecomesPdfText()
        {
            // Inline HTML reaches the tool on standard input, and pdftotext reading the text back
            // shows the content landed on the page.
            byte[] pdf = Converter.Convert(new HtmlDocumentBuilder().SetHtmlContent("<p>Inline greeting</p>"));
            Assert.Contains("Inline greeting", Text(pdf));
        }

        [Fact]
        public void HtmlFileBecomesPdfText()
        {
            // A random name in the temp folder keeps runs apart; the finally block deletes the
            // file even when the assertion fails.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".html");
            File.WriteAllText(path, "<p>Text from a file</p>");
            try
            {
                Assert.Contains("Text from a file", Text(Converter.Convert(new HtmlDocumentBuilder().SetHtmlFilePath(path))));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void PageUriBecomesPdfText()
        {
            // LocalPage binds a free loopback port, so the URL source is fetched over real HTTP
            // without any outside network.
            using var page = new LocalPage("<p>Served on loopback</p>");
            Assert.Contains("Served on loopback", Text(Converter.Convert(new HtmlDocumentBuilder().SetPageUri(page.Url))));
        }

        [Fact]
        public void HandBuiltDocumentAppliesItsGroups()
        {
            // The settings groups are set directly instead of through the builder, so each group
            // object is turned into switches as given.
            var document = new PdfDocument
            {
                HtmlContent = "<p>Hand built</p><script>document.write('scripted')</script>",
                Global = new GlobalSettings { PaperSize = PaperSize.Letter, Orientation = Orientation.Landscape },
                Web = new WebSettings { EnableJavascript = false },
                Load = new LoadSettings { ZoomFactor = 1.2 },
                Header = new HeaderSettings { Center = "Head" },
                Footer = new FooterSettings { Right = "Foot" }
            };
            byte[] pdf = Converter.Convert(document);
            string text = Text(pdf);
            Assert.Contains("Hand built", text);
            // With JavaScript disabled the script's document.write never runs, so its text must be
            // missing.
            Assert.DoesNotContain("scripted", text);
            // Letter is 612 x 792 points in portrait; landscape swaps them to 792 x 612, which
            // pdfinfo prints as the page size.
            Assert.Contains("792 x 612 pts (letter)", Info(pdf));
        }

        [Fact]
        public void ErrorOverloadReturnsTheToolErrorWithoutThrowing()
        {
            // On success the error out-parameter must be an empty string, not null.
            Assert.NotNull(Converter.Convert(new HtmlDocumentBuilder().SetHtmlContent("<p>fine</p>"), out string error));
            Assert.Equal("", error);

            Converter.Convert(new HtmlDocumentBuilder().SetHtmlFilePath(MissingFile), out error);
            // On failure the tool's exit message comes back through the out-parameter instead of
            // being thrown.
            Assert.Contains("Exit with code 1", error);
        }

        [Fact]
        public void ThrowingConversionCarriesTheToolErrorAndRemovesTempPages()
        {
            // Snapshot of the pdfgen-*.html files in the temp folder; inline header and footer
            // content each become such a page.
            string[] before = TempPages();
            Assert.NotNull(PdfConvert.ConvertHtmlToPdf(new HtmlDocumentBuilder().SetHtmlContent("<p>fine</p>").SetHeaderHtmlContent("<b>h</b>")));

            var failing = new HtmlDocumentBuilder().SetHtmlFilePath(MissingFile).SetFooterHtmlContent("<b>f</b>");
            // The static overload throws a plain Exception whose message carries the tool's error
            // text.
            var ex = Assert.Throws<Exception>(() => PdfConvert.ConvertHtmlToPdf(failing.Document));
            Assert.Contains("Exit with code 1", ex.Message);
            // The listing must match the snapshot, so the footer page written for the failing run
            // is removed even though the run failed.
            Assert.Equal(before, TempPages());
        }

        [Fact]
        public void InstanceOverloadsLogFailures()
        {
            var logger = new ListLogger();
            // The instance overload returns null on failure and logs the error rather than
            // throwing; ListLogger captures the formatted message.
            Assert.Null(new PdfConvert(logger).Convert(new HtmlDocumentBuilder().SetHtmlFilePath(MissingFile)));
            Assert.Contains(logger.Messages, m => m.Contains("Exit with code 1"));
        }

        [Fact]
        public void MissingToolFolderIsReportedAsAnError()
        {
            // The base constructor resets the folder to /usr/bin before each test, so this change
            // does not leak into later tests.
            WkhtmltopdfConfiguration.NativeLibPath = "/nonexistent";
            Assert.Null(Converter.Convert(new HtmlDocumentBuilder().SetHtmlContent("<p>x</p>"), out string error));
            // On a non-Windows host the executable path is the folder joined with wkhtmltopdf, and
            // the error text names that path.
            Assert.Contains("/nonexistent/wkhtmltopdf", error);
        }

        [Fact]
        public void AddWkhtmltopdfRegistersTheConverter()
        {
            // Cleared first, so the assertion below proves that the registration itself wrote the
            // folder.
            WkhtmltopdfConfiguration.NativeLibPath = null;
            var provider = new ServiceCollection().AddLogging().AddWkhtmltopdf("/usr/bin").BuildServiceProvider();
            Assert.IsType<PdfConvert>(provider.GetRequiredService<IPdfConvert>());
            Assert.Equal("/usr/bin", WkhtmltopdfConfiguration.NativeLibPath);
        }

        [Fact]
        public void AddWkhtmltopdfRejectsAMissingFolder()
        {
            var ex = Assert.Throws<Exception>(() => new ServiceCollection().AddWkhtmltopdf("/nonexistent/wk"));
            Assert.Equal("Folder containing wkhtmltopdf not found, searched for /nonexistent/wk", ex.Message);
        }

        /// <summary>
        /// Keeps every formatted log message; IsEnabled answers true for all levels, so nothing is
        /// filtered out.
        /// </summary>
        private sealed class ListLogger : ILogger<PdfConvert>
        {
            public List<string> Messages { get; } = new List<string>();

            public IDisposable BeginScope<TState>(TState state) => null;

            public bool IsEnabled(LogLevel logLevel) => true;

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
                => Messages.Add(formatter(state, exception));
        }
    }
}
