/*
 * Builds a query that turns each participant into a LikeObject, which holds the participant's ID
 * and name and, as text in Value, the content of one target field. FilterLike casts the incoming
 * entity query to Teilnehmer and picks a projection from the configured Ziel. It returns that
 * projection without running it. For the two customer-number targets, the db context adds a
 * per-participant lookup into the reference-number table.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Types;
using System.Linq;
using System.Linq.Expressions;

namespace Priletra.life.Import
{
    public partial class TeilnehmerFeldObject : FeldObject, ISupportsCustomPageImport, ISupportsMerkmalImport
    {
        /// <summary>
        /// Each LikeObject gets Art from ZielArtInt, Name and ID from the participant, and Value
        /// from the chosen field, so results from different targets can be told apart by Art.
        /// </summary>
        public override IQueryable<LikeObject> FilterLike(IQueryable<CommonEntityBase> t, string text, QlDataContext db)
        {
            // The rest of the method assumes every entity in t is a Teilnehmer; the casted query
            // is valid only when t holds participants.
            var qlTeilnehmer = t.Cast<Teilnehmer>();
            IQueryable<LikeObject> l = null;
            // Ziel is read as a FeldZielTeilnehmer, and each case below decides which column, or
            // which derived string, becomes Value.
            switch ((FeldZielTeilnehmer)Ziel)
            {
                case FeldZielTeilnehmer.Titel:
                    l = qlTeilnehmer.Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Name.Titel });
                    break;
                case FeldZielTeilnehmer.Anrede:
                    l = qlTeilnehmer.Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Name.Anrede });
                    break;
                case FeldZielTeilnehmer.Familienstand:
                    // Participants whose Infos record is null are dropped from the result rather
                    // than given an empty Value; every other Infos-based target below follows the
                    // same rule.
                    l = qlTeilnehmer.Where(tn => tn.Infos != null).Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Infos.Familienstand });
                    break;
                case FeldZielTeilnehmer.Führerscheinklassen:
                    l = qlTeilnehmer.Where(tn => tn.Infos != null).Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Infos.Fuehrerscheinklassen });
                    break;
                case FeldZielTeilnehmer.Geburtsdatum:
                    // Missing birth dates are filtered out before Geburtsdatum.Value is read, so
                    // participants without one do not appear; present dates become text through
                    // ToShortDateString.
                    l = qlTeilnehmer.Where(tn => tn.Geburtsdatum != null).Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Geburtsdatum.Value.ToShortDateString() });
                    break;
                case FeldZielTeilnehmer.Geburtsname:
                    l = qlTeilnehmer.Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Geburtsname });
                    break;
                case FeldZielTeilnehmer.Geburtsort:
                    l = qlTeilnehmer.Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Geburtsort });
                    break;
                case FeldZielTeilnehmer.KnrBA:
                    {
                        // spezi is the ID of the reference-number kind whose EnumID is BAKundenNr;
                        // if no such kind exists in Listings, FirstOrDefault yields the default
                        // ID.
                        var spezi = Listings.ReferenzNrArten.Where(k => k.EnumID == (int)Raldero.Types.Enums.RefNrArten.BAKundenNr).Select(k => k.ID).FirstOrDefault();
                        // Value comes from a correlated subquery: the first reference number whose
                        // PersonID equals the participant ID, which is not marked deleted and has
                        // kind spezi. When none matches, Value is null but the participant is
                        // still kept.
                        l = qlTeilnehmer.Select(
                            tn => new LikeObject
                            {
                                Art = this.ZielArtInt,
                                Name = tn.Name,
                                ID = tn.ID,
                                Value = db.Referenznummern.Where(r => r.PersonID == (int?)tn.ID && r.TechDaten.Geloescht == false && r.ArtID == spezi).Select(r => r.Wert).FirstOrDefault()
                            }
                        );
                    }
                    break;
                case FeldZielTeilnehmer.Knr:
                    {
                        // Same lookup as KnrBA, but for the reference-number kind whose EnumID is
                        // KundenNr.
                        var spezi = Listings.ReferenzNrArten.Where(k => k.EnumID == (int)Raldero.Types.Enums.RefNrArten.KundenNr).Select(k => k.ID).FirstOrDefault();
                        l = qlTeilnehmer.Select(
                            tn => new LikeObject
                            {
                                Art = this.ZielArtInt,
                                Name = tn.Name,
                                ID = tn.ID,
                                Value = db.Referenznummern.Where(r => r.PersonID == (int?)tn.ID && r.TechDaten.Geloescht == false && r.ArtID == spezi).Select(r => r.Wert).FirstOrDefault()
                            }
                        );
                    }
                    break;
                case FeldZielTeilnehmer.Konfession:
                    l = qlTeilnehmer.Where(tn => tn.Infos != null).Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Infos.Konfession });
                    break;
                case FeldZielTeilnehmer.Konfektionsgröße:
                    l = qlTeilnehmer.Where(tn => tn.Infos != null).Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Infos.Konfektionsgröße });
                    break;
                case FeldZielTeilnehmer.Schuhgröße:
                    l = qlTeilnehmer.Where(tn => tn.Infos != null).Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Infos.Schuhgröße });
                    break;
                case FeldZielTeilnehmer.Nachname:
                    l = qlTeilnehmer.Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Name.Nachname });
                    break;
                case FeldZielTeilnehmer.NachnameVorname:
                    l = qlTeilnehmer.Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Name.ToString(NameType.NameFormat.VornameNachname) });
                    break;
                case FeldZielTeilnehmer.VornameNachname:
                    l = qlTeilnehmer.Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Name.ToString(NameType.NameFormat.VornameNachname) });
                    break;
                case FeldZielTeilnehmer.Rechtskreis:
                    // Rechtskreis lives in Zusatzinfos, so participants without that record are
                    // excluded here instead of those without Infos.
                    l = qlTeilnehmer.Where(tn => tn.Zusatzinfos != null).Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Zusatzinfos.Rechtskreis });
                    break;
                case FeldZielTeilnehmer.Sozialversicherungsnummer:
                    l = qlTeilnehmer.Where(tn => tn.Infos != null).Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Infos.SVNr });
                    break;
                case FeldZielTeilnehmer.SchwerbehindertenAusweisNr:
                    l = qlTeilnehmer.Where(tn => tn.Infos != null).Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Infos.SchwerbehindertenAusweisNr });
                    break;
                case FeldZielTeilnehmer.SchwerbehindertenAusweisGueltigBis:
                    // Unlike Geburtsdatum, a missing expiry date does not drop the row: a
                    // participant with Infos but no date gets an empty string, and a set date is
                    // formatted with ToShortDateString.
                    l = qlTeilnehmer.Where(tn => tn.Infos != null).Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Infos.SchwerbehindertenAusweisGueltigBis == null ? "" : tn.Infos.SchwerbehindertenAusweisGueltigBis.Value.ToShortDateString() });
                    break;
                case FeldZielTeilnehmer.ALGBis:
                    // ALGBis reads the ALGIbis date from Zusatzinfos and follows the same rule:
                    // empty string when unset, short date string when set, and no row when
                    // Zusatzinfos is null.
                    l = qlTeilnehmer.Where(tn => tn.Zusatzinfos != null).Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Zusatzinfos.ALGIbis == null ? "" : tn.Zusatzinfos.ALGIbis.Value.ToShortDateString() });
                    break;
                case FeldZielTeilnehmer.HilfsmittelAndereDetails:
                    l = qlTeilnehmer.Where(tn => tn.Infos != null).Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Infos.HilfsmittelAndereDetails });
                    break;
                case FeldZielTeilnehmer.HilfsmittelProtheseDetails:
                    l = qlTeilnehmer.Where(tn => tn.Infos != null).Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Infos.HilfsmittelProtheseDetails });
                    break;
                case FeldZielTeilnehmer.Vorname:
                    l = qlTeilnehmer.Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Name.Vorname });
                    break;
                case FeldZielTeilnehmer.Bemerkungen:
                    // Bemerkungen and the name-part targets have no filter, so every participant
                    // appears, even when the selected value is null.
                    l = qlTeilnehmer.Select(tn => new LikeObject { Art = this.ZielArtInt, Name = tn.Name, ID = tn.ID, Value = tn.Bemerkungen });
                    break;
                // Any Ziel value without a case leaves l null, so callers receive null instead of
                // an empty query and must check for it.
                default:
                    break;
            }
            // The query is returned deferred; nothing, including the reference-number subqueries,
            // runs until the caller enumerates it.
            return l;
        }
    }
}
