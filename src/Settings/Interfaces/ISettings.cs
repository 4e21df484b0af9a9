/*
 * Marks a class as a group of renderer settings. PdfDocument.GetConvertBaseOptions recurses into
 * every property whose type implements it.
 */
namespace ALVOVIA.HtmlToPDF.Settings.Interfaces
{
    /// <summary>
    /// Marker for a group of wkhtmltopdf settings.
    /// </summary>
    public interface ISettings
    {
    }
}
