/*
 * Option enums; Orientation values are written to the -O switch as member names.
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
}
