/*
 * Load error policies, written to the switch by their member name.
 */
namespace ALVOVIA.HtmlToPDF.Settings
{
    public enum ContentErrorHandling
    {
        Abort,
        Skip,
        Ignore
    }
}
