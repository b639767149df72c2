/*
 * Adds the size of an embedded sub-table to the table layout settings. Both setters store 0 as
 * double.NaN, the no-limit value, so entering 0 gives NaN while 350 stays 350.
 */
using System;
using System.ComponentModel;

namespace Priletra.life.Configurator
{
	[Serializable, DisplayName("Untertabellenlayouteinstellungen")]
	public class SubTableLayoutSettings : TableLayoutSettings
	{
		/// <summary>
		/// Starts as NaN, so the width has no limit until set; TableHeight instead starts at 200.
		/// </summary>
		double _TableWidth = double.NaN;

		[Browsable(true), DisplayName("Tabellenbreite")]
		[Category("Tabelle")]
		[Description("Bestimmt die Breite der Tabelle. Bei Eingabe einer 0 wird die Beschränkung aufgehoben und ggfs. eine Automatik aktiv.")]
		public double TableWidth
		{
			get => _TableWidth;
			set
			{
				if (value == 0) _TableWidth = double.NaN;
				else _TableWidth = value;
				Changed();
			}
		}


		double _TableHeight = 200;

		[Browsable(true), DisplayName("Tabellehöhe")]
		[Category("Tabelle")]
		[Description("Bestimmt die Höhe der Tabelle. Bei Eingabe einer 0 wird die Beschränkung aufgehoben und ggfs. eine Automatik aktiv.")]
		[DefaultValue(200d)]
		public double TableHeight
		{
			get => _TableHeight;
			set
			{
				if (value == 0) _TableHeight = double.NaN;
				else _TableHeight = value;
				Changed();
			}
		}
	}
}
