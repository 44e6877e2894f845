/*
 * Shared chart-window background color, a light green (192, 255, 192).
 */
using System.Drawing;

namespace lanleRa
{
	static class Colors
	{
		public static Color ChartWindowBg = Color.FromArgb(192, 255, 192);
	}
}
