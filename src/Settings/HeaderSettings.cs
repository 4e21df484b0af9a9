/*
 * Holds header options that become --header-* switches through PdfDocument's reflection. A header
 * comes either from a URL or from inline HTML, and each setter blanks the other source to an empty
 * string.
 */
using ALVOVIA.HtmlToPDF.Options;
using ALVOVIA.HtmlToPDF.Settings.Interfaces;
namespace ALVOVIA.HtmlToPDF.Settings
{
    public class HeaderSettings : ISettings
    {
        private string _htmlUrl;

        private string _htmlContent;
        [OptionFlag("--header-font-size")]
        public int? FontSize { get; set; }
        [OptionFlag("--header-font-name")]
        public string FontName { get; set; }
        // Left aligned header text
        [OptionFlag("--header-left")]
        public string Left { get; set; }
        // Centered header text
        [OptionFlag("--header-center")]
        public string Center { get; set; }
        [OptionFlag("--header-right")]
        public string Right { get; set; }
        // Display horizontal line below header
        [OptionFlag("--header-line")]
        public bool? Line { get; set; }
        // Space (distance) between header and content area (default 0 mm)
        [OptionFlag("--header-spacing")]
        public double? Spacing { get; set; }
        // Load html file from Url for header
        [OptionFlag("--header-html")]
        public string HtmlUrl
        {
            get => _htmlUrl;
            set
            {
                // A URL empties HtmlContent, so SetHeaderFooterFile no longer writes a temp file
                // for this header.
                _htmlUrl = value;
                _htmlContent = "";
            }
        }

        // Html string to use as Header. It does not map to header-html switch
        public string HtmlContent
        {
            get => _htmlContent;
            set
            {
                // This property has no switch attribute, so it is never emitted directly.
                // PdfDocument writes it into a temp HTML file and assigns that path to HtmlUrl.
                _htmlContent = value;
                _htmlUrl = "";
            }
        }

        /// <summary>
        /// Returns the same switch name that the HtmlUrl attribute declares.
        /// </summary>
        internal string GetHtmlUrlKey()
        {
            return "--header-html";
        }
    }
}
