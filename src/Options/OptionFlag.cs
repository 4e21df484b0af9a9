/*
 * Attribute that tags a settings property with the wkhtmltopdf switch it maps to. Margins.ToString
 * reads Name by reflection and writes it in front of the property's value.
 */
using System;

namespace ALVOVIA.HtmlToPDF.Options
{
	/// <summary>
	/// Flags for the wkHtmlToPDF command line executable.
	/// </summary>
	public class OptionFlag : Attribute
	{
		/// <summary>
		/// Gets the name.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="OptionFlag" /> class.
		/// </summary>
		/// <param name="name">The option name based off of the wkHtmlToPDF command line switches.</param>
		public OptionFlag(string name)
		{
			Name = name;
		}
	}
}
