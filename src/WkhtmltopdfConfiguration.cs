/*
 * Holds the process-wide folder of the native wkhtmltopdf tool and provides a service-collection
 * extension that sets this folder and registers PdfConvert as IPdfConvert. The path is static, so
 * every conversion in the process reads the same value.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using System;
using System.IO;


namespace ALVOVIA.HtmlToPDF
{
    public static class WkhtmltopdfConfiguration
    {
        /// <summary>
        /// Any class that converts from html to pdf will need (this is how you set the location explicitly)
        /// </summary>
        public static string NativeLibPath { get; set; }

        /// <summary>
        /// Sets the native library path and registers the pdf converter with the service collection.
        /// </summary>
        /// <param name="wkhtmltopdfRelativePath">Folder containing wkhtmltopdf, relative to the application base directory.</param>
        public static IServiceCollection AddWkhtmltopdf(this IServiceCollection services, string wkhtmltopdfRelativePath = "WkhtmlNativeLib")
        {
            // For the default argument this gives the base directory plus WkhtmlNativeLib. An
            // absolute argument replaces the base directory entirely under Path.Combine.
            NativeLibPath= System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, wkhtmltopdfRelativePath);
            // The path is already stored when this check throws, and nothing has been registered
            // yet.
            if (!Directory.Exists(NativeLibPath))
            {
                throw new Exception($"Folder containing wkhtmltopdf not found, searched for {NativeLibPath}");
            }
            // TryAdd keeps any IPdfConvert registration that already exists. Transient means each
            // resolve creates a new PdfConvert.
            services.TryAddTransient<IPdfConvert, PdfConvert>();
            return services;
        }
    }
}
