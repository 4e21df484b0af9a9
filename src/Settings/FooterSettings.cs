/*
 * Describes the footer band of the PDF, with each property tagged by the footer switch it maps to.
 * Optional values are nullable, so footer parts never set stay null. Footer HTML comes either from
 * a URL or from inline content. The two use a pair of backing fields whose setters clear each
 * other, so only the last one set remains.
 */
using ALVOVIA.HtmlToPDF.Options;
using ALVOVIA.HtmlToPDF.Settings.Interfaces;

namespace ALVOVIA.HtmlToPDF.Settings
{
    /// <summary>
    /// Settings and properties for the Footer section of a PDF Document.
    /// </summary>
    public class FooterSettings : ISettings
    {
        /// <summary>
        /// Backing fields for the two footer HTML sources. After any setter call at most one of
        /// them is non-empty, and both start as null.
        /// </summary>
        private string _htmlUrl;
        private string _htmlContent;

        /// <summary>
        /// Gets or sets the size of the font of the footer text.
        /// </summary>
        [OptionFlag("--footer-font-size")]
        public int? FontSize { get; set; }

        /// <summary>
        /// Gets or sets the name of the font for the footer.
        /// </summary>
        [OptionFlag("--footer-font-name")]
        public string FontName { get; set; }

        /// <summary>
        /// Gets or sets the Text to be displayed in the left of the footer.
        /// </summary>
        [OptionFlag("--footer-left")]
        public string Left { get; set; }

        /// <summary>
        /// Gets or sets the Text to be displayed in the center of the footer.
        /// </summary>
        [OptionFlag("--footer-center")]
        public string Center { get; set; }

        /// <summary>
        /// Gets or sets the Text to be displayed in the right of the footer.
        /// </summary>
        [OptionFlag("--footer-right")]
        public string Right { get; set; }

        /// <summary>
		/// Gets or sets whether or not to display a line separator.
		/// </summary>
		[OptionFlag("--footer-line")]
        public bool? Line { get; set; }

        /// <summary>
        /// Gets or sets spacing.
        /// </summary>
        [OptionFlag("--footer-spacing")]
        public double? Spacing { get; set; }

        /// <summary>
		/// Gets or sets the URL of the footer content sent in Html. This is set to "" when HtmlContent is set.
		/// </summary>
		[OptionFlag("--footer-html")]
        public string HtmlUrl
        {
            get
            {
                return _htmlUrl;
            }
            set
            {
                _htmlUrl = value;
                // Setting the URL empties the content, so the last of the two setters called wins.
                // For example, HtmlContent "<p>1</p>" followed by HtmlUrl "f.html" leaves
                // HtmlContent "".
                _htmlContent = "";
            }
        }

        /// <summary>
		/// Gets or sets the footer content as Html. HtmlUrl is set to "" when this is set.
		/// </summary>
		public string HtmlContent
        {
            get
            {
                return _htmlContent;
            }
            set
            {
                _htmlContent = value;
                // Mirrors the URL setter. This property has no OptionFlag, so reflection that
                // looks for the attribute skips it.
                _htmlUrl = "";
            }
        }

        /// <summary>
        /// Gets Html Url Key
        /// </summary>
        /// <returns></returns>
        internal string GetHtmlUrlKey()
        {
            // Returns the same switch name that the HtmlUrl attribute carries, without needing
            // reflection.
            return "--footer-html";
        }
    }
}
