/*
 * Shared by the tests: the converter pointed at Debian's wkhtmltopdf, poppler's tools to read a PDF
 * back, and a page served on 127.0.0.1 that records the headers it receives.
 */
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

// WkhtmltopdfConfiguration.NativeLibPath is process-wide, and some tests change it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ALVOVIA.HtmlToPDF.Tests
{
    public abstract class ConverterTests
    {
        protected readonly PdfConvert Converter = new PdfConvert(NullLogger<PdfConvert>.Instance);

        protected ConverterTests()
        {
            WkhtmltopdfConfiguration.NativeLibPath = "/usr/bin";
        }

        /// <summary>
        /// Runs a poppler tool on the PDF and returns its standard output; {0} in args is the PDF's path.
        /// </summary>
        protected static byte[] Poppler(string tool, byte[] pdf, string args)
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, pdf);
            try
            {
                using var process = Process.Start(new ProcessStartInfo(tool, string.Format(args, path)) { RedirectStandardOutput = true });
                using var output = new MemoryStream();
                process.StandardOutput.BaseStream.CopyTo(output);
                process.WaitForExit();
                return output.ToArray();
            }
            finally
            {
                File.Delete(path);
            }
        }

        protected static string Text(byte[] pdf) => Encoding.UTF8.GetString(Poppler("pdftotext", pdf, "{0} -"));

        protected static string Info(byte[] pdf) => Encoding.UTF8.GetString(Poppler("pdfinfo", pdf, "{0}"));

        protected static string[] TempPages() => Directory.GetFiles(Path.GetTempPath(), "pdfgen-*.html");
    }

    /// <summary>
    /// Serves one HTML page on 127.0.0.1 and keeps the headers of the last request.
    /// </summary>
    public sealed class LocalPage : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public string Url { get; }

        public NameValueCollection Headers { get; private set; }

        public LocalPage(string html)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = await _listener.GetContextAsync(); }
                    catch { return; }
                    Headers = context.Request.Headers;
                    context.Response.ContentType = "text/html; charset=utf-8";
                    context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(html));
                    context.Response.Close();
                }
            });
        }

        public void Dispose() => _listener.Close();
    }
}
