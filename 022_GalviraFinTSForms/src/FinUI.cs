/*
 * Holds the look shared by the dialogs: fonts, colours, a medium icon size and two command-link
 * images. Fonts, sizes and images are created on first read and cached in static fields, and each
 * setter replaces the cached value. Colours are plain public fields that can be reassigned. The
 * derived fonts are built from FormFont when first read, so changing FormFont afterwards leaves
 * already created fonts unchanged.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Galvira.FinTS.Forms
{
	public static class FinUI
	{
		static int		g_nMediumIconWidth;
		static int		g_nMediumIconHeight;

		static Font		g_aFormFont;
		static Font		g_aFormBoldFont;

		static Font		g_aHeadingFont;
		static Font		g_aSubHeadingFont;
		static Font		g_aMainInstructionFont;


		public static Color	FormFillColor = Color.White;
		public static Color	FormTextColor = Color.FromArgb(32, 32, 32);

		public static Color	HeadingTextColor = Color.FromArgb(0, 0, 0);
		public static Color SubHeadingTextColor = Color.FromArgb(32, 32, 32);
		public static Color MainInstructionColor = Color.FromArgb(0, 51, 153);
		public static Color BodyTextColor = Color.FromArgb(64, 64, 64);

		public static Color ControlForeColor = Color.FromArgb(0, 0, 0);
		public static Color LabelColor = Color.FromArgb(32, 32, 32);

		public static Color CommandPanelColor = Color.FromArgb(240, 240, 240);


		public static Font FormFont
		{
			get
			{
				if (g_aFormFont == null)
				{
					string sFontFamilyName = "Tahoma";

					// Uses Segoe UI only if that family is installed, otherwise Tahoma; both at 8
					// points.
					foreach (FontFamily aFontFamily in FontFamily.Families)
					{
						if (aFontFamily.Name == "Segoe UI")
						{
							sFontFamilyName = aFontFamily.Name;
							break;
						}
					}

					g_aFormFont = new Font(sFontFamilyName, 8.0F);
				}
				return g_aFormFont;
			}
			set	{ g_aFormFont = value; }
		}

		public static Font FormBoldFont
		{
			get
			{
				if (g_aFormBoldFont == null)
				{
					// Keeps FormFont's family and size and only switches the style to bold.
					g_aFormBoldFont = new Font(FormFont, FontStyle.Bold);
				}
				return g_aFormBoldFont;
			}
			set	{ g_aFormBoldFont = value; }
		}


		public static Font HeadingTextFont
		{
			get
			{
				if (g_aHeadingFont == null)
				{
					// Takes only the family name of FormFont, so the heading is 12-point bold
					// whatever FormFont's size or style.
					g_aHeadingFont = new Font(FormFont.Name, 12.0F, FontStyle.Bold);
				}
				return g_aHeadingFont;
			}
			set { g_aHeadingFont = value; }
		}

		public static Font SubHeadingTextFont
		{
			get
			{
				if (g_aSubHeadingFont == null)
				{
					g_aSubHeadingFont = new Font(FormFont.Name, 10.0F, FontStyle.Bold);
				}
				return g_aSubHeadingFont;
			}
			set { g_aSubHeadingFont = value; }
		}

		public static Font MainInstructionFont
		{
			get
			{
				if (g_aMainInstructionFont == null)
				{
					// With no font of its own set, the heading font is returned each time but not
					// stored, so it follows later changes to HeadingTextFont.
					return FinUI.HeadingTextFont;
				}
				return g_aMainInstructionFont;
			}
			set { g_aMainInstructionFont = value; }
		}

		public static int MediumIconWidth
		{
			get
			{
				// Zero marks the value as not yet computed. The width is the mean of the large and
				// small system icon widths, for example (32 + 16) / 2 = 24.
				if (g_nMediumIconWidth == 0)
				{
					g_nMediumIconWidth = (SystemInformation.IconSize.Width + SystemInformation.SmallIconSize.Width) / 2;
				}
				return g_nMediumIconWidth;
			}
		}

		public static int MediumIconHeight
		{
			get
			{
				if (g_nMediumIconHeight == 0)
				{
					g_nMediumIconHeight = (SystemInformation.IconSize.Height + SystemInformation.SmallIconSize.Height) / 2;
				}
				return g_nMediumIconHeight;
			}
		}

		public static Size MediumIconSize
		{
			get { return new Size(MediumIconWidth, MediumIconHeight); }
		}

		static Image	g_aCommandLinkBulletImage;

		public static Image CommandLinkBullet
		{
			get
			{
				if (g_aCommandLinkBulletImage == null)
				{
					// Loaded once at the medium icon size and converted to a bitmap; later reads
					// return the same image until the setter replaces it.
					g_aCommandLinkBulletImage = LoadIconResource("Bullet.ico", FinUI.MediumIconWidth, FinUI.MediumIconHeight).ToBitmap();
				}
				return g_aCommandLinkBulletImage;
			}

			set	{ g_aCommandLinkBulletImage = value; }
		}

		static Image g_aCommandLinkCheckImage;

		public static Image CommandLinkCheck
		{
			get
			{
				if (g_aCommandLinkCheckImage == null)
				{
					g_aCommandLinkCheckImage = LoadIconResource("Success.ico", FinUI.MediumIconWidth, FinUI.MediumIconHeight).ToBitmap();
				}
				return g_aCommandLinkCheckImage;
			}

			set { g_aCommandLinkCheckImage = value; }
		}


		/// <summary>
		/// The name is resolved under the fixed prefix "Galvira.FinTS.Forms.". If the resource is
		/// missing, the stream is null and the Icon constructor throws.
		/// </summary>
		internal static Icon LoadIconResource(string sIconName, int nWidth, int nHeight)
		{
			return new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("Galvira.FinTS.Forms." + sIconName), nWidth, nHeight);
		}

		/// <summary>
		/// Loads the named resource at the system's small icon size, for example 16 by 16.
		/// </summary>
		internal static Icon LoadSmallIconResource(string sIconName)
		{
			Size aIconSize = SystemInformation.SmallIconSize;
			return LoadIconResource(sIconName, aIconSize.Width, aIconSize.Height);
		}
	}
}
