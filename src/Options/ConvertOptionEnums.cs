/*
 * Option enums; Orientation and PaperSize values are written to the -O and -s switches as member
 * names.
 */
namespace ALVOVIA.HtmlToPDF.Options
{
    public enum ContentDisposition
    {
        Attachment,
        Inline
    }

    public enum Orientation
    {
        Landscape,
        Portrait
    }

    public enum ImageFormat
    {
        jpeg,
        png
    }

    /// <summary>
    /// Page sizes wkhtmltopdf takes for -s, by name.
    /// </summary>
    public enum PaperSize
    {
        A0, A1, A2, A3, A4, A5, A6, A7, A8, A9,
        B0, B1, B2, B3, B4, B5, B6, B7, B8, B9, B10,
        C5E,
        Comm10E,
        DLE,
        Executive,
        Folio,
        Ledger,
        Legal,
        Letter,
        Tabloid
    }
}
