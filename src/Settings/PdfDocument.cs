/*
 * Describes one conversion job and builds the renderer's argument text from it. The content source
 * is inline HTML, a URL or a file path, and each setter blanks the other two.
 * GetConvertBaseOptions walks this object and its nested ISettings by reflection, reads OptionFlag
 * and BoolOptionFlag attributes, and escapes values with QuoteArgumentContent. The list overload
 * of GetConvertOptions first wraps inline header and footer HTML with a substitution script,
 * writes it to temp files and records their paths in the caller's list.
 */
using ALVOVIA.HtmlToPDF.Options;
using ALVOVIA.HtmlToPDF.Settings.Interfaces;
using System.Globalization;
using System.Reflection;
using System.Text;
namespace ALVOVIA.HtmlToPDF.Settings
{
    public class PdfDocument : ISettings
    {
        #region Shareable
        /// <summary>
        /// Shared by every instance: _data caches the embedded headfoot.js text and _lock guards
        /// its first load.
        /// </summary>
        private static object _lock = new object();
        private static string _data = "";
        #endregion

        private string _htmlContent;

        private string _url;

        private string _htmlFilePath;

        #region ISettings Members

        // Add external links to PDF (default true)
        [BoolOptionFlag("--enable-external-links", "--disable-external-links")]
        public bool? UseExternalLinks { get; set; }
        // Create links to pages within the PDF (default true)
        [BoolOptionFlag("--enable-internal-links", "--disable-internal-links")]
        public bool? UseLocalLinks { get; set; }
        /* Convert text field to AcroForm data in PDF. No known avaliable fields types.
         * http://wkhtmltopdf.googlecode.com/svn/trunk/doc/user_manual.html (default true)
         */
        [BoolOptionFlag("--enable-forms", "--disable-forms")]
        public bool? ProduceForms { get; set; }
        [BoolOptionFlag("--include-in-outline", "--exclude-from-outline")]
        public bool? IncludeInOutline { get; set; }
        // Include the number of pages ina TOC. Only taken in account with level --dump-outline
        [OptionFlag("--pages-count")]
        public bool? PagesCount { get; set; }

        // inline Html
        public string HtmlContent
        {
            get => _htmlContent;
            set
            {
                _htmlContent = value;
                _htmlFilePath = "";
                _url = "";
            }
        }

        // url
        public string Url
        {
            get => _url;
            set
            {
                _url = value;
                _htmlFilePath = "";
                _htmlContent = "";
            }
        }

        // path
        public string HtmlFilePath
        {
            get => _htmlFilePath;
            set
            {
                _htmlFilePath = value;
                _url = "";
                _htmlContent = "";
            }
        }

        /// <summary>
        /// This property and the three content sources carry no switch attribute, so
        /// GetConvertBaseOptions never emits them.
        /// </summary>
        public string CoverHtml { get; set; }
        // Web settings of document
        public WebSettings Web { get; set; }
        // Header settings of the document
        public HeaderSettings Header { get; set; }
        // Footer settings of the document
        public FooterSettings Footer { get; set; }
        // Loading settings of the document
        public LoadSettings Load { get; set; }
        // Global settings such as page size and orientation
        public GlobalSettings Global { get; set; }
        #endregion

        public PdfDocument()
        {
        }

        /// <summary>
        /// SetHeaderFooterFile must run first, because it fills Header.HtmlUrl, Footer.HtmlUrl and
        /// UseLocalLinks, which the reflection pass then reads. Created paths go into list so the
        /// caller can remove them, e.g. with DeleteFileIfExists. Assigning HtmlUrl empties
        /// HtmlContent, so a repeated call writes no new files.
        /// </summary>
        internal string GetConvertOptions(List<string> list)
        {
            SetHeaderFooterFile(list);
            StringBuilder builder = new StringBuilder();
            builder.Append(GetConvertBaseOptions(this));
            return builder.ToString().Trim();
        }

        internal string GetCoverUrlKey()
        {
            return "cover";
        }

        /// <summary>
        /// This overload writes no header or footer files. Any switches are appended verbatim after
        /// the generated options.
        /// </summary>
        internal string GetConvertOptions(string switches = "")
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(GetConvertBaseOptions(this));
            if (!string.IsNullOrWhiteSpace(switches))
                builder.Append(switches);
            return builder.ToString().Trim();
        }

        /// <summary>
        /// Yields ' --title "Report"' when both parts are non-blank and an empty string otherwise.
        /// The leading space lets results be concatenated.
        /// </summary>
        internal string GetConvertOption(string key, string value)
        {
            if (!string.IsNullOrWhiteSpace(key) && !string.IsNullOrWhiteSpace(value))
            {
                return string.Format(CultureInfo.InvariantCulture, " {0} \"{1}\"", key, QuoteArgumentContent(value));
            }
            return "";
        }

