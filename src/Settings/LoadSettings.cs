/*
 * Holds page-loading options such as credentials, script timing, proxy, extra HTTP headers and
 * cookies. PdfDocument emits a switch for each non-null attributed property, and unset ones emit
 * nothing. LoadErrorHandling is written by its enum member name, e.g. Skip.
 */
using ALVOVIA.HtmlToPDF.Options;
using ALVOVIA.HtmlToPDF.Settings.Interfaces;
namespace ALVOVIA.HtmlToPDF.Settings
{
    public class LoadSettings : ISettings
    {
        [OptionFlag("--username")]
        public string Username { get; set; }
        /// <summary>
        /// Like every string option, this value is escaped by QuoteArgumentContent and written
        /// inside double quotes.
        /// </summary>
        [OptionFlag("--password")]
        public string Password { get; set; }
        // Wait some milliseconds for javascript finish (default 200)
        [OptionFlag("--javascript-delay")]
        public int? JSDelay { get; set; }
        // Zoom factor (default 1)
        [OptionFlag("--zoom")]
        public double? ZoomFactor { get; set; }
        // Do not allow web pages to access the local filesystem (default false)
        [BoolOptionFlag("--disable-local-file-access", "--enable-local-file-access")]
        public bool? BlockLocalFileAccess { get; set; }
        // Abort rendering if a script is running for too long (default false)
        [BoolOptionFlag("--stop-slow-scripts", "--no-stop-slow-scripts")]
        public bool? StopSlowScript { get; set; }
        /// <summary>
        /// A BoolOptionFlag emits its first name for true and its second for false, so
        /// DebugJavascript = false gives --no-debug-javascript.
        /// </summary>
        [BoolOptionFlag("--debug-javascript", "--no-debug-javascript")]
        public bool? DebugJavascript { get; set; }
        // Specify how to handle pages that fail to load: abort, ignore or skip (default abort)
        [OptionFlag("--load-error-handling")]
        public ContentErrorHandling? LoadErrorHandling { get; set; }
        // Use a proxy
        [OptionFlag("--proxy")]
        public string Proxy { get; set; }
        // Set an additional HTTP header (repeatable)
        [OptionFlag("--custom-header")]
        public Dictionary<string, string> CustomHeaders { get; set; }
        /// <summary>
        /// CustomHeaders and Cookies emit one switch per entry, e.g. --cookie "id" "42".
        /// RepeatCustomHeaders uses the true/false switch pair.
        /// </summary>
        [BoolOptionFlag("--custom-header-propagation", "--no-custom-header-propagation")]
        public bool? RepeatCustomHeaders { get; set; }
        // Set an additional cookie (repeatable)
        [OptionFlag("--cookie")]
        public Dictionary<string, string> Cookies { get; set; }
    }
}
