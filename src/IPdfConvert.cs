/*
 * Converts a PdfDocument or HtmlDocumentBuilder to bytes; one overload also reports error text.
 */
using ALVOVIA.HtmlToPDF.Settings;
namespace ALVOVIA.HtmlToPDF
{
    public interface IPdfConvert
    {
        byte[] Convert(PdfDocument document);

        byte[] Convert(HtmlDocumentBuilder config);

        byte[] Convert(HtmlDocumentBuilder config, out string error);
    }
}
