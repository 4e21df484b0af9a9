/*
 * Attribute that attaches two switch names to one boolean setting: one name for the true state and
 * one for the false state. This lets a single property describe a pair of on and off switches.
 */
using System;

namespace ALVOVIA.HtmlToPDF.Options
{
	/// <summary>
	/// Flags for the wkHtmlToPDF command line executable.
	/// </summary>
	public class BoolOptionFlag : Attribute
	{
		/// <summary>
		/// Gets or sets the name of TrueName.
		/// </summary>
		public string TrueName { get; private set; }


		/// <summary>
		/// Gets or sets the name of False Name.
		/// </summary>
		public string FalseName { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="BoolOptionFlag" /> class.
		/// </summary>
		/// <param name="trueName">The option name based off of the wkHtmlToPDF command line switches for True.</param>
		/// <param name="falseName">The option name based off of the wkHtmlToPDF command line switches for False.</param>
		public BoolOptionFlag(string trueName, string falseName)
		{
			// Both names are stored as given, and the private setters keep them fixed after
			// construction.
			TrueName = trueName;
			FalseName = falseName;
		}
	}
}
