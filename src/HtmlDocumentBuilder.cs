/*
 * Collects conversion options into one PdfDocument through chained setters, and each setter
 * returns the same builder so calls can be strung together. The document's option groups (Global,
 * Header, Footer, Load, Web) are created by the setters on first use, and a group no setter
 * touches stays null. Setters only assign values. Nothing is validated or converted here, and a
 * later call to the same setter overwrites the earlier value. PdfConvert reads the finished
 * document through the internal Document property when it is given a builder.
 */
using System.Collections.Generic;
using ALVOVIA.HtmlToPDF.Options;
using ALVOVIA.HtmlToPDF.Settings;
using PaperSize=ALVOVIA.HtmlToPDF.Options.PaperSize;

namespace ALVOVIA.HtmlToPDF
{
	/// <summary>
	/// Document for conversion from html to pdf.
	/// </summary>
	public class HtmlDocumentBuilder
	{
		#region Member

		/// <summary>
		/// The one document every setter writes into. It is created in the constructor and never
		/// replaced, so reusing a builder carries all earlier settings into the next conversion.
		/// </summary>
		private PdfDocument _document = null;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="HtmlDocumentBuilder" /> class.
		/// </summary>
		public HtmlDocumentBuilder()
		{
			// Only the document object is created here. The setters below create each option group
			// when they find it null.
			_document = new PdfDocument();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Internal, so code outside the library cannot reach the document; PdfConvert uses it to
		/// hand the settings to the converter. It returns the live object, so setters called after
		/// a conversion still change it.
		/// </summary>
		internal PdfDocument Document => _document;

		#endregion

		#region Methods
		/// <summary>
		/// Sets the size of the viewport.
		/// </summary>
		/// <param name="viewportSize">Size of the viewport.</param>
		/// <returns>
		/// PdfConvert Document
		/// </returns>
		public HtmlDocumentBuilder SetViewportSize(string viewportSize)
		{
			// Every global setter repeats this guard. The first call that touches a global option
			// creates GlobalSettings and later calls reuse it, so values stored by earlier setters
			// are kept.
			if (_document.Global == null)
				_document.Global = new GlobalSettings();
			// The viewport text is stored as given and is not parsed here.
			_document.Global.ViewportSize = viewportSize;
			return this;
		}

		/// <summary>
		/// Set global document text replacements (must use 'count' in section headers, otherwise it appears on every page)
		/// </summary>
		/// <param name="replacements"></param>
		/// <returns>
		/// PdfConvert Document
		/// </returns>
		public HtmlDocumentBuilder SetReplacements(Dictionary<string,string> replacements)
		{
			// The whole dictionary is handed over in one assignment. To add to earlier
			// replacements, the caller builds the combined dictionary before calling.
			if (_document.Global == null)
				_document.Global = new GlobalSettings();
			_document.Global.Replacements = replacements;
			return this;
		}
		
		/// <summary>
		/// Set the papersize of the pdf.
		/// </summary>
		/// <param name="size">size to set</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetPaperSize(PaperSize size)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();
			// Stores a named paper size. The width/height overload writes PageWidth and PageHeight
			// instead, and neither overload clears what the other one set.
			_document.Global.PaperSize = size;
			return this;
		}

		/// <summary>
		/// Set the papersize of the pdf.
		/// </summary>
		/// <param name="width">width</param>
		/// <param name="height">height</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetPaperSize(int width, int height)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();
			// Stored as given, with no range check. For example, SetPaperSize(210, 297) stores
			// PageWidth 210 and PageHeight 297, and zero or negative values are not rejected here.
			_document.Global.PageWidth = width;
			_document.Global.PageHeight = height;
			return this;
		}

