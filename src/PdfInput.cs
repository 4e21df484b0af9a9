/*
 * What PdfConvert hands to WkhtmlDriver for one conversion: the folder of the tool, the one content
 * source PdfDocument left non-empty, the switch text, and the error text the driver writes back.
 */
namespace ALVOVIA.HtmlToPDF
{
    internal class PdfInput
    {
        #region Properties

        /// <summary>
        /// Folder that holds the wkhtmltopdf executable.
        /// </summary>
        public string WKHtmlPath { get; set; }

        /// <summary>
        /// Path of the HTML file to convert.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// URL of the page to convert.
        /// </summary>
        public string Uri { get; set; }

        /// <summary>
        /// Inline HTML to convert.
        /// </summary>
        public string HtmlContent { get; set; }

        /// <summary>
        /// Switches built by PdfDocument, already quoted.
        /// </summary>
        public string Switches { get; set; }

        /// <summary>
        /// Standard-error text of a run that failed; written by WkhtmlDriver.
        /// </summary>
        public string Error { get; set; }

        #endregion
    }
}
