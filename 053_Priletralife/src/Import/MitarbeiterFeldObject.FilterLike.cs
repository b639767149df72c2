/*
 * Turns a query of employees into LikeObject rows for one chosen target field. Each row carries
 * the employee's ID and name object, the ZielArtInt value and that field's content as text. The
 * switch on Ziel picks exactly one projection, and the result stays an IQueryable, so nothing is
 * read until the caller enumerates it. Targets stored in the Infos record first drop employees
 * that have none. The two reference-number targets resolve a type ID from Listings before building
 * a per-employee subquery against db.
 */
using System;
using System.Linq;
using Priletra.life.Enumerations;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.Linq.Expressions;
using Priletra.life.data;

namespace Priletra.life.Import
{

    public partial class MitarbeiterFeldObject : FeldObject
    {
        /// <summary>
        /// The cast at the next line only succeeds when t is really a query over Mitarbeiter, so
        /// callers must pass the employee set matching this field object. Otherwise the cast throws
        /// InvalidCastException before any query is built.
        /// </summary>
        public override IQueryable<LikeObject> FilterLike(IQueryable<CommonEntityBase> t, string text, QlDataContext db)
        {
            var ms = (IQueryable<Mitarbeiter>)t;
            // Starting at null means any target without a case, and the cases that only break,
            // return null rather than an empty query. Callers must check for that.
            var list = (IQueryable<LikeObject>)null;
            // Ziel is reinterpreted as a FeldZielMitarbeiter, so its numeric value has to match
            // that enumeration. No default branch exists.
            switch ((FeldZielMitarbeiter)this.Ziel)
            {
                #region Standards

                case FeldZielMitarbeiter.Titel:
                    // Every case fills Art, Name and ID the same way and differs only in Value.
                    // Rows from different targets therefore have the same shape for the caller.
                    list = ms.Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Name.Titel
                    });
                    break;

