using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SOLLELIX
{
	internal static class Extensions
	{
		/// <summary>
		/// Wildcard match of the whole string: * matches any run of characters, ? matches one
		/// character, everything else is literal. Case is ignored, as for the name filter.
		/// </summary>
		internal static bool Like(this string s, string pattern)
		{
			if (s == null || pattern == null) return false;
			string rx = "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
			return Regex.IsMatch(s, rx, RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
		}

		/// <summary>
		/// Every item of the strip, including the items of all drop-downs at any depth.
		/// </summary>
		internal static IEnumerable<ToolStripItem> Descendants(this ToolStrip strip)
		{
			return Descendants(strip.Items);
		}

		private static IEnumerable<ToolStripItem> Descendants(ToolStripItemCollection items)
		{
			foreach (ToolStripItem item in items)
			{
				yield return item;
				ToolStripDropDownItem ddi = item as ToolStripDropDownItem;
				// HasDropDownItems avoids creating an empty drop-down for items that have none.
				if (ddi != null && ddi.HasDropDownItems)
				{
					foreach (ToolStripItem sub in Descendants(ddi.DropDownItems)) yield return sub;
				}
			}
		}
	}
}
