/*
 * Turns an HTML file or an http(s) URL into a PDF file through the library:
 *   dotnet run --project example -- <html file or http(s) URL> <output.pdf>
 */
using ALVOVIA.HtmlToPDF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

if (args.Length != 2)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- <html file or http(s) URL> <output.pdf>");
    return 2;
}

using var provider = new ServiceCollection()
    .AddLogging(logging => logging.AddConsole())
    .AddWkhtmltopdf("/usr/bin")
    .BuildServiceProvider();

var builder = new HtmlDocumentBuilder();
if (args[0].StartsWith("http://", StringComparison.OrdinalIgnoreCase) || args[0].StartsWith("https://", StringComparison.OrdinalIgnoreCase))
    builder.SetPageUri(args[0]);
else
    builder.SetHtmlFilePath(args[0]);

byte[] pdf = provider.GetRequiredService<IPdfConvert>().Convert(builder);
if (pdf == null)
{
    Console.Error.WriteLine("No PDF came back; the logged error says why.");
    return 1;
}

File.WriteAllBytes(args[1], pdf);
Console.WriteLine($"Wrote {pdf.Length} bytes to {args[1]}");
return 0;