                case FeldZielMitarbeiter.Anrede:
                    list = ms.Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Name.Anrede
                    });
                    break;

                case FeldZielMitarbeiter.Nachname:
                    list = ms.Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Name.Nachname
                    });
                    break;

                case FeldZielMitarbeiter.NachnameVorname:
                    // This case and the next differ only in the NameFormat passed to ToString,
                    // which decides whether the surname or the given name comes first in Value.
                    list = ms.Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Name.ToString(NameType.NameFormat.NachnameVorname)
                    });
                    break;

                case FeldZielMitarbeiter.VornameNachname:
                    list = ms.Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Name.ToString(NameType.NameFormat.VornameNachname)
                    });
                    break;

                case FeldZielMitarbeiter.Sozialversicherungsnummer:
                    // Filtering on Infos before projecting drops employees without an Infos record
                    // from the result instead of giving them an empty value. So the result can
                    // hold fewer rows than ms, and an employee missing here is not the same as one
                    // with a blank number.
                    list = ms.Where(tn => tn.Infos != null).Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Infos.SVNr
                    });
                    break;

                case FeldZielMitarbeiter.SchwerbehindertenAusweisNr:
                    list = ms.Where(tn => tn.Infos != null).Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Infos.SchwerbehindertenAusweisNr
                    });
                    break;

                case FeldZielMitarbeiter.SchwerbehindertenAusweisGueltigBis:
                    // A missing expiry date becomes an empty string instead of being filtered out,
                    // so these employees still appear with Infos present. The cast to DateTime is
                    // needed because the property is nullable. ToShortDateString formats with the
                    // current culture, so the text depends on the thread's culture settings.
                    list = ms.Where(tn => tn.Infos != null).Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Infos.SchwerbehindertenAusweisGueltigBis == null ? "" : ((DateTime)tn.Infos.SchwerbehindertenAusweisGueltigBis).ToShortDateString()
                    });
                    break;

                case FeldZielMitarbeiter.Vorname:
                    list = ms.Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Name.Vorname
                    });
                    break;

                case FeldZielMitarbeiter.Bemerkungen:
                    list = ms.Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Bemerkungen
                    });
                    break;

                #endregion Standards

                #region Reference

                case FeldZielMitarbeiter.KnrBA:
                    {
                        // The reference-number type ID is looked up once in memory before the
                        // query is built, so the subquery compares against a fixed value. If no
                        // type has the BAKundenNr EnumID, FirstOrDefault yields the default of the
                        // ID type.
                        var banr = Listings.ReferenzNrArten.Where(k => k.EnumID == (int)Raldero.Types.Enums.RefNrArten.BAKundenNr).Select(k => k.ID).FirstOrDefault();
                        // Each employee gets a correlated subquery for reference numbers of that
                        // type that belong to it and are not flagged as deleted. The subquery has
                        // no ordering, so when several match, which one comes first is left to the
                        // database. Employees with none still appear, with a null Value.
                        list = ms.Select(tn => new LikeObject()
                        {
                            Art = this.ZielArtInt,
                            Name = tn.Name,
                            ID = tn.ID,
                            Value = db.Referenznummern.Where(r => r.PersonID == tn.ID && r.TechDaten.Geloescht == false && r.ArtID == banr).Select(r => r.Wert).FirstOrDefault()
                        });
                    }
                    break;

                case FeldZielMitarbeiter.Knr:
                    {
                        // Same pattern as the BA customer number above, but keyed on the KundenNr
                        // entry of RefNrArten. A missing type again falls back to the default ID.
                        var kdnr = Listings.ReferenzNrArten.Where(k => k.EnumID == (int)Raldero.Types.Enums.RefNrArten.KundenNr).Select(k => k.ID).FirstOrDefault();
                        list = ms.Select(tn => new LikeObject()
                        {
                            Art = this.ZielArtInt,
                            Name = tn.Name,
                            ID = tn.ID,
                            Value = db.Referenznummern.Where(r => r.PersonID == tn.ID && r.TechDaten.Geloescht == false && r.ArtID == kdnr).Select(r => r.Wert).FirstOrDefault()
                        });
                    }
                    break;

                #endregion Reference

                #region persoenliche Daten

                case FeldZielMitarbeiter.Konfession:
                    list = ms.Where(tn => tn.Infos != null).Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Infos.Konfession
                    });
                    break;

                // Geschlecht, Kinder and Kfzvorhanden only break without setting list, so for
                // these targets the method returns null.
                case FeldZielMitarbeiter.Geschlecht:
                    break;

                case FeldZielMitarbeiter.Familienstand:
                    list = ms.Where(tn => tn.Infos != null).Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Infos.Familienstand
                    });
                    break;

                case FeldZielMitarbeiter.Kinder:
                    break;

                case FeldZielMitarbeiter.Geburtsdatum:
                    // Filtering out a null birth date first is what lets the projection read
                    // Geburtsdatum.Value without a null case. Employees without a date are
                    // therefore absent from the result rather than shown with an empty string,
                    // unlike the expiry date above.
                    list = ms.Where(tn => tn.Geburtsdatum != null).Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Geburtsdatum.Value.ToShortDateString()
                    });
                    break;

                case FeldZielMitarbeiter.Geburtsname:
                    list = ms.Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Geburtsname
                    });
                    break;

                case FeldZielMitarbeiter.Geburtsort:
                    list = ms.Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Geburtsort
                    });
                    break;

                // The property read here is spelled Fuehrerscheinklassen, while the enumeration
                // member uses the umlaut form. Employees without Infos are dropped as in the other
                // Infos cases.
                case FeldZielMitarbeiter.Führerscheinklassen:
                    list = ms.Where(tn => tn.Infos != null).Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Infos.Fuehrerscheinklassen
                    });
                    break;

                case FeldZielMitarbeiter.Kfzvorhanden:
                    break;

                case FeldZielMitarbeiter.Schuhgröße:
                    list = ms.Where(tn => tn.Infos != null).Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Infos.Schuhgröße
                    });
                    break;

                case FeldZielMitarbeiter.Konfektionsgröße:
                    list = ms.Where(tn => tn.Infos != null).Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Infos.Konfektionsgröße
                    });
                    break;

                #endregion persoenliche Daten

                #region Hilfsmittel

                // The two Hilfsmittel targets read free-text detail fields from Infos. Like the
                // other Infos targets, they drop employees without that record.
                case FeldZielMitarbeiter.HilfsmittelProtheseDetails:
                    list = ms.Where(tn => tn.Infos != null).Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Infos.HilfsmittelProtheseDetails
                    });
                    break;

                case FeldZielMitarbeiter.HilfsmittelAndereDetails:
                    list = ms.Where(tn => tn.Infos != null).Select(tn => new LikeObject()
                    {
                        Art = this.ZielArtInt,
                        Name = tn.Name,
                        ID = tn.ID,
                        Value = tn.Infos.HilfsmittelAndereDetails
                    });
                    break;

                #endregion Hilfsmittel
            }
            // Returns either the deferred projection built above or null. Running and filtering
            // the query, for example with the text argument, is left to the caller.
            return list;
        }
    }
}
