/*
 * Holds page-wide renderer options. PdfDocument reflects over this class and turns each non-null
 * property that carries a switch attribute into a command-line switch. The paper size and an
 * explicit page width or height are mutually exclusive through their setters, so the last one
 * assigned wins. The constructor sets PageMargins to a new Margins object, so it starts non-null.
 */
using ALVOVIA.HtmlToPDF.Options;
using ALVOVIA.HtmlToPDF.Settings.Interfaces;
namespace ALVOVIA.HtmlToPDF.Settings
{
    public class GlobalSettings : ISettings
    {
        /// <summary>
        /// Backing fields for PaperSize, PageWidth and PageHeight, whose setters clear one another.
        /// </summary>
        private PaperSize? _paperSize;

        private double? _pageWidth;

        private double? _pageHeight;

        public GlobalSettings()
        {
            PageMargins = new Margins();
        }

        /// <summary>
        /// Enum values are written by member name, e.g. Landscape gives -O "Landscape".
        /// </summary>
        [OptionFlag("-O")]
        public Orientation? Orientation { get; set; }
        /// <summary>
        /// For booleans under a plain OptionFlag, the bare switch is emitted only for true.
        /// </summary>
        [OptionFlag("-g")]
        public bool? IsGrayScale { get; set; }
        // True leaves the renderer's compression on (no switch), false turns it off
        [BoolOptionFlag("", "--no-pdf-compression")]
        public bool? UseCompression { get; set; }
        [OptionFlag("--dpi")]
        public int? DPI { get; set; }
        [OptionFlag("--page-offset")]
        public int? PageOffset { get; set; }
        [OptionFlag("--copies")]
        public int? Copies { get; set; }
        [OptionFlag("--collate")]
        public bool? Collate { get; set; }
        [BoolOptionFlag("--outline","--no-outline")]
        public bool? Outline { get; set; }
        // Depth of the outline entries per level (default 4)
        [OptionFlag("--outline-depth")]
        public int? OutlineDepth { get; set; }
        // Dump the outline to the file to be use with --load-outline
        [OptionFlag("--dump-outline")]
        public string DumpOutline { get; set; }
        [OptionFlag("--title")]
        public string DocumentTitle { get; set; }
        // Image reslution (default 300DPI)
        [OptionFlag("--image-dpi")]
        public int? ImageDPI { get; set; }
        // Set image quality (in percentage)
        [OptionFlag("--image-quality")]
        public int? ImageQuality { get; set; }
        // Read and write cookies from and to the supplied cookie jar file
        [OptionFlag("--cookie-jar")]
        public string CookieJar { get; set; }
        // Paper size
        [OptionFlag("-s")]
        public PaperSize? PaperSize
        {
            get => _paperSize;
            // Choosing a paper size drops both custom dimensions, so PageWidth = 210 followed by a
            // PaperSize assignment leaves PageWidth null.
            set
            {
                _paperSize = value;
                _pageWidth = null;
                _pageHeight = null;
            }
        }
        [OptionFlag("--page-width")]
        public double? PageWidth
        {
            get => _pageWidth;
            set
            {
                // Only the paper size is cleared, so width and height can be set one after the
                // other and both are kept.
                _pageWidth = value;
                _paperSize = null;
            }
        }
        [OptionFlag("--page-height")]
        public double? PageHeight
        {
            get => _pageHeight;
            set
            {
                _pageHeight = value;
                _paperSize = null;
            }
        }
        // Page Margins
        public Margins PageMargins { get; set; }
        // The viewport size to use for JavaScript rendering.
        [OptionFlag("--viewport-size")]
        public string ViewportSize { get; set; }
        /// <summary>
        /// Each entry becomes its own switch, e.g. {"a","b"} gives --replace "a" "b".
        /// </summary>
        [OptionFlag("--replace")]
        public Dictionary<string, string> Replacements { get; set; }
    }
}
