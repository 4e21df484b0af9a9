/*
 * Holds the four page margins as optional values and turns them into wkhtmltopdf switch text,
 * taking each switch name from the OptionFlag attribute on the property.
 */
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using ALVOVIA.HtmlToPDF.Settings.Interfaces;

namespace ALVOVIA.HtmlToPDF.Options
{
	/// <summary>
	/// Document Margins.
	/// </summary>
	public class Margins : ISettings
	{
		/// <summary>
		/// Gets or sets the bottom margin.
		/// </summary>
		[OptionFlag("-B")]
		public int? Bottom { get; set; }

		/// <summary>
		/// Gets or sets the left margin.
		/// </summary>
		[OptionFlag("-L")]
		public int? Left { get; set; }

		/// <summary>
		/// Gets or sets the right margin.
		/// </summary>
		[OptionFlag("-R")]
		public int? Right { get; set; }

		/// <summary>
		/// Gets or sets the top margin.
		/// </summary>
		[OptionFlag("-T")]
		public int? Top { get; set; }

		public Margins()
		{

		}

		/// <summary>
		/// Sets all four sides, so ToString emits all four switches.
		/// </summary>
		public Margins(int top, int right, int bottom, int left)
		{
			Top = top;
			Right = right;
			Bottom = bottom;
			Left = left;
		}

		/// <summary>
		/// Creates the arguements for margins that will be passed to wkhtmltopdf.
		/// </summary>
		/// <returns>string of margins</returns>
		public override string ToString()
		{
			//Get a reference to our settings
			var builder = new StringBuilder();
			// Because this reflects over the public properties, a new property marked with
			// OptionFlag is picked up without changing this method.
			PropertyInfo[] fields = GetType().GetProperties();

			foreach (var fieldInfo in fields)
			{
				// Get the Option Name
				var optionFlag = fieldInfo.GetCustomAttributes(typeof(OptionFlag), true).FirstOrDefault() as OptionFlag;
				if (optionFlag == null)
				{
					continue;
				}

				// Get the Value
				var value = fieldInfo.GetValue(this);

				// Null sides are skipped and values are formatted with invariant culture. For
				// example, only Top = 10 gives " -T 10", trimmed to "-T 10", and no sides set
				// gives an empty string.
				if (value != null)
					builder.AppendFormat(CultureInfo.InvariantCulture, " {0} {1}", optionFlag.Name, value);
			}

			return builder.ToString().Trim();
		}
	}
}
