/*
 * Runs the native wkhtmltopdf executable from PdfInput.WKHtmlPath for one conversion. Inline HTML is
 * written to the tool's standard input, a file path or URL is passed as its argument, and the PDF
 * is read from its standard output. When the tool exits with a code other than 0, its
 * standard-error text goes into PdfInput.Error.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using ALVOVIA.HtmlToPDF.Settings;

namespace ALVOVIA.HtmlToPDF
{
    internal static class WkhtmlDriver
    {
        #region Methods

        /// <summary>
        /// Converts the input's content source to PDF.
        /// </summary>
        /// <param name="input">Conversion input; its Error is set when the tool fails</param>
        /// <returns>PDF bytes, or null when the tool wrote none</returns>
        public static byte[] Convert(PdfInput input)
        {
            string executable = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "wkhtmltopdf.exe" : "wkhtmltopdf";
            bool fromStandardInput = !string.IsNullOrEmpty(input.HtmlContent);
            string source = fromStandardInput ? "-"
                : $"\"{PdfDocument.QuoteArgumentContent(!string.IsNullOrEmpty(input.FilePath) ? input.FilePath : input.Uri)}\"";

            var startInfo = new ProcessStartInfo
            {
                FileName = Path.Combine(input.WKHtmlPath, executable),
                // The last "-" sends the PDF to standard output.
                Arguments = $"-q {input.Switches} {source} -",
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };

            using (var process = Process.Start(startInfo))
            using (var output = new MemoryStream())
            {
                // Both output streams are drained at once, so a full pipe never blocks the tool.
                Task<string> errorText = process.StandardError.ReadToEndAsync();
                Task copy = process.StandardOutput.BaseStream.CopyToAsync(output);

                if (fromStandardInput)
                {
                    try
                    {
                        process.StandardInput.BaseStream.Write(Encoding.UTF8.GetBytes(input.HtmlContent));
                    }
                    catch (IOException)
                    {
                        // The tool stopped reading, e.g. on a bad switch; its exit code and error
                        // text below tell why.
                    }
                }
                process.StandardInput.Close();

                copy.Wait();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    input.Error = errorText.Result;

                return output.Length > 0 ? output.ToArray() : null;
            }
        }

        #endregion
    }
}