		/// <summary>
		/// Sets the paper orientation.
		/// </summary>
		/// <param name="orientation">orientation to set</param>
		/// <returns>
		/// PdfConvert Document
		/// </returns>
		public HtmlDocumentBuilder SetPaperOrientation(Orientation orientation)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();
			// The orientation value replaces any earlier one. The page size fields are left
			// untouched.
			_document.Global.Orientation = orientation;
			return this;
		}

		/// <summary>
		/// Set Top Margin.
		/// </summary>
		/// <param name="width">margin in unit (default unit is mm)</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetMarginTop(int width)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();

			// Margins is a second-level group inside Global and is created on its own first use.
			// Setting one side therefore leaves the other three null rather than zero, and
			// Margins.ToString later emits only the sides that were set.
			if (_document.Global.PageMargins == null)
				_document.Global.PageMargins = new Margins();

			// Only the top side changes; the other sides keep their current values or stay null.
			_document.Global.PageMargins.Top = width;
			return this;
		}

		/// <summary>
		/// Set Right Margin.
		/// </summary>
		/// <param name="width">margin in unit (default unit is mm)</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetMarginRight(int width)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();

			if (_document.Global.PageMargins == null)
				_document.Global.PageMargins = new Margins();

			_document.Global.PageMargins.Right = width;
			return this;
		}

		/// <summary>
		/// Set Bottom Margin.
		/// </summary>
		/// <param name="width">margin in unit (default unit is mm)</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetMarginBottom(int width)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();

			if (_document.Global.PageMargins == null)
				_document.Global.PageMargins = new Margins();

			_document.Global.PageMargins.Bottom = width;
			return this;
		}

		/// <summary>
		/// Set Left Margin.
		/// </summary>
		/// <param name="width">margin in unit (default unit is mm)</param>
		/// <returns>Document</returns>
		public HtmlDocumentBuilder SetMarginLeft(int width)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();

			if (_document.Global.PageMargins == null)
				_document.Global.PageMargins = new Margins();

			_document.Global.PageMargins.Left = width;
			return this;
		}

		/// <summary>
		/// Set all margins.
		/// </summary>
		/// <param name="top">top margin in unit (default unit is mm)</param>
		/// <param name="right">right margin in unit (default unit is mm)</param>
        /// <param name="bottom">bottom margin in unit (default unit is mm)</param>
        /// <param name="left">Left margin in unit (default unit is mm)</param>
        /// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetMargins(int top, int right, int bottom, int left)
		{
			// Chains the four single-side setters in the order top, right, bottom, left. The first
			// one creates any missing groups and each side is overwritten, so SetMargins(10, 5,
			// 10, 5) leaves Top 10, Right 5, Bottom 10 and Left 5.
			return this
				.SetMarginTop(top)
				.SetMarginRight(right)
				.SetMarginBottom(bottom)
				.SetMarginLeft(left);
		}

		/// <summary>
		/// Set all margins.
		/// </summary>
		/// <param name="margins">Margins</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetMargins(Margins margins)
		{
			// The passed object is not stored. Only sides that hold a value are copied through the
			// single-side setters, so new Margins { Top = 20 } changes Top to 20 and leaves Left
			// as it was. A null argument throws a NullReferenceException on this first access.
			if (margins.Top.HasValue)
				SetMarginTop(margins.Top.Value);

			if (margins.Right.HasValue)
				SetMarginRight(margins.Right.Value);

			if (margins.Bottom.HasValue)
				SetMarginBottom(margins.Bottom.Value);

			if (margins.Left.HasValue)
				SetMarginLeft(margins.Left.Value);

			// Returns the builder even when no side had a value, in which case nothing was
			// changed.
			return this;
		}

		/// <summary>
		/// Set the output DPI.
		/// </summary>
		/// <param name="dpi">DPI</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetOutputDpi(int dpi)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();

			// The DPI is stored unchanged, with no range check.
			_document.Global.DPI = dpi;
			return this;
		}

		/// <summary>
		/// Set the color mode.
		/// </summary>
		/// <param name="isGrayScale">true for grayscale</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetColorMode(bool isGrayScale)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();

			// Passing true sets IsGrayScale to true; false stores false, not null.
			_document.Global.IsGrayScale = isGrayScale;
			return this;
		}

		/// <summary>
		/// Set the page count.
		/// </summary>
		/// <param name="count">Number of copies</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetCopyCount(int count)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();

			// The copy count is stored as given. Zero or negative values are not rejected here.
			_document.Global.Copies = count;
			return this;
		}

		/// <summary>
		/// Set the starting page number
		/// </summary>
		/// <param name="startPageNumber">Starting page number</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetPageOffset(int startPageNumber)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();

			// Stored unchanged; for example, SetPageOffset(5) stores PageOffset 5.
			_document.Global.PageOffset = startPageNumber;
			return this;
		}

		/// <summary>
		/// Set the copy collation.
		/// </summary>
		/// <param name="collate">Collate</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetCopyCollation(bool collate)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();

			// Collation is stored as a plain flag in the same GlobalSettings as the copy count.
			_document.Global.Collate = collate;
			return this;
		}

		/// <summary>
		/// Set the outline generation.
		/// </summary>
		/// <param name="generateOutline">Generate Outline</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetOutlineGeneration(bool generateOutline)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();

			// Outline generation, depth and dump file are separate fields, each written only by
			// its own setter.
			_document.Global.Outline = generateOutline;
			return this;
		}

		/// <summary>
		/// Set the outline depth.
		/// </summary>
		/// <param name="depth">Outline depth</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetOutlineDepth(int depth)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();

			// The depth is stored as given. Setting it does not switch outline generation on.
			_document.Global.OutlineDepth = depth;
			return this;
		}

		/// <summary>
		/// Set the dump file the outline will be created in.
		/// </summary>
		/// <param name="outlineXmlFilename">File the outline will be saved</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetOutlineDumpFile(string outlineXmlFilename)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();

			// Only the file name is stored. The file is not created or checked here.
			_document.Global.DumpOutline = outlineXmlFilename;
			return this;
		}

		/// <summary>
		/// Sets the document title.
		/// </summary>
		/// <param name="title">Title</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetDocumentTitle(string title)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();

			// The title replaces any earlier title; null is stored as null.
			_document.Global.DocumentTitle = title;
			return this;
		}

		/// <summary>
		/// Set if the PDF should be compressed.
		/// </summary>
		/// <param name="useCompression">Is compressed</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetLosslessCompression(bool useCompression)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();

			// The argument is stored directly in UseCompression.
			_document.Global.UseCompression = useCompression;
			return this;
		}

		/// <summary>
		/// Read and write cookies from and to the supplied cookie jar file name.
		/// </summary>
		/// <param name="cookieFileName">File name to the cookie</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetCookieTextFile(string cookieFileName)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();

			// Only the cookie jar file name is stored. The file is not opened or checked for
			// existence here.
			_document.Global.CookieJar = cookieFileName;
			return this;
		}
		
		/// <summary>
		/// Set if the images should be resize for good DPI
		/// </summary>
		/// <param name="dpi">Maximum DPI</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetMaxImageDpi(int dpi)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();

			// Stores the maximum image DPI separately from the output DPI set by SetOutputDpi.
			_document.Global.ImageDPI = dpi;
			return this;
		}

		/// <summary>
		/// Set the image quality.
		/// </summary>
		/// <param name="quality">Image quality</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetImageQuality(int quality)
		{
			if (_document.Global == null)
				_document.Global = new GlobalSettings();

			// The quality number is stored with no range check.
			_document.Global.ImageQuality = quality;
			return this;
		}

		#endregion

		#region Header Methods

		/// <summary>
		/// Sets the header font size.
		/// </summary>
		/// <param name="sizeInPt">Size in The Font Size Units (PT)</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetHeaderFontSize(int sizeInPt)
		{
			// Header setters follow the same pattern. HeaderSettings is created on the first
			// header call and shared by the rest.
			if (_document.Header == null)
				_document.Header = new HeaderSettings();

			// The size is stored in points, as passed.
			_document.Header.FontSize = sizeInPt;
			return this;
		}

		/// <summary>
		/// Sets the font for the header.
		/// </summary>
		/// <param name="fontName">Font Name</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetHeaderFontName(string fontName)
		{
			if (_document.Header == null)
				_document.Header = new HeaderSettings();

			// The font name is stored as given. It is not checked against installed fonts here.
			_document.Header.FontName = fontName;
			return this;
		}

		/// <summary>
		/// Sets the header left text.
		/// </summary>
		/// <param name="leftText">Text</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetHeaderLeftText(string leftText)
		{
			if (_document.Header == null)
				_document.Header = new HeaderSettings();

			// Each side's text lives in its own field, so setting the left text keeps the centre
			// and right texts.
			_document.Header.Left = leftText;
			return this;
		}

		/// <summary>
		/// Sets the header center text.
		/// </summary>
		/// <param name="centerText">Text</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetHeaderCenterText(string centerText)
		{
			if (_document.Header == null)
				_document.Header = new HeaderSettings();

			_document.Header.Center = centerText;
			return this;
		}

		/// <summary>
		/// Sets the header right text.
		/// </summary>
		/// <param name="rightText">Text</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetHeaderRightText(string rightText)
		{
			if (_document.Header == null)
				_document.Header = new HeaderSettings();

			_document.Header.Right = rightText;
			return this;
		}

		/// <summary>
		/// Sets the header texts.
		/// </summary>
		/// <param name="leftText">Left Text</param>
		/// <param name="centerText">Center Text</param>
		/// <param name="rightText">Right Text</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetHeaderTexts(string leftText, string centerText, string rightText)
		{
			// The three text setters below are applied left, centre, right. Passing null for a
			// side stores null for that side rather than keeping its earlier text.
			if (_document.Header == null)
				_document.Header = new HeaderSettings();

			return this
				.SetHeaderLeftText(leftText)
				.SetHeaderCenterText(centerText)
				.SetHeaderRightText(rightText);
		}

		/// <summary>
		/// Sets the use header line separator.
		/// </summary>
		/// <param name="useLineSeparator">Use line separator</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetHeaderLineSeparator(bool useLineSeparator)
		{
			if (_document.Header == null)
				_document.Header = new HeaderSettings();

			// The line separator flag is stored directly.
			_document.Header.Line = useLineSeparator;
			return this;
		}

		/// <summary>
		/// Sets the header content spacing.
		/// </summary>
		/// <param name="distanceFromContent">Measurement in mm from header to content.</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetHeaderContentSpacing(double distanceFromContent)
		{
			if (_document.Header == null)
				_document.Header = new HeaderSettings();

			// The distance is a double, so fractional values such as 2.5 are kept.
			_document.Header.Spacing = distanceFromContent;
			return this;
		}

		/// <summary>
		/// Sets the Header content from the provided Uri.
		/// </summary>
		/// <param name="htmlUri">Html Content Uri</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetHeaderHtmlUri(string htmlUri)
		{
			if (_document.Header == null)
				_document.Header = new HeaderSettings();

			// The URI is stored as given. It is not fetched or validated here.
			_document.Header.HtmlUrl = htmlUri;
			return this;
		}

		/// <summary>
		/// Sets the header content from the provided html.
		/// </summary>
		/// <param name="htmlText">Html content</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetHeaderHtmlContent(string htmlText)
		{
			if (_document.Header == null)
				_document.Header = new HeaderSettings();

			// Inline header HTML is stored in HtmlContent, separate from the URI setter's HtmlUrl.
			_document.Header.HtmlContent = htmlText;
			return this;
		}

		#endregion

		#region Footer Methods

		/// <summary>
		/// Sets the footer font size.
		/// </summary>
		/// <param name="sizeInPt">Size in The Font Size Units (PT)</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetFooterFontSize(int sizeInPt)
		{
			// Footer setters mirror the header ones. FooterSettings is created on the first footer
			// call and then reused.
			if (_document.Footer == null)
				_document.Footer = new FooterSettings();

			// FontSize is an int?, so it stays null until this setter runs.
			_document.Footer.FontSize = sizeInPt;
			return this;
		}

		/// <summary>
		/// Sets the font for the footer.
		/// </summary>
		/// <param name="fontName">Font Name</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetFooterFontName(string fontName)
		{
			if (_document.Footer == null)
				_document.Footer = new FooterSettings();

			// The font name is stored as given.
			_document.Footer.FontName = fontName;
			return this;
		}

		/// <summary>
		/// Sets the footer left text.
		/// </summary>
		/// <param name="leftText">Text</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetFooterLeftText(string leftText)
		{
			if (_document.Footer == null)
				_document.Footer = new FooterSettings();

			// Only the left text changes; centre and right keep their values.
			_document.Footer.Left = leftText;
			return this;
		}

		/// <summary>
		/// Sets the footer center text.
		/// </summary>
		/// <param name="centerText">Text</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetFooterCenterText(string centerText)
		{
			if (_document.Footer == null)
				_document.Footer = new FooterSettings();

			// Only the centre text changes.
			_document.Footer.Center = centerText;
			return this;
		}

		/// <summary>
		/// Sets the footer right text.
		/// </summary>
		/// <param name="rightText">Text</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetFooterRightText(string rightText)
		{
			if (_document.Footer == null)
				_document.Footer = new FooterSettings();

			// Only the right text changes.
			_document.Footer.Right = rightText;
			return this;
		}
		/// <summary>
		/// Sets the footer texts.
		/// </summary>
		/// <param name="leftText">Left Text</param>
		/// <param name="centerText">Center Text</param>
		/// <param name="rightText">Right Text</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetFooterTexts(string leftText, string centerText, string rightText)
		{
			if (_document.Footer == null)
				_document.Footer = new FooterSettings();

			// Applies left, centre and right in that order. A null argument stores null for that
			// side.
			return this
				.SetFooterLeftText(leftText)
				.SetFooterCenterText(centerText)
				.SetFooterRightText(rightText);
		}

		/// <summary>
		/// Sets the use footer line separator.
		/// </summary>
		/// <param name="useLineSeparator">Use line separator</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetFooterLineSeparator(bool useLineSeparator)
		{
			if (_document.Footer == null)
				_document.Footer = new FooterSettings();

			// The separator flag is stored directly.
			_document.Footer.Line = useLineSeparator;
			return this;
		}

		/// <summary>
		/// Sets the footer content spacing.
		/// </summary>
		/// <param name="distanceFromContent">Measurement in mm from Footer to content.</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetFooterContentSpacing(double distanceFromContent)
		{
			if (_document.Footer == null)
				_document.Footer = new FooterSettings();

			// Stored as a double; for example, 3.5 is kept as 3.5.
			_document.Footer.Spacing = distanceFromContent;
			return this;
		}

		/// <summary>
		/// Sets the Footer content from the provided Uri.
		/// </summary>
		/// <param name="htmlUri">Html Content Uri</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetFooterHtmlUri(string htmlUri)
		{
			if (_document.Footer == null)
				_document.Footer = new FooterSettings();

			// The FooterSettings.HtmlUrl setter also sets HtmlContent to "", so of this method and
			// SetFooterHtmlContent the last one called wins. For example, content first and then a
			// URI leaves only the URI.
			_document.Footer.HtmlUrl = htmlUri;
			return this;
		}

		/// <summary>
		/// Sets the footer content from the provided html.
		/// </summary>
		/// <param name="htmlText">Html content</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetFooterHtmlContent(string htmlText)
		{
			if (_document.Footer == null)
				_document.Footer = new FooterSettings();

			// The HtmlContent setter sets HtmlUrl to "", so calling this after SetFooterHtmlUri
			// discards the URI.
			_document.Footer.HtmlContent = htmlText;
			return this;
		}

		#endregion

		#region Load Methods

		/// <summary>
		/// Sets the username for http authentication.
		/// </summary>
		/// <param name="username">The username.</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetUsername(string username)
		{
			// Load setters create LoadSettings on first use, in the same way as the other groups.
			if (_document.Load == null)
				_document.Load = new LoadSettings();

			// The username is stored as a plain string, next to the password set below.
			_document.Load.Username = username;
			return this;
		}

		/// <summary>
		/// Sets the password for http authentication.
		/// </summary>
		/// <param name="password">The password.</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetPassword(string password)
		{
			if (_document.Load == null)
				_document.Load = new LoadSettings();

			// The password is stored as a plain string and replaces any earlier one.
			_document.Load.Password = password;
			return this;
		}

		/// <summary>
		/// Sets the render delay in milliseconds.
		/// </summary>
		/// <param name="jsDelay">Number of milliseconds to delay.</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetRenderDelay(int jsDelay)
		{
			if (_document.Load == null)
				_document.Load = new LoadSettings();

			// The delay is in milliseconds and stored as given; for example, 1000 stores JSDelay
			// 1000.
			_document.Load.JSDelay = jsDelay;
			return this;
		}

		/// <summary>
		/// Sets the Zoom factor.
		/// </summary>
		/// <param name="zoomFactor">The zoom factor.</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetZoomFactor(double zoomFactor)
		{
			if (_document.Load == null)
				_document.Load = new LoadSettings();

			// The zoom factor is stored as a double, with no range check.
			_document.Load.ZoomFactor = zoomFactor;
			return this;
		}

		/// <summary>
		/// Sets that the pdf should not block local file access.
		/// </summary>
		/// <param name="allowLocalContent">if the local pdf is allowed</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetAllowLocalContent(bool allowLocalContent)
		{
			if (_document.Load == null)
				_document.Load = new LoadSettings();

			// The public flag is inverted before storing. SetAllowLocalContent(true) stores
			// BlockLocalFileAccess = false, and false stores true.
			_document.Load.BlockLocalFileAccess = !allowLocalContent;
			return this;
		}

		/// <summary>
		/// Sets if the PDF Conversion should stop after a slow script.
		/// </summary>
		/// <param name="stopSlowScript">Stop after slow running script</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetStopSlowScript(bool stopSlowScript)
		{
			if (_document.Load == null)
				_document.Load = new LoadSettings();

			// The slow-script flag is stored directly.
			_document.Load.StopSlowScript = stopSlowScript;
			return this;
		}

		/// <summary>
		/// Sets if the PDF Conversion should debug java script.
		/// </summary>
		/// <param name="debugJavascript">Debug java script</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetDebugJavascript(bool debugJavascript)
		{
			if (_document.Load == null)
				_document.Load = new LoadSettings();

			// The JavaScript debugging flag is stored directly.
			_document.Load.DebugJavascript = debugJavascript;
			return this;
		}

		/// <summary>
		/// Sets the behavior of the conversion when there is an load web content error.
		/// </summary>
		/// <param name="loadErrorHandling">Exit, Skip or Show alert</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetLoadErrorHandling(ContentErrorHandling loadErrorHandling)
		{
			if (_document.Load == null)
				_document.Load = new LoadSettings();

			// The chosen enum value replaces any earlier choice.
			_document.Load.LoadErrorHandling = loadErrorHandling;
			return this;
		}

		/// <summary>
		/// Sets the the proxy the conversion will use.
		/// </summary>
		/// <param name="proxy">Proxy to use</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetProxy(string proxy)
		{
			if (_document.Load == null)
				_document.Load = new LoadSettings();

			// The proxy string is stored unparsed.
			_document.Load.Proxy = proxy;
			return this;
		}

		/// <summary>
		/// Adds custom headers to the conversion request sent.
		/// </summary>
		/// <param name="customHeaders">Custom Headers (key, value)</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetCustomHeaders(Dictionary<string, string> customHeaders)
		{
			if (_document.Load == null)
				_document.Load = new LoadSettings();

			// The custom headers are handed over as one dictionary, replacing the earlier
			// assignment.
			_document.Load.CustomHeaders = customHeaders;
			return this;
		}

		/// <summary>
		/// Repeats the custom headers on all requests.
		/// </summary>
		/// <param name="repeatCustomHeaders">Repeat custom headers</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetRepeatCustomHeaders(bool repeatCustomHeaders)
		{
			if (_document.Load == null)
				_document.Load = new LoadSettings();

			// Kept separate from the headers themselves. It has an effect only alongside headers
			// set by SetCustomHeaders.
			_document.Load.RepeatCustomHeaders = repeatCustomHeaders;
			return this;
		}

		/// <summary>
		/// Sets the cookies sent with the conversion request.
		/// </summary>
		/// <param name="cookies">Cookies to send</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetCookies(Dictionary<string, string> cookies)
		{
			if (_document.Load == null)
				_document.Load = new LoadSettings();

			// The cookies are handed over as one dictionary, like the custom headers.
			_document.Load.Cookies = cookies;
			return this;
		}

		#endregion

		#region WebSettings Methods

		/// <summary>
		/// Sets if the pdf should have a background.
		/// </summary>
		/// <param name="background">If the pdf should have a background</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetBackground(bool background)
		{
			// Web setters create WebSettings on first use.
			if (_document.Web == null)
				_document.Web = new WebSettings();

			_document.Web.Background = background;
			return this;
		}

		/// <summary>
		/// Sets if the pdf should load images.
		/// </summary>
		/// <param name="loadImages">If the pdf should Load Images</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetLoadImages(bool loadImages)
		{
			if (_document.Web == null)
				_document.Web = new WebSettings();

			// The image loading flag is stored directly.
			_document.Web.LoadImages = loadImages;
			return this;
		}

		/// <summary>
		/// Sets if the pdf should have Javascript enabled.
		/// </summary>
		/// <param name="enableJavascript">If the pdf should enable Javascript</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetEnableJavascript(bool enableJavascript)
		{
			if (_document.Web == null)
				_document.Web = new WebSettings();

			// The JavaScript flag is stored directly. It is independent of the render delay kept
			// in LoadSettings.
			_document.Web.EnableJavascript = enableJavascript;
			return this;
		}

		/// <summary>
		/// Sets if the pdf should have enable intelligent shrinking.
		/// </summary>
		/// <param name="enableIntelligentShrinking">If the pdf should enable intelligent shrinking</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetEnableIntelligentShrinking(bool enableIntelligentShrinking)
		{
			if (_document.Web == null)
				_document.Web = new WebSettings();

			_document.Web.EnableIntelligentShrinking = enableIntelligentShrinking;
			return this;
		}

		/// <summary>
		/// Sets the pdf should have a minimum font size.
		/// </summary>
		/// <param name="minSize">The minimum font size</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetMinimumFontSize(int minSize)
		{
			if (_document.Web == null)
				_document.Web = new WebSettings();

			// The minimum font size is stored as given.
			_document.Web.MinimumFontSize = minSize;
			return this;
		}

		/// <summary>
		/// Sets if the pdf should use the print media type.
		/// </summary>
		/// <param name="useScreenMediaType">The media type to use</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetPrintMediaType(bool useScreenMediaType)
		{
			if (_document.Web == null)
				_document.Web = new WebSettings();

			// The argument is stored unchanged, so passing true sets PrintMediaType to true.
			_document.Web.PrintMediaType = useScreenMediaType;
			return this;
		}

		/// <summary>
		/// Sets the encoding to use when the converter cannot determine the content encoding.
		/// </summary>
		/// <param name="defaultEncoding">Encoding to use.</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetFallbackEncoding(string defaultEncoding)
		{
			if (_document.Web == null)
				_document.Web = new WebSettings();

			// The encoding name is stored as text and is not resolved to an Encoding here.
			_document.Web.DefaultEncoding = defaultEncoding;
			return this;
		}

		/// <summary>
		/// Sets a style sheet to include at the end of the pdf.
		/// </summary>
		/// <param name="userStyleSheet">Style sheet to use</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetUserStyleSheet(string userStyleSheet)
		{
			if (_document.Web == null)
				_document.Web = new WebSettings();

			// The style sheet value is stored as given and is not read here.
			_document.Web.UserStyleSheet = userStyleSheet;
			return this;
		}

		/// <summary>
		/// Sets if the pdf should enable plugins.
		/// </summary>
		/// <param name="enablePlugins">Enable Plugins</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetEnablePlugins(bool enablePlugins)
		{
			if (_document.Web == null)
				_document.Web = new WebSettings();

			// The plugins flag is stored directly.
			_document.Web.EnablePlugins = enablePlugins;
			return this;
		}

		#endregion

		/// <summary>
		/// Create external PDF link
		/// </summary>
		/// <param name="createExternalPdfLinks">Create external pdf links</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetCreateExternalLinks(bool createExternalPdfLinks)
		{
			// From here on, settings are written straight onto the document rather than into an
			// option group, so no null guard is needed.
			_document.UseExternalLinks = createExternalPdfLinks;
			return this;
		}

		/// <summary>
		/// Create internal PDF link
		/// </summary>
		/// <param name="createInternalPdfLinks">If the pdf should return internal pdf links</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetCreateInternalLinks(bool createInternalPdfLinks)
		{
			// The internal links flag is stored in UseLocalLinks.
			_document.UseLocalLinks = createInternalPdfLinks;
			return this;
		}

		/// <summary>
		/// Sets the page Uri to convert to PDF.
		/// </summary>
		/// <param name="pageUri">Html Content Uri</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetPageUri(string pageUri)
		{
			// Url, HtmlContent and HtmlFilePath are independent fields. Setting one does not clear
			// the others, and PdfConvert passes all three to the driver.
			_document.Url = pageUri;
			return this;
		}

		/// <summary>
		/// Sets the page html to convert to PDF.
		/// </summary>
		/// <param name="htmlContent">Html Content</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetHtmlContent(string htmlContent)
		{
			// The HTML text is stored whole.
			_document.HtmlContent = htmlContent;
			return this;
		}

		/// <summary>
		/// Sets the Html File Path.
		/// </summary>
		/// <param name="htmlFilePath">Html File Path</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetHtmlFilePath(string htmlFilePath)
		{
			// Only the path is stored. The file is not opened or checked here.
			_document.HtmlFilePath = htmlFilePath;
			return this;
		}

		/// <summary>
		/// Sets if this document is included in the outline or not.
		/// </summary>
		/// <param name="includeDocumentInOutline">Is included in outline</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetIncludeInOutline(bool includeDocumentInOutline)
		{
			// The outline flag is stored on the document itself, not in GlobalSettings.
			_document.IncludeInOutline = includeDocumentInOutline;
			return this;
		}

		/// <summary>
		/// Sets if the PDF should create form fields from html input elements.
		/// </summary>
		/// <param name="createPdfForms">If the PDF should create form fields from html input elements</param>
		/// <returns>PdfConvert Document</returns>
		public HtmlDocumentBuilder SetCreateForms(bool createPdfForms)
		{
			// The form fields flag is stored in ProduceForms.
			_document.ProduceForms = createPdfForms;
			return this;
		}

		/// <summary>
		/// Sets if the following options would affect the page counts.
		/// </summary>
		/// <returns>If cover or toc will affect page counts</returns>
		public HtmlDocumentBuilder SetAffectPageCounts(bool affectPageCounts)
		{
			// The flag is stored in PagesCount.
			_document.PagesCount = affectPageCounts;
			return this;
		}
	}
}
