/*
 * Job 9, the global output options, and the boolean switches that must follow their value.
 */
using ALVOVIA.HtmlToPDF.Settings;
using Xunit;

namespace ALVOVIA.HtmlToPDF.Tests
{
    public class GlobalOptionTests : ConverterTests
    {
        [Fact]
        public void GlobalOptionsBecomeSwitchesAndConvert()
        {
            // A random temp path for the cookie jar the tool writes; the outline dump goes next to
            // it with .xml appended.
            string jar = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var builder = new HtmlDocumentBuilder().SetHtmlContent("<p>Global</p>")
                .SetColorMode(true).SetLosslessCompression(false).SetOutputDpi(300).SetPageOffset(3)
                .SetCopyCount(2).SetCopyCollation(true).SetOutlineGeneration(true).SetOutlineDepth(2)
                .SetOutlineDumpFile(jar + ".xml").SetDocumentTitle("Report").SetMaxImageDpi(150).SetImageQuality(80)
                .SetCookieTextFile(jar).SetViewportSize("800x600").SetReplacements(new Dictionary<string, string> { ["k"] = "v" });
            // Value-taking switches get their value in double quotes, while flags such as -g and
            // --collate stand alone. SetLosslessCompression(false) yields --no-pdf-compression,
            // and the replacement becomes --replace with the key and the value as two quoted
            // arguments.
            Assert.Equal($@"-g --no-pdf-compression --dpi ""300"" --page-offset ""3"" --copies ""2"" --collate --outline --outline-depth ""2"" --dump-outline ""{jar}.xml"" --title ""Report"" --image-dpi ""150"" --image-quality ""80"" --cookie-jar ""{jar}"" --viewport-size ""800x600"" --replace ""k"" ""v""",
                builder.Document.GetConvertOptions());
            try
            {
                // The real tool must also accept this switch text and leave an empty error.
                Assert.Contains("Global", Text(Converter.Convert(builder, out string error)));
                Assert.Equal("", error);
            }
            finally
            {
                File.Delete(jar);
            }
        }

        [Fact]
        public void PlainBooleanSwitchesAreEmittedOnlyForTrue()
        {
            HtmlDocumentBuilder Flags(bool on) => new HtmlDocumentBuilder().SetColorMode(on).SetCopyCollation(on)
                .SetHeaderLineSeparator(on).SetFooterLineSeparator(on).SetAffectPageCounts(on);
            // The output order differs from the call order, so the order of the switches is fixed
            // by the document, not by the order of the setter calls.
            Assert.Equal("--pages-count --header-line --footer-line -g --collate", Flags(true).Document.GetConvertOptions());
            // With every flag false nothing is emitted; no negated forms are added.
            Assert.Equal("", Flags(false).Document.GetConvertOptions());
        }

        [Fact]
        public void ColorModeFalseKeepsColour()
        {
            byte[] Pixel(bool grayScale)
            {
                var builder = new HtmlDocumentBuilder().SetHtmlContent("<div style=\"background:#f00;height:2000px\">x</div>").SetColorMode(grayScale);
                // At -r 10 the page renders at 10 dpi, and -x 40 -y 60 -W 1 -H 1 crops one pixel
                // inside the 2000px red block. The last three bytes of pdftoppm's PPM output are
                // that pixel's red, green and blue values.
                return Poppler("pdftoppm", Converter.Convert(builder), "-r 10 -l 1 -x 40 -y 60 -W 1 -H 1 {0}")[^3..];
            }
            // SetColorMode(false) keeps pure red; true emits -g, and the pixel comes back grey
            // with three equal channels.
            Assert.Equal(new byte[] { 255, 0, 0 }, Pixel(false));
            byte[] gray = Pixel(true);
            Assert.True(gray[0] == gray[1] && gray[1] == gray[2]);
        }

        [Fact]
        public void LosslessCompressionTrueKeepsCompressionOn()
        {
            // True adds nothing and only false adds a switch; setting UseCompression directly on
            // the settings gives the same empty text.
            Assert.Equal("", new HtmlDocumentBuilder().SetLosslessCompression(true).Document.GetConvertOptions());
            Assert.Equal("--no-pdf-compression", new HtmlDocumentBuilder().SetLosslessCompression(false).Document.GetConvertOptions());
            var direct = new Settings.PdfDocument { Global = new GlobalSettings { UseCompression = true } };
            Assert.Equal("", direct.GetConvertOptions());
        }
    }
}
