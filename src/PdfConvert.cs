/*
 * Runs a PdfDocument through WkhtmlDriver and returns the PDF bytes, with three ways of reporting
 * errors. The instance Convert overloads log failures through the injected logger and return null
 * when an exception escapes. The public static ConvertHtmlToPdf throws when any error is reported,
 * and the private overload returns the error text through an out parameter. Every path builds a
 * PdfInput from the shared WkhtmltopdfConfiguration.NativeLibPath and the document's source
 * fields. The temporary files made while building the switches are deleted once the driver returns
 * or fails.
 */
using Microsoft.Extensions.Logging;
using System;
using ALVOVIA.HtmlToPDF.Options;
using ALVOVIA.HtmlToPDF.Settings;

namespace ALVOVIA.HtmlToPDF
{
    public class PdfConvert : IPdfConvert
    {
        #region Member

        /// <summary>
        /// Injected through the constructor; all the instance overloads log through it.
        /// </summary>
        private readonly ILogger<PdfConvert> _logger = null;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfConvert" /> class.
        /// </summary>
        public PdfConvert(ILogger<PdfConvert> logger)
        {
            _logger = logger;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Convert Html to PDF
        /// </summary>
        /// <param name="document">Document to convert</param>
        /// <returns>PDF bytes</returns>
        public byte[] Convert(PdfDocument document)
        {
            try
            {
                string error = "";
                byte[] result = ConvertHtmlToPdf(document, out error);

                // A non-empty error is logged but the result is still returned, so the caller can
                // get bytes or null together with a logged error.
                if (!String.IsNullOrWhiteSpace(error))
                    _logger.LogError(error, "PdfConvert.Convert");

                return result;
            }
            catch (Exception ex)
            {
                // Exceptions that escape the private overload, for example from GetConvertOptions,
                // are logged and turned into a null result.
                _logger.LogError(ex, "PdfConvert.Convert");
            }

            return null;
        }

        /// <summary>
        /// Convert Html to PDF
        /// </summary>
        /// <param name="config">Config to convert pdf</param>
        /// <returns>PDF bytes</returns>
        public byte[] Convert(HtmlDocumentBuilder config)
        {
            try
            {
                string error = "";
                // Reads the builder's live document, so every setter called on the builder before
                // this point is included.
                byte[] result =  ConvertHtmlToPdf(config.Document, out error);

                if (!String.IsNullOrWhiteSpace(error))
                    _logger.LogError(error, "PdfConvert.Convert");

                return result;
            }
            catch (Exception ex) 
            {
                _logger.LogError(ex, "PdfConvert.Convert");
            }

            return null;
        }

        /// <summary>
        /// Leaves the error text to the caller instead of logging it. Only exceptions are logged,
        /// and they produce null with error left empty.
        /// </summary>
        public byte[] Convert(HtmlDocumentBuilder config , out string error)
        {
            error = "";
            try
            {
                return ConvertHtmlToPdf(config.Document, out error);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "PdfConvert.Convert");
            }
            return null;
        }




        /// <summary>
        /// Same steps as the private overload, but after cleanup any error text from the driver or
        /// from a caught exception is rethrown as a single Exception.
        /// </summary>
        public static byte[] ConvertHtmlToPdf(PdfDocument document)
        {
            string tErrorStr = "";
            byte[] result = null;
            var tempFiles = new System.Collections.Generic.List<string>();

            // GetConvertOptions adds to tempFiles the files it produces while building the switch
            // list. The list is kept here so those files can be removed after conversion.
            var dataIn = new PdfInput
            {
                WKHtmlPath = WkhtmltopdfConfiguration.NativeLibPath,
                FilePath = document.HtmlFilePath,
                Uri = document.Url,
                HtmlContent = document.HtmlContent,
                Switches = document.GetConvertOptions(tempFiles),
                Error = ""
            };

            try
            {

                result = WkhtmlDriver.Convert(dataIn);
                // The driver reports failures by writing dataIn.Error, which is read back here.
                tErrorStr = dataIn.Error;
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, becomes the error message.
                tErrorStr = ex.ToString();
            }
            finally
            {
                // Runs in finally, so the temporary files are removed whether the driver succeeded
                // or threw.
                foreach (var file in tempFiles)
                {
                    document.DeleteFileIfExists(file);
                }
            }
            // Cleanup has already run by the time this throws.
            if (!string.IsNullOrWhiteSpace(tErrorStr))
                throw new Exception(tErrorStr);

            return result;
        }

        public static byte[] ConvertHtmlToPdf(HtmlDocumentBuilder config)
        {
            // Passes the builder's live document to the throwing overload.
            return ConvertHtmlToPdf(config.Document);
        }
        private static byte[] ConvertHtmlToPdf(PdfDocument document, out string error)
        {
            error = "";
            byte[] result = null;
            var tempFiles = new System.Collections.Generic.List<string>();
            
            var dataIn = new PdfInput
                   {
                       WKHtmlPath = WkhtmltopdfConfiguration.NativeLibPath,
                       FilePath = document.HtmlFilePath,
                       Uri = document.Url,
                       HtmlContent = document.HtmlContent,
                       Switches = document.GetConvertOptions(tempFiles),
                       Error = ""
                   };

            try
            {
              
                // Same driver call as the throwing overload. Here the error stays in the out
                // parameter and nothing is thrown.
                result = WkhtmlDriver.Convert(dataIn);
                error = dataIn.Error;
            }
            catch (Exception ex)
            {
                error = ex.ToString();
            }
            finally
            {
                // Temporary files are deleted in finally, as in the throwing overload.
                foreach (var file in tempFiles)
                {
                    document.DeleteFileIfExists(file);
                }
            }

            return result;
        }

        #endregion
    }

}
