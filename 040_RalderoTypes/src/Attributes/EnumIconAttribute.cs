/*
 * Attribute for one enum field that names a template resource key, with optional brush,
 * background, tooltip and icon size set through named arguments.
 */
using System;
namespace Raldero.Types.Attributes
{
	[AttributeUsage(AttributeTargets.Field,AllowMultiple =false)]
	public class EnumIconAttribute : Attribute
	{
		/// <summary>
		/// Each constant holds its own identifier as text, for example QlBlueDark is the string
		/// QlBlueDark.
		/// </summary>
		public const string QlBlueDark = nameof(QlBlueDark);
		public const string QlGrayDark = nameof(QlGrayDark);
		public const string QlGrayLight = nameof(QlGrayLight);
		public const string QlGrayMedium = nameof(QlGrayMedium);
		public const string QlGreenDark = nameof(QlGreenDark);
		public const string QlGreenLight = nameof(QlGreenLight);
		public const string QlPurpleDark = nameof(QlPurpleDark);
		public const string QlPurpleLight = nameof(QlPurpleLight);
		public const string QlRedDark = nameof(QlRedDark);
		public const string QlYellowDark = nameof(QlYellowDark);
		public const string Black = nameof(Black);
		public object IconToolTip { get; set; }
		public string TemplateRessourceKey { get; set; }
		public string IconBrushRessourceKey { get; set; }
		public string IconBackgroundRessourceKey { get; set; }
		/// <summary>
		/// Width and height stay 16 unless a named argument overrides them.
		/// </summary>
		public double IconWidth { get; set; } = 16;
		public double IconHeight { get; set; } = 16;

		public EnumIconAttribute(string TemplateRessourceKeyName)
		{
			TemplateRessourceKey = TemplateRessourceKeyName;
		}
	}
}
