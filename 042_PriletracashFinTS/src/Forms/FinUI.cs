using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace Priletra.cash.FinTS.Forms {
	/// <summary>
	/// 	Represents a static library for initializing and providing access to the
	/// elements of the default user-interface appearance.
	/// </summary>
	public static class FinUI {
		public static Color FormFillColor = Color.White;
		public static Color FormTextColor = Color.FromArgb(32, 32, 32);
		public static Color HeadingTextColor = Color.FromArgb(0, 0, 0);
		public static Color SubHeadingTextColor = Color.FromArgb(32, 32, 32);
		public static Color MainInstructionColor = Color.FromArgb(0, 51, 153);
		public static Color BodyTextColor = Color.FromArgb(64, 64, 64);
		public static Color ControlForeColor = Color.FromArgb(0, 0, 0);
		public static Color LabelColor = Color.FromArgb(32, 32, 32);
		public static Color CommandPanelColor = Color.FromArgb(240, 240, 240);

		private static Font g_aFormFont;
		private static Font g_aFormBoldFont;
		private static Font g_aHeadingFont;
		private static Font g_aSubHeadingFont;
		private static Font g_aMainInstructionFont;

		private static Image g_aCommandLinkBulletImage;
		private static Image g_aCommandLinkCheckImage;

		#region Properties

		/// <summary>
		/// 	Gets or sets the font used for text on the UI forms.
		/// </summary>
		public static Font FormFont {
			// The default font is created once and cached; assigning the property replaces it for
			// every form created afterwards.
			[RequiresUnreferencedCode("Calls System.Drawing.Font.Font(String, Single)")]
			get {
				if (g_aFormFont is null) {
					string sFontFamily = "Tahoma"; // XP and Vista
					// Segoe UI is used where installed; otherwise Tahoma stays as the fallback.
					foreach (FontFamily aFontFamily in FontFamily.Families) {
						if (aFontFamily.Name == "Segoe UI") {
							sFontFamily = aFontFamily.Name; // Windows 7
							break;
							}
						}
					g_aFormFont = new Font(sFontFamily, 8F);
					}
				return g_aFormFont;
				}
			set {
				g_aFormFont = value;
				}
			}



		/// <summary>
		/// 	Gets or sets the bold font used for text on the UI forms.
		/// </summary>
		public static Font FormBoldFont {
			[RequiresUnreferencedCode("Calls System.Drawing.Font.Font(Font, FontStyle)")]
			get {
				// Derived from FormFont on first use, so FormFont must be set before this is first
				// read for a custom font to carry over.
				return g_aFormBoldFont ?? (g_aFormBoldFont = new Font(FormFont, FontStyle.Bold));
				}
			set {
				g_aFormBoldFont = value;
				}
			}



		/// <summary>
		/// 	Gets or sets the font used on the most prominent headings the UI forms.
		/// </summary>
		public static Font HeadingTextFont {
			[RequiresUnreferencedCode("Calls System.Drawing.Font.Font(String, Single, FontStyle)")]
			get {
				// Only the family name is taken from FormFont, so its size and style do not carry
				// over; 12 pt regular is fixed.
				return g_aHeadingFont ?? (g_aHeadingFont = new Font(FormFont.Name, 12F, FontStyle.Regular));
				}
			set {
				g_aHeadingFont = value;
				}
			}



		/// <summary>
		/// 	Gets or sets the font used on secondary headings the UI forms.
		/// </summary>
		public static Font SubHeadingTextFont {
			[RequiresUnreferencedCode("Calls System.Drawing.Font.Font(String, Single, FontStyle)")]
			get {
				// Same family as FormFont but fixed at 10 pt bold.
				return g_aSubHeadingFont ?? (g_aSubHeadingFont = new Font(FormFont.Name, 10F, FontStyle.Bold));
				}
			set {
				g_aSubHeadingFont = value;
				}
			}



		/// <summary>
		/// 	Gets or sets the font used for main instruction text on the UI forms.
		/// </summary>
		public static Font MainInstructionFont {
			[RequiresUnreferencedCode("Calls System.Drawing.Font.Font(String, Single, FontStyle)")]
			get {
				// Not cached: without an explicit value it always falls back to HeadingTextFont.
				return g_aMainInstructionFont ?? HeadingTextFont;
				}
			set {
				g_aMainInstructionFont = value;
				}
			}

		#endregion

		/// <summary>
		/// 	Gets or sets the small bullet icon for command links.
		/// </summary>
		/// <remarks>
		/// 	Set this property to change the default bullet icon when
		/// creating a command link.
		/// </remarks>
		public static Image CommandLinkBullet {
			get {
				// The icon bitmap is copied into a new Bitmap at 24 x 24 and cached for every
				// command link.
				return g_aCommandLinkBulletImage ?? (
#pragma warning disable SYSLIB0003 // Don't know how to solve its complaint about unsupported clone constructor
					g_aCommandLinkBulletImage = new Bitmap(LoadIconResource("Bullet", 24, 24).ToBitmap())
#pragma warning restore SYSLIB0003 // Don't know how to solve its complaint about unsupported clone constructor
					);
				}
			set {
				g_aCommandLinkBulletImage = value;
				}
			}



		/// <summary>
		/// 	Gets or sets the small checkbox image for command links.
		/// </summary>
		/// <seealso cref="CommandLinkBullet"/>
		public static Image CommandLinkCheck {
			get {
				return g_aCommandLinkCheckImage ?? (
#pragma warning disable SYSLIB0003 // Don't know how to solve its complaint about unsupported clone constructor
					g_aCommandLinkCheckImage = new Bitmap(LoadIconResource("Success", 24, 24).ToBitmap())
#pragma warning restore SYSLIB0003 // Don't know how to solve its complaint about unsupported clone constructor
					);
				}
			set {
				g_aCommandLinkCheckImage = value;
				}
			}



		/// <summary>
		/// Resizes the named icon resource to the requested size; an unknown name gives a null
		/// icon, which the Icon constructor does not accept.
		/// </summary>
		internal static Icon LoadIconResource(string sIconName, int nWidth, int nHeight) =>
			new((Icon)Priletra.cash.fints.Properties.Resources.ResourceManager.GetObject(sIconName), nWidth, nHeight);

		internal static Icon LoadSmallIconResource(string sIconName) {
			// Uses the system small-icon size so the title bar icon fits the current DPI.
			var aSize = SystemInformation.SmallIconSize;
			return LoadIconResource(sIconName, aSize.Width, aSize.Height);
			}
		}
	}