        /// <summary>
        /// Escapes text for use inside a double-quoted argument under Windows argument-parsing
        /// rules. Backslashes are counted and doubled only before a quote or at the end. For
        /// example, a\"b becomes a\\\"b, and C:\dir\ becomes C:\dir\\ so the trailing backslash
        /// cannot escape the closing quote the caller adds.
        /// </summary>
        internal static string QuoteArgumentContent(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            StringBuilder sb = new StringBuilder(value.Length);
            int backslashes = 0;
            foreach (char c in value)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    sb.Append('\\', backslashes * 2 + 1);
                    sb.Append('"');
                }
                else
                {
                    sb.Append('\\', backslashes);
                    sb.Append(c);
                }
                backslashes = 0;
            }
            sb.Append('\\', backslashes * 2);
            return sb.ToString();
        }

        /// <summary>
        /// Wraps header or footer HTML in a full page whose body onload calls subst(). Without the
        /// embedded script, an inline subst() splits the query string on &amp; and =, so
        /// ?a=1&amp;b=2 sets every element of class a to 1 and of class b to 2. Otherwise the
        /// embedded script is inserted as is and must define subst().
        /// </summary>
        internal string GetHeaderAndFooterHtml(string htmlContent)
        {
            string jsString = GetJSFile();
            if (string.IsNullOrWhiteSpace(jsString))
                return "<!DOCTYPE html><html><head>\r\n" +
                        "<meta http-equiv=\"content-type\" content=\"text/html; charset=utf-8\" />\r\n" +
                        "<script>\r\n" +
                        "function subst() {\r\n" +
                        " var x = [];\r\n" +
                        "    var vars={};\r\n" +
                        "    var ls=document.location.search.substring(1).split('&');\r\n\r\n" +
                        "    for(var i in ls) {var z=ls[i].split('=',2);x.push(z[0]);vars[z[0]] = unescape(z[1]);}\r\n" +
                        " for(var i in x) {\r\n" +
                        "      var y = document.getElementsByClassName(x[i]);\r\n" +
                        "      for(var j=0; j<y.length; ++j) y[j].textContent = vars[x[i]];\r\n" +
                        "  }\r\n" +
                        "}\r\n" +
                        "</script></head><body style=\"border:0; margin: 0;width:100%;\" onload=\"subst()\">" + htmlContent + "</body></html>\r\n";
            else
                return $"<!DOCTYPE html><html><head>\r\n" +
                        "<meta http-equiv=\"content-type\" content=\"text/html; charset=utf-8\" />\r\n" +
                        $"<script>{jsString}</script></head><body style=\"border:0; margin: 0;width:100%;\" onload=\"subst()\">{htmlContent}</body></html>\r\n";
        }

        /// <summary>
        /// Only inline HTML becomes a file, and a header or footer given only by URL is left
        /// untouched.
        /// </summary>
        private void SetHeaderFooterFile(List<string> list)
        {
            string tempPath = GetTempPath();
            if (Header != null)
            {
                if (!string.IsNullOrWhiteSpace(Header.HtmlContent))
                {
                    Header.HtmlUrl = CreateTempFile(GetHeaderAndFooterHtml(Header.HtmlContent), tempPath, list);
                    UseLocalLinks = true;//need to set this to true otherwise it does not work
                }
            }
            if (Footer != null)
            {
                if (!string.IsNullOrWhiteSpace(Footer.HtmlContent))
                {
                    Footer.HtmlUrl = CreateTempFile(GetHeaderAndFooterHtml(Footer.HtmlContent), tempPath, list);
                    UseLocalLinks = true;//need to set this to true otherwise it does not work
                }
            }
        }

        private string TempFilesPath { get; set; }
        /// <summary>
        /// A TempFilesPath that is set but missing is created. When it is null, the system temp
        /// folder is used.
        /// </summary>
        private string GetTempPath()
        {
            if (!string.IsNullOrEmpty(TempFilesPath) && !Directory.Exists(TempFilesPath))
            {
                Directory.CreateDirectory(TempFilesPath);
            }
            return TempFilesPath ?? Path.GetTempPath();
        }
        /// <summary>
        /// Files are named pdfgen-&lt;random&gt;.html. The path is listed before writing, so it
        /// stays tracked even if the write throws. With null content nothing is written, but the
        /// path is still returned. The bytes are UTF-8 without a byte order mark, matching the
        /// declared charset.
        /// </summary>
        private string CreateTempFile(string content, string tempPath, List<string> tempFilesList)
        {
            string tempFile = Path.Combine(tempPath, "pdfgen-" + Path.GetRandomFileName() + ".html");
            tempFilesList.Add(tempFile);

            if (content != null)
            {
                System.IO.File.WriteAllBytes(tempFile, System.Text.Encoding.UTF8.GetBytes(content));
            }

            return tempFile;
        }

        /// <summary>
        /// Deletion is best-effort: null or absent paths are skipped, and any error from
        /// File.Delete is swallowed.
        /// </summary>
        internal void DeleteFileIfExists(string filePath)
        {
            if (filePath != null && System.IO.File.Exists(filePath))
            {
                try
                {
                    System.IO.File.Delete(filePath);
                }
                catch
                {
                    //ignore
                }
            }
        }

        /// <summary>
        /// Loads the first manifest resource whose name ends in headfoot.js, using double-checked
        /// locking so the static cache is filled once. The bytes are decoded as ASCII, so any
        /// non-ASCII character becomes '?'. Exceptions are swallowed and the cache is returned even
        /// when empty, which makes GetHeaderAndFooterHtml use its inline script. If the resource is
        /// absent, the scan repeats on every call.
        /// </summary>
        private string GetJSFile()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_data))
                {
                    lock (_lock)
                    {
                        if (string.IsNullOrWhiteSpace(_data))
                        {
                            Assembly assembly = Assembly.GetExecutingAssembly();
                            string[] resourceNames = assembly.GetManifestResourceNames();
                            foreach (var item in resourceNames)
                            {
                                if (item.EndsWith("headfoot.js"))
                                {
                                    using (var stream = assembly.GetManifestResourceStream(item))
                                    using (var target = new MemoryStream())
                                    {
                                        stream.CopyTo(target);
                                        _data = Encoding.ASCII.GetString(target.ToArray());
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                //ignore jsfile
            }
            return _data;
        }

        /// <summary>
        /// Walks the public properties of settings. A non-null property whose type implements
        /// ISettings is recursed into, so its switches are appended at that point.
        /// </summary>
        private string GetConvertBaseOptions(ISettings settings)
        {
            StringBuilder builder = new StringBuilder();
            PropertyInfo[] properties = settings.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                object obj = null;
                if (typeof(ISettings).IsAssignableFrom(property.PropertyType))
                {
                    obj = property.GetValue(settings, null);
                    if (obj != null)
                        builder.Append(GetConvertBaseOptions(obj as ISettings));
                }
                else
                {

                    // OptionFlag is checked before BoolOptionFlag. Properties with neither
                    // attribute are skipped, and so are null values, leaving the renderer its
                    // defaults.
                    OptionFlag flag = property.GetCustomAttributes(typeof(OptionFlag), true).FirstOrDefault() as OptionFlag;
                    BoolOptionFlag boolFlag = null;
                    if (flag == null)
                    {
                        boolFlag = property.GetCustomAttributes(typeof(BoolOptionFlag), true).FirstOrDefault() as BoolOptionFlag;
                        if (boolFlag == null)
                        {
                            continue;
                        }
                    }
                    obj = property.GetValue(settings, null);
                    if (obj == null)
                    {
                        continue;
                    }
                    if (property.PropertyType == typeof(Dictionary<string, string>))
                    {
                        var keyTuples = (Dictionary<string, string>)obj;
                        foreach (var item in keyTuples)
                        {
                            builder.AppendFormat(" {0} \"{1}\" \"{2}\"", flag.Name, QuoteArgumentContent(item.Key), QuoteArgumentContent(item.Value));
                        }
                    }
                    else if (property.PropertyType == typeof(bool) || property.PropertyType == typeof(bool?))
                    {
                        // BoolOptionFlag picks TrueName or FalseName from the value, so Background
                        // = false gives --no-background.
                        var booleanVal = (bool)obj;
                        // A plain OptionFlag is a bare switch, emitted only for true.
                        if (flag != null)
                        {
                            if (booleanVal)
                                builder.AppendFormat(CultureInfo.InvariantCulture, " {0}", flag.Name);
                        }
                        else
                        {
                            builder.AppendFormat(CultureInfo.InvariantCulture, " {0}", booleanVal ? boolFlag.TrueName : boolFlag.FalseName);
                        }
                    }
                    else
                    {
                        // Values are converted with the invariant culture, so 1.5 is always
                        // written "1.5" whatever the machine locale, and enums are written as
                        // member names.
                        builder.AppendFormat(CultureInfo.InvariantCulture, " {0} \"{1}\"", flag.Name, QuoteArgumentContent(System.Convert.ToString(obj, CultureInfo.InvariantCulture)));
                    }
                }
            }
            return builder.ToString();
        }
    }
}
