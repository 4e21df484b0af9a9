/*
 * Holds page-rendering options such as backgrounds, images, JavaScript, shrinking, fonts, print
 * media, encoding, style sheet and plugins. PdfDocument turns each non-null property into a
 * switch, and null properties leave the renderer's defaults in place.
 */
using ALVOVIA.HtmlToPDF.Options;
using ALVOVIA.HtmlToPDF.Settings.Interfaces;
namespace ALVOVIA.HtmlToPDF.Settings
{
    public class WebSettings : ISettings
    {
        /// <summary>
        /// Each true/false pair emits the first name for true and the second for false, e.g.
        /// LoadImages = false gives --no-images.
        /// </summary>
        [BoolOptionFlag("--background", "--no-background")]
        public bool? Background { get; set; }
        [BoolOptionFlag("--images", "--no-images")]
        public bool? LoadImages { get; set; }
        // Allow web pages to run JavaScript
        [BoolOptionFlag("--enable-javascript", "--disable-javascript")]
        public bool? EnableJavascript { get; set; }
        // Enable the intelligent shrinking strategy used by WebKit that makes the pixel/dpi ratio non-constant (default true)
        [BoolOptionFlag("--enable-smart-shrinking", "--disable-smart-shrinking")]
        public bool? EnableIntelligentShrinking { get; set; }
        // Minimum font size (default 5)
        [OptionFlag("--minimum-font-size")]
        public int? MinimumFontSize { get; set; }
        /// <summary>
        /// Booleans left null emit neither switch.
        /// </summary>
        [BoolOptionFlag("--print-media-type", "--no-print-media-type")]
        public bool? PrintMediaType { get; set; }
        // Set the default text encoding, for input
        [OptionFlag("--encoding")]
        public string DefaultEncoding { get; set; }
        // Specify a user style sheet, to load with every page
        [OptionFlag("--user-style-sheet")]
        public string UserStyleSheet { get; set; }
        // Enable installed plugins (Flash, Java etc.) (default false)
        [BoolOptionFlag("--enable-plugins","--disable-plugins")]
        public bool? EnablePlugins { get; set; }
    }
}
