/*
 * Builds, for a set of contacts, a query pairing each contact's ID and display name with the value
 * of one contact field chosen by Ziel, with ZielArtInt as every row's Art. It also exposes a
 * stored filter field ID and whether the target kind is Merkmale.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure;
using Priletra.Resources;
using System;
using System.Linq;

namespace Priletra.life.Import
{
	public partial class KontaktFeldObject : FeldObject, ISupportsMerkmalImport
	{
		public override IQueryable<LikeObject> FilterLike(IQueryable<CommonEntityBase> t, string text, data.QlDataContext db)
		{
			// The caller must pass a query over Kontakte; any other element type makes this cast
			// throw an InvalidCastException.
			IQueryable<Kontakte> data = (IQueryable<Kontakte>)t;
			// A null text throws here, before any query is built.
			string myText = text.ToLower();
			bool flag;
			if (myText.Contains("wahr") || myText.Contains("true") || myText.Contains("ja") || myText.Contains("yes") || myText.Contains("aktiv") || myText.Trim() == "j" || myText.Trim() == "y" || myText.Trim() == "x" || myText.Trim() == "t")
			{
				flag = true;
			}
			else
			{
				flag = myText.Trim() == "1";
			}
			IQueryable<LikeObject> result = null;
			// Every case projects the same shape and differs only in Value, while _Name is always
			// Anzeigename. A Ziel value with no case here leaves result null, and null is
			// returned.
			switch ((KontaktFeldObject.FeldZielKontakt)Ziel)
			{
				case KontaktFeldObject.FeldZielKontakt.Anzeigename:
					// The projection stays an IQueryable, so nothing is read until the caller
					// enumerates it against the source behind t.
					result = from tn in data
							 select new LikeObject
							 {
								 Art = ZielArtInt,
								 _Name = tn.Anzeigename,
								 ID = tn.ID,
								 Value = tn.Anzeigename
							 };
					break;
				case KontaktFeldObject.FeldZielKontakt.Firmname1:
					result = from tn in data
							 select new LikeObject
							 {
								 Art = ZielArtInt,
								 _Name = tn.Anzeigename,
								 ID = tn.ID,
								 Value = tn.Firmenname.Name1
							 };
					break;
				case KontaktFeldObject.FeldZielKontakt.Firmname2:
					result = from tn in data
							 select new LikeObject
							 {
								 Art = ZielArtInt,
								 _Name = tn.Anzeigename,
								 ID = tn.ID,
								 Value = tn.Firmenname.Name2
							 };
					break;
				case KontaktFeldObject.FeldZielKontakt.Titel:
					result = from tn in data
							 select new LikeObject
							 {
								 Art = ZielArtInt,
								 _Name = tn.Anzeigename,
								 ID = tn.ID,
								 Value = tn.Name.Titel
							 };
					break;
				case KontaktFeldObject.FeldZielKontakt.Anrede:
					result = from tn in data
							 select new LikeObject
							 {
								 Art = ZielArtInt,
								 _Name = tn.Anzeigename,
								 ID = tn.ID,
								 Value = tn.Name.Anrede
							 };
					break;
				case KontaktFeldObject.FeldZielKontakt.Nachname:
					result = from tn in data
							 select new LikeObject
							 {
								 Art = ZielArtInt,
								 _Name = tn.Anzeigename,
								 ID = tn.ID,
								 Value = tn.Name.Nachname
							 };
					break;
				case KontaktFeldObject.FeldZielKontakt.Vorname:
					result = from tn in data
							 select new LikeObject
							 {
								 Art = ZielArtInt,
								 _Name = tn.Anzeigename,
								 ID = tn.ID,
								 Value = tn.Name.Vorname
							 };
					break;
			}
			return result;
		}

		public int? FilterFeldID
		{
			get
			{
				// The getter reads the stored value as int?, so null written through the setter
				// or a missing value comes back as null.
				return GetValue<int?>("FilterFeldID");
			}
			set
			{
				// Writes under the same key the getter reads.
				SetValue<int?>(value, "FilterFeldID");
			}
		}

		public bool TargetIsMerkmal
		{
			get
			{
				// Depends only on Zielart; Ziel is not consulted.
				return Zielart == KontaktFeldObject.FeldZielArt.Merkmale;
			}
		}
	}
}
