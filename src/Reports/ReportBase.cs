using System.Drawing;
using Core;
using ChartDateControls;
using App.Model;

namespace Reports
{
	public class ReportBase
	{
		protected string reportName;
		protected ReportContainer reportView;
		protected SectionFileReader template;
		public ReportBase(string name, ReportContainer view)
		{
			this.reportName = name;
			this.reportView = view;
		}

		//************ Getter methods
		public string ReportName
		{get {return this.reportName;}}

		//************ Class methods
		public virtual System.Windows.Forms.Control GetOptionsControl()
		{
			return null;
		}

		protected void LoadTemplate(string fileName)
		{
			// The template is read once per report object; later calls reuse the cached sections
			// even if a different file name is passed.
			if(this.template == null)
			{
				this.template = new SectionFileReader();
				this.template.LoadFile(fileName);
			}
		}

		/// <summary>
		/// The template's STYLE section filled with the report colours and font. The section uses
		/// parentheses for CSS braces so string.Format does not read them as placeholders; they
		/// are restored after formatting.
		/// </summary>
		protected string FormatStyle()
		{
			string ret = string.Format(this.template["STYLE"],
				ColorToHex(AppHost.Config.GetColor(Setting.ReportTextColor)),
				ColorToHex(AppHost.Config.GetColor(Setting.ReportTitleColor)),
				ColorToHex(AppHost.Config.GetColor(Setting.ReportHeaderColor)),
				ColorToHex(AppHost.Config.GetColor(Setting.ReportHeaderLineColor)),
				ColorToHex(AppHost.Config.GetColor(Setting.ReportLineColor)),
				AppHost.Config.GetFont(Setting.DisplayFont).SizeInPoints,
				AppHost.Config.GetFont(Setting.DisplayFont).Name);
			ret = ret.Replace("(", "{");
			ret = ret.Replace(")", "}");
			return ret;
		}

		public virtual void LoadData()
		{
			this.LoadTemplate("template.html");
			// Base report shows only the HEADER section of template.html.
			string output = string.Format(this.template["HEADER"], "abc");
			this.reportView.Browser.NavigateToHtml(output);
		}

		public override string ToString()
		{
			return this.ReportName;
		}

		#region FormatUtilities
		public string ColorToHex(Color c)
		{
			// ToArgb packs alpha first, so dropping the first two hex digits leaves #RRGGBB, e.g.
			// FF336699 becomes #336699.
			return "#" + string.Format("{0:X8}", c.ToArgb()).Substring(2);
		}

		public string FormatValue(float v)
		{
			string ret;
			// A missing value renders as a non-breaking space so the HTML table cell keeps its
			// shape.
			if(v == NutrientValues.Missing) ret = "&nbsp;";
			else ret = v.ToString();
			return ret;
		}

		public string FormatValueFormat(float v, string format)
		{
			string ret;
			if(v == NutrientValues.Missing) ret = "&nbsp;";
			else ret = string.Format(format, v);
			return ret;
		}

		public string FormatValueUnit(float v, MeasurementUnit unit)
		{
			string ret;
			if(v == NutrientValues.Missing) ret = "&nbsp;";
			else ret = v.ToString() + " " + unit.Name;
			return ret;
		}

		public string FormatNonZeroUnit(float v, MeasurementUnit unit)
		{
			string ret;
			// These variants blank zero rather than a missing value.
			if(v == 0) ret = "&nbsp;";
			else ret = v.ToString() + " " + unit.Name;
			return ret;
		}

		public string FormatNonZero(float v)
		{
			string ret;
			if(v == 0) ret = "&nbsp;";
			else ret = v.ToString();
			return ret;
		}

		public string FormatText(string s)
		{
			string ret;
			if(s == "") ret = "&nbsp;";
			else ret = s;
			return ret;
		}
		#endregion
	}
}
