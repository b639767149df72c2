/*
 * Layout styles for a TAN beamer; Horizontal is explicitly zero and the others follow in order.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Galvira.FinTS.Forms
{
	public enum FinTanBeamerStyle
	{
		Horizontal = 0,
		VerticalLeftHanded,
		VerticalRightHanded,
		Tangram,
	}
}
