/*
 * Maps a BeendigungTyp enum value to the matching Beendigungsgruende record in
 * Listings.EmawBeendigungsgründe, and maps it back again. The record's TypEmaw text is matched
 * against the enum member name without regard to case. Both directions throw on input they cannot
 * map instead of falling back to a default.
 */
using Priletra.emaw.Core.emaw218;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Raldero.Types.Enums;
using System;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
	[ValueConversion(typeof(BeendigungTyp), typeof(Beendigungsgruende))]
	public class BeendigungTypToBeendigungsgruendeConverter : IValueConverter
	{

		private static BeendigungTypToBeendigungsgruendeConverter _Instance;
		public static BeendigungTypToBeendigungsgruendeConverter Instance
		{
			get
			{
				if (_Instance == null) _Instance = new BeendigungTypToBeendigungsgruendeConverter();
				return _Instance;
			}
		}

		private BeendigungTypToBeendigungsgruendeConverter()
		{

		}
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value is BeendigungTyp BeendigungTyp)
			{
				var GrundEnum = (BeendigungTyp)(int)BeendigungTyp;
				// Both sides of the name comparison are lowercased. SingleOrDefault throws when
				// two records share the same TypEmaw, so each enum name may appear at most once in
				// the listing.
				var Grund = Listings.EmawBeendigungsgründe.Where(x => x.TypEmaw.ToLower() == Enum.GetName(typeof(BeendigungTyp), GrundEnum).ToLower()).SingleOrDefault();
				if (Grund == null)
				{
					// A missing record is treated as an error, not as an empty selection.
					throw new Exception("The emaw BeendigungTyp " + Enum.GetName(typeof(BeendigungTyp), GrundEnum) + " was not found in EmawBeendigungsgründe");
				}
				return Grund;
			}
			else
			{
				throw new Exception("Value must be type Entityclasses.Beendigungsgruende");
			}
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value is Beendigungsgruende Beendigungsgruende)
			{
				// TryParse ignores case, so a TypEmaw written in any casing maps back to its enum
				// member.
				if (!Enum.TryParse<BeendigungTyp>(Beendigungsgruende.TypEmaw, true, out BeendigungTyp BeendigungTyp))
				{
					throw new Exception("Field TypEmaw must be a valid emaw-BeendigungTyp-String");
				}
				return BeendigungTyp;
			}
			else
			{
				// Null passes through as null, which clears the target, while any other type
				// throws.
				if (value == null)
				{
					return null;
				}
				throw new Exception("Value must be type Entityclasses.Beendigungsgruende");
			}

		}

	}
}
