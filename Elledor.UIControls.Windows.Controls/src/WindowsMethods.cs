using System;
using System.Data;
using System.Drawing;
using System.Globalization;

namespace Elledor.UIControls.Windows
{
	/// <summary>
	/// Helpers shared by the owner-drawn list controls.
	/// </summary>
	public static class WindowsMethods
	{
		/// <summary>
		/// The colour held in a row's colour column: an (int) ARGB value, or text naming a
		/// KnownColor (or an ARGB number). Anything missing or unreadable (no table, row out of
		/// range, no such column, DBNull, unknown name) gives defaultColor.
		/// </summary>
		public static Color SafeColorMember(DataTable table, int row, string member, Color defaultColor)
		{
			if (table == null || string.IsNullOrEmpty(member) || row < 0 || row >= table.Rows.Count || !table.Columns.Contains(member))
				return defaultColor;

			object value = table.Rows[row][member];
			if (value == null || value == DBNull.Value)
				return defaultColor;

			if (value is int)
				return Color.FromArgb((int)value);
			if (value is long || value is short || value is byte)
				return Color.FromArgb(unchecked((int)Convert.ToInt64(value)));

			string text = value.ToString().Trim();
			int argb;
			if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out argb))
				return Color.FromArgb(argb);
			KnownColor known;
			if (Enum.TryParse(text, true, out known))
				return Color.FromKnownColor(known);
			return defaultColor;
		}
	}
}
