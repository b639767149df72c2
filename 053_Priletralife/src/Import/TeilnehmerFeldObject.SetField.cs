// IFeldObject.cs

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using DevExpress.Mvvm;

using Raldero.Infrastructure.Extensions;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using static Priletra.life.Enumerations.Listings;
using Priletra.life.Identity;
using Priletra.life.Infrastructure.interfaces;
using Priletra.life.Interfaces;
using Priletra.life.Managers;
using Priletra.life.Managers.DocumentManager;
using Priletra.life.Managers.Permissions;
using Priletra.life.Model;
using Priletra.life.Pages;
using Priletra.life.Skins.Converters;
using Priletra.life.ViewModels.CustomEntities;

namespace Priletra.life.Import
{
    public partial class TeilnehmerFeldObject : FeldObject, ISupportsCustomPageImport, ISupportsMerkmalImport
    {
        /// <summary>
        /// Writes one imported cell value into the field of Entity chosen by Zielart and Ziel, and
        /// returns true when the target changed. Entity must be of the type matching Zielart
        /// (Teilnehmer, SchuldatenAllgemein, PersonenAdressen and so on), or the cast throws
        /// InvalidCastException. Some targets also insert programmes, groups or degree entries
        /// through a separate data context, so db and the database can be changed even when the
        /// caller later discards Entity.
        /// </summary>
        internal override bool SetField(QlDataContext db, CommonEntityBase Entity, string Value)
        {
            // Stays false for any Zielart or Ziel that no case handles, so an unmapped target
            // counts as "nothing changed".
            bool flag = false;
            // Zielart decides both the concrete type Entity is cast to and the enum Ziel is read
            // as, so the same numeric Ziel stands for a different field in each branch. A Zielart
            // with no case here returns false and writes nothing.
            switch (this.Zielart)
            {
                // The participant branch writes into the Teilnehmer itself and into its owned
                // parts Name, Infos, Zusatzinfos and TechDaten. It can also append entries to its
                // Referenznummern and Registrierungen collections.
                case FeldZielArt.Teilnehmer:
                    // Every case below assumes Entity is a Teilnehmer; a different entity type
                    // passed with this Zielart throws InvalidCastException.
                    Teilnehmer entity = (Teilnehmer)Entity;
                    // A Ziel value with no matching case below leaves the participant untouched
                    // and keeps flag false.
                    switch ((FeldZielTeilnehmer)Ziel)
                    {
                        // Name is dereferenced without a null check, here and in every name case
                        // below. The participant must therefore already carry a Name object before
                        // these targets are imported.
                        case FeldZielTeilnehmer.Anrede:
                            string anrede = entity.Name.Anrede;
                            // The owned value is copied to a local because a property cannot be
                            // passed by ref; SetValue updates the local and reports the change,
                            // and the line after it writes the result back. Every case below
                            // follows this read, SetValue, write-back pattern.
                            flag = SetValue(ref anrede,
                                Value.TrimString(50));
                            entity.Name.Anrede = anrede;
                            break;
                        // Titel uses the same read, SetValue, write-back pattern as Anrede, with
                        // the same TrimString limit of 50.
                        case FeldZielTeilnehmer.Titel:
                            string titel = entity.Name.Titel;
                            flag = SetValue(ref titel,
                                Value.TrimString(50));
                            entity.Name.Titel = titel;
                            break;
                        // Vorname uses a TrimString limit of 100, the same limit the other name
                        // parts in this branch use.
                        case FeldZielTeilnehmer.Vorname:
                            string vorname = entity.Name.Vorname;
                            flag = SetValue(ref vorname,
                                Value.TrimString(100));
                            entity.Name.Vorname = vorname;
                            break;
                        // Nachname is handled like Vorname, with limit 100, and the whole imported
                        // text replaces the stored Nachname.
                        case FeldZielTeilnehmer.Nachname:
                            string nachname = entity.Name.Nachname;
                            flag = SetValue(ref nachname,
                                Value.TrimString(100));
                            entity.Name.Nachname = nachname;
                            break;
                        // This combined column fills two Name parts from one cell, so a single
                        // column can change both Nachname and Vorname at once.
                        case FeldZielTeilnehmer.NachnameVorname:
                            // The value is read as "Nachname, Vorname". Only the first comma
                            // splits it, so "Muster, Anna, Maria" gives Nachname "Muster" and
                            // Vorname "Anna", and the remaining parts are dropped.
                            string str101 = entity.Name.Nachname;
                            // Both current parts are read before anything is written. Each
                            // SetValue call then compares the new part against its own old value.
                            string str102 = entity.Name.Vorname;
                            // Value must not be null here, because Split is called on it directly
                            // and would throw NullReferenceException.
                            string[] strArray10 = Value.Split(',');
                            // Without a comma the whole value becomes Nachname and Vorname is set
                            // to empty, which clears an existing first name.
                            string str103 = strArray10.Length > 1 ? strArray10[1].Trim() : string.Empty;
                            // Split always yields at least one element, so index 0 exists even for
                            // an empty cell. An empty Value therefore sets Nachname to empty as
                            // well as Vorname.
                            string str104 = strArray10[0].Trim();
                            // A non-short-circuit | is used so that both SetValue calls always
                            // run; with || the Vorname would not be written whenever the Nachname
                            // had already changed.
                            flag = SetValue(ref str101,
                                str104.TrimString(100)) |
                                   SetValue(ref str102,
                                       str103.TrimString(100));
                            // Both parts are written back only after the combined flag is known,
                            // one right after the other.
                            entity.Name.Nachname = str101;
                            entity.Name.Vorname = str102;
                            break;
                        // This column expects the reverse order of NachnameVorname and splits at
                        // spaces rather than commas. Value must not be null, since Split is called
                        // on it directly.
                        case FeldZielTeilnehmer.VornameNachname:
                            string nachname1 = entity.Name.Nachname;
                            string vorname1 = entity.Name.Vorname;
                            // The value is read as "Vorname Nachname", split at single spaces. The
                            // last word becomes Nachname and everything before it becomes Vorname,
                            // so "Anna Maria Muster" gives Vorname "Anna Maria" and Nachname
                            // "Muster".
                            string[] strArray11 = Value.Split(' ');
                            // A single word yields an empty Vorname. For example, "Muster" sets
                            // Vorname to empty and Nachname to "Muster", which clears any first
                            // name already stored.
                            string str105 = strArray11.Length > 1
                                ? String.Join(" ",
                                    strArray11.Take(strArray11.Length - 1)).Trim()
                                : string.Empty;
                            // A double space leaves an empty entry in the split array. Trailing
                            // whitespace therefore makes the last entry empty and sets Nachname to
                            // empty.
                            string str106 = strArray11.Last().Trim();
                            // The non-short-circuit | keeps both assignments running, for the same
                            // reason as in the NachnameVorname case.
                            flag = SetValue(ref nachname1,
                                str106.TrimString(100)) |
                                   SetValue(ref vorname1,
                                       str105.TrimString(100));
                            // As in the comma case, both parts are written back only after both
                            // SetValue calls have run.
                            entity.Name.Nachname = nachname1;
                            entity.Name.Vorname = vorname1;
                            break;
                        // Geschlecht is stored on the participant as a nullable int code, not as
                        // text.
                        case FeldZielTeilnehmer.Geschlecht:
                            int? geschlecht = entity.Geschlecht;
                            // The gender value goes through SetGeschlecht instead of SetValue, so
                            // the text is mapped to the int? code by that helper and not parsed as
                            // a number.
                            flag = SetGeschlecht(ref geschlecht,
                                Value);
                            // The local is written back even when SetGeschlecht reported no
                            // change.
                            entity.Geschlecht = geschlecht;
                            break;
                        // Dates go to the DateTime? overload of SetValue as raw text, without
                        // TrimString, so reading the text as a date is left entirely to that
                        // overload.
                        case FeldZielTeilnehmer.Geburtsdatum:
                            DateTime? geburtsdatum = entity.Geburtsdatum;
                            flag = SetValue(ref geburtsdatum,
                                Value);
                            entity.Geburtsdatum = geburtsdatum;
                            break;
                        // Geburtsort sits directly on the participant, so no owned object has to
                        // be created first. Its limit is 100.
                        case FeldZielTeilnehmer.Geburtsort:
                            string geburtsort = entity.Geburtsort;
                            flag = SetValue(ref geburtsort,
                                Value.TrimString(100));
                            entity.Geburtsort = geburtsort;
                            break;
                        // Geburtsname is handled like Geburtsort, also with limit 100.
                        case FeldZielTeilnehmer.Geburtsname:
                            string geburtsname = entity.Geburtsname;
                            flag = SetValue(ref geburtsname,
                                Value.TrimString(100));
                            entity.Geburtsname = geburtsname;
                            break;
                        // Sozialversicherungsnummer is the first of many targets stored in Infos.
                        // The text is written to SVNr with a TrimString limit of 20.
                        case FeldZielTeilnehmer.Sozialversicherungsnummer:
                            // Infos is created on demand so the first imported Infos field does
                            // not throw NullReferenceException. The same guard is repeated in
                            // every case that writes into Infos.
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            string svNr = entity.Infos.SVNr;
                            flag =
                                this.SetValue(ref svNr,
                                    Value.TrimString(20));
                            entity.Infos.SVNr = svNr;
                            break;
                        // This flag and the other Schwerbehinderten flags in Infos are plain bool
                        // properties, so the cell text goes to the bool overload of SetValue.
                        case FeldZielTeilnehmer.SchwerbehindertenAusweisVorhanden:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            bool behindertenAusweisVorhanden = entity.Infos.SchwerbehindertenAusweisVorhanden;
                            flag =
                                this.SetValue(ref behindertenAusweisVorhanden,
                                    Value);
                            entity.Infos.SchwerbehindertenAusweisVorhanden = behindertenAusweisVorhanden;
                            break;
                        // Same pattern as the previous flag, here writing
                        // SchwerbehindertenAusweisBeantragt in Infos.
                        case FeldZielTeilnehmer.SchwerbehindertenAusweisBeantragt:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            bool behindertenAusweisBeantragt = entity.Infos.SchwerbehindertenAusweisBeantragt;
                            flag =
                                this.SetValue(ref behindertenAusweisBeantragt,
                                    Value);
                            entity.Infos.SchwerbehindertenAusweisBeantragt = behindertenAusweisBeantragt;
                            break;
                        // SchwerbehindertenAusweisGueltigBis is a nullable DateTime in Infos. It
                        // goes through the same date overload as Geburtsdatum.
                        case FeldZielTeilnehmer.SchwerbehindertenAusweisGueltigBis:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            DateTime? behindertenAusweisGueltigBis = entity.Infos.SchwerbehindertenAusweisGueltigBis;
                            flag =
                                this.SetValue(ref behindertenAusweisGueltigBis,
                                    Value);
                            entity.Infos.SchwerbehindertenAusweisGueltigBis = behindertenAusweisGueltigBis;
                            break;
                        // SchwerbehindertenAusweisUnbefristet is another plain bool flag in Infos.
                        case FeldZielTeilnehmer.SchwerbehindertenAusweisUnbefristet:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            bool behindertenAusweisUnbefristet = entity.Infos.SchwerbehindertenAusweisUnbefristet;
                            flag =
                                this.SetValue(ref behindertenAusweisUnbefristet,
                                    Value);
                            entity.Infos.SchwerbehindertenAusweisUnbefristet = behindertenAusweisUnbefristet;
                            break;
                        // SchwerbehindertenAusweisNr uses a TrimString limit of 20, like SVNr.
                        case FeldZielTeilnehmer.SchwerbehindertenAusweisNr:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            string behindertenAusweisNr = entity.Infos.SchwerbehindertenAusweisNr;
                            flag =
                                this.SetValue(ref behindertenAusweisNr,
                                    Value.TrimString(20));
                            entity.Infos.SchwerbehindertenAusweisNr = behindertenAusweisNr;
                            break;
                        // SchwerbehinderungGdB is a nullable double, so the double? overload of
                        // SetValue reads the text.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.SchwerbehinderungGdB:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            double? schwerbehinderungGdB1 = entity.Infos.SchwerbehinderungGdB;
                            flag =
                                this.SetValue(ref schwerbehinderungGdB1,
                                    Value);
                            entity.Infos.SchwerbehinderungGdB = schwerbehinderungGdB1;
                            break;
                        // HilfsmittelAndere is a plain bool flag. Its free text is a separate
                        // target, HilfsmittelAndereDetails.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.HilfsmittelAndere:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            bool hilfsmittelAndere = entity.Infos.HilfsmittelAndere;
                            flag =
                                this.SetValue(ref hilfsmittelAndere,
                                    Value);
                            entity.Infos.HilfsmittelAndere = hilfsmittelAndere;
                            break;
                        // HilfsmittelAndereDetails is limited to 50 by TrimString.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.HilfsmittelAndereDetails:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            string hilfsmittelAndereDetails = entity.Infos.HilfsmittelAndereDetails;
                            flag =
                                this.SetValue(ref hilfsmittelAndereDetails,
                                    Value.TrimString(50));
                            entity.Infos.HilfsmittelAndereDetails = hilfsmittelAndereDetails;
                            break;
                        // HilfsmittelGehhilfe, HilfsmittelHoehrhilfe, HilfsmittelProthese and
                        // HilfsmittelSehhilfe are all plain bool properties in Infos. Each is
                        // handled with the same guard, read, SetValue, write-back steps.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.HilfsmittelGehhilfe:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            bool hilfsmittelGehhilfe = entity.Infos.HilfsmittelGehhilfe;
                            flag = this.SetValue(ref hilfsmittelGehhilfe, Value);
                            entity.Infos.HilfsmittelGehhilfe = hilfsmittelGehhilfe;
                            break;
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.HilfsmittelHoehrhilfe:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            bool hilfsmittelHoehrhilfe = entity.Infos.HilfsmittelHoehrhilfe;
                            flag = this.SetValue(ref hilfsmittelHoehrhilfe, Value);
                            entity.Infos.HilfsmittelHoehrhilfe = hilfsmittelHoehrhilfe;
                            break;
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.HilfsmittelProthese:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            bool hilfsmittelProthese = entity.Infos.HilfsmittelProthese;
                            flag = this.SetValue(ref hilfsmittelProthese, Value);
                            entity.Infos.HilfsmittelProthese = hilfsmittelProthese;
                            break;
                        // HilfsmittelProtheseDetails is text with limit 50, mirroring
                        // HilfsmittelAndereDetails.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.HilfsmittelProtheseDetails:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            string hilfsmittelProtheseDetails = entity.Infos.HilfsmittelProtheseDetails;
                            flag =
                                this.SetValue(ref hilfsmittelProtheseDetails,
                                    Value.TrimString(50));
                            entity.Infos.HilfsmittelProtheseDetails = hilfsmittelProtheseDetails;
                            break;
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.HilfsmittelSehhilfe:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            bool hilfsmittelSehhilfe = entity.Infos.HilfsmittelSehhilfe;
                            flag =
                                this.SetValue(ref hilfsmittelSehhilfe,
                                    Value);
                            entity.Infos.HilfsmittelSehhilfe = hilfsmittelSehhilfe;
                            break;
                        // From here on, most targets live in Zusatzinfos, a TeilnehmerInfos
                        // object, instead of in Infos.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Reha:
                            // Zusatzinfos is created on demand, the same way Infos is; each case
                            // writing into Zusatzinfos repeats this guard.
                            if (entity.Zusatzinfos == null)
                                entity.Zusatzinfos = new TeilnehmerInfos();

                            // This field is a nullable bool, so the SetValue overload for bool? is
                            // used here; it can differ from the overload used for the non-nullable
                            // flags in Infos.
                            bool? rehaFall = entity.Zusatzinfos.RehaFall;
                            flag = this.SetValue(ref rehaFall,
                                Value);
                            entity.Zusatzinfos.RehaFall = rehaFall;
                            break;
                        // The Migrationsfall target writes the property Migrationshintergrund, a
                        // nullable bool in Zusatzinfos.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Migrationsfall:
                            if (entity.Zusatzinfos == null)
                                entity.Zusatzinfos = new TeilnehmerInfos();

                            bool? migrationshintergrund = entity.Zusatzinfos.Migrationshintergrund;
                            flag = this.SetValue(ref migrationshintergrund,
                                Value);
                            entity.Zusatzinfos.Migrationshintergrund = migrationshintergrund;
                            break;
                        // ElternGetrennt follows the same bool? pattern in Zusatzinfos.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Elterngetrennt:
                            if (entity.Zusatzinfos == null)
                                entity.Zusatzinfos = new TeilnehmerInfos();

                            bool? elternGetrennt = entity.Zusatzinfos.ElternGetrennt;
                            flag = this.SetValue(ref elternGetrennt,
                                Value);
                            entity.Zusatzinfos.ElternGetrennt = elternGetrennt;
                            break;
                        // Bedarfsgemeinschaft is a nullable bool in Zusatzinfos, handled like the
                        // flags above.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Bedarfsgemeinschaft:
                            if (entity.Zusatzinfos == null)
                                entity.Zusatzinfos = new TeilnehmerInfos();

                            bool? bedarfsgemeinschaft = entity.Zusatzinfos.Bedarfsgemeinschaft;
                            flag = this.SetValue(ref bedarfsgemeinschaft,
                                Value);
                            entity.Zusatzinfos.Bedarfsgemeinschaft = bedarfsgemeinschaft;
                            break;
                        // The ALGIEmpfänger target writes ALGI, a nullable bool. The
                        // ALGIIEmpfänger target below writes the separate property ALGII.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.ALGIEmpfänger:
                            if (entity.Zusatzinfos == null)
                                entity.Zusatzinfos = new TeilnehmerInfos();

                            bool? algi = entity.Zusatzinfos.ALGI;
                            flag =
                                this.SetValue(ref algi,
                                    Value);
                            entity.Zusatzinfos.ALGI = algi;
                            break;
                        // ALGII is handled exactly like ALGI, on its own property.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.ALGIIEmpfänger:
                            if (entity.Zusatzinfos == null)
                                entity.Zusatzinfos = new TeilnehmerInfos();

                            bool? algII = entity.Zusatzinfos.ALGII;
                            flag =
                                this.SetValue(ref algII,
                                    Value);
                            entity.Zusatzinfos.ALGII = algII;
                            break;
                        // The ALGBis target writes ALGIbis, a nullable date in Zusatzinfos,
                        // through the date overload.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.ALGBis:
                            if (entity.Zusatzinfos == null)
                                entity.Zusatzinfos = new TeilnehmerInfos();

                            DateTime? algIbis = entity.Zusatzinfos.ALGIbis;
                            flag =
                                this.SetValue(ref algIbis,
                                    Value);
                            entity.Zusatzinfos.ALGIbis = algIbis;
                            break;
                        // Sozialhilfe, Härtefall and Arbeitserlaubnis below are nullable bools in
                        // Zusatzinfos, each with the same pattern.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Sozialhilfe:
                            if (entity.Zusatzinfos == null)
                                entity.Zusatzinfos = new TeilnehmerInfos();

                            bool? sozialhilfe = entity.Zusatzinfos.Sozialhilfe;
                            flag =
                                this.SetValue(ref sozialhilfe,
                                    Value);
                            entity.Zusatzinfos.Sozialhilfe = sozialhilfe;
                            break;
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Härtefall:
                            if (entity.Zusatzinfos == null)
                                entity.Zusatzinfos = new TeilnehmerInfos();

                            bool? härtefall = entity.Zusatzinfos.Härtefall;
                            flag =
                                this.SetValue(ref härtefall,
                                    Value);
                            entity.Zusatzinfos.Härtefall = härtefall;
                            break;
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Arbeitserlaubnis:
                            if (entity.Zusatzinfos == null)
                                entity.Zusatzinfos = new TeilnehmerInfos();

                            bool? arbeitserlaubnis = entity.Zusatzinfos.Arbeitserlaubnis;
                            flag =
                                this.SetValue(ref arbeitserlaubnis,
                                    Value);
                            entity.Zusatzinfos.Arbeitserlaubnis = arbeitserlaubnis;
                            break;
                        // Kfzvorhanden is stored in Infos but is a nullable bool, unlike the plain
                        // bool Schwerbehinderten and Hilfsmittel flags there. A different SetValue
                        // overload therefore applies.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Kfzvorhanden:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            bool? kfzVorhanden = entity.Infos.Kfzvorhanden;
                            flag =
                                this.SetValue(ref kfzVorhanden,
                                    Value);
                            entity.Infos.Kfzvorhanden = kfzVorhanden;
                            break;
                        // The target is spelled with an umlaut, but the property written is
                        // Fuehrerscheinklassen. Its limit is 50.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Führerscheinklassen:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            string führerscheinklassen = entity.Infos.Fuehrerscheinklassen;
                            flag =
                                this.SetValue(ref führerscheinklassen,
                                    Value.TrimString(50));
                            entity.Infos.Fuehrerscheinklassen = führerscheinklassen;
                            break;
                        // Rechtskreis is the only text target stored in Zusatzinfos, with limit
                        // 20.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Rechtskreis:
                            if (entity.Zusatzinfos == null)
                                entity.Zusatzinfos = new TeilnehmerInfos();

                            string rechtskreis = entity.Zusatzinfos.Rechtskreis;
                            flag =
                                this.SetValue(ref rechtskreis,
                                    Value.TrimString(20));
                            entity.Zusatzinfos.Rechtskreis = rechtskreis;
                            break;
                        // Konfession and the following Familienstand, Konfektionsgröße and
                        // Schuhgröße are text fields in Infos, with limits 50, 30, 10 and 10.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Konfession:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            string konfession = entity.Infos.Konfession;
                            flag =
                                this.SetValue(ref konfession,
                                    Value.TrimString(50));
                            entity.Infos.Konfession = konfession;
                            break;
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Familienstand:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            string familienstand = entity.Infos.Familienstand;
                            flag =
                                this.SetValue(ref familienstand,
                                    Value.TrimString(30));
                            entity.Infos.Familienstand = familienstand;
                            break;
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Konfektionsgröße:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            string konfektionsgröße = entity.Infos.Konfektionsgröße;
                            flag =
                                this.SetValue(ref konfektionsgröße,
                                    Value.TrimString(10));
                            entity.Infos.Konfektionsgröße = konfektionsgröße;
                            break;
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Schuhgröße:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            string schuhgröße = entity.Infos.Schuhgröße;
                            flag =
                                this.SetValue(ref schuhgröße,
                                    Value.TrimString(10));
                            entity.Infos.Schuhgröße = schuhgröße;
                            break;
                        // Bemerkungen sits directly on the participant and is passed without
                        // TrimString, so its length is not cut here.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Bemerkungen:
                            string bemerkungen = entity.Bemerkungen;
                            flag =
                                this.SetValue(ref bemerkungen,
                                    Value);
                            entity.Bemerkungen = bemerkungen;
                            break;
                        // AnzahlKinder is a nullable int in Infos, read by the int? overload of
                        // SetValue.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Kinder:
                            if (entity.Infos == null)
                                entity.Infos = new PersonenInfos();

                            int? anzahlKinder = entity.Infos.AnzahlKinder;
                            flag =
                                this.SetValue(ref anzahlKinder,
                                    Value);
                            entity.Infos.AnzahlKinder = anzahlKinder;
                            break;
                        // Reference numbers are kept as typed entries in one collection on the
                        // participant. This target reads or writes the entry whose ArtID matches
                        // the BAKundenNr type taken from the cached listing.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.KnrBA:
                            // Looks up the reference-number type with EnumID 1. If the listing has
                            // no such type, FirstOrDefault returns 0, and both the search and any
                            // new entry below use ArtID 0.
                            int baAktuell = Listings.ReferenzNrArten.Where<Referenznummerarten>(k => k.EnumID == (int)Raldero.Types.Enums.RefNrArten.BAKundenNr).Select<Referenznummerarten, int>(k => k.ID).FirstOrDefault<int>();
                            // Only the first existing number of this type is updated; any further
                            // numbers of the same type are left as they are.
                            Referenznummern referenznummern1 = entity.Referenznummern.Where<Referenznummern>(k => k.ArtID == baAktuell).FirstOrDefault<Referenznummern>();
                            // No entry of this type exists on the participant yet.
                            if (referenznummern1 == null)
                            {
                                // A new entry is added even when Value is blank, but the change is
                                // reported only when Value has visible content. This means an
                                // empty cell can still add an empty reference number.
                                flag = !string.IsNullOrWhiteSpace(Value);
                                // The new entry carries the value cut by TrimString and the type
                                // ID. It only joins the participant's collection here, with no
                                // separate save.
                                entity.Referenznummern.Add(new Referenznummern()
                                {
                                    Wert = Value.TrimString(50),
                                    ArtID = baAktuell
                                });
                                // Breaking here keeps the update path below from running on the
                                // entry that was just created.
                                break;
                            }
                            // An existing entry is updated in place through the usual SetValue
                            // pattern, with limit 50.
                            string wert1 = referenznummern1.Wert;
                            flag = SetValue(ref wert1,
                                Value.TrimString(50));
                            referenznummern1.Wert = wert1;
                            break;
                        // This target works like KnrBA but selects the type whose EnumID matches
                        // RefNrArten.KundenNr. The two numbers therefore live side by side in the
                        // same collection.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Knr:
                            // Uses the same lookup as KnrBA, but for the reference-number type
                            // with EnumID 2.
                            int knrAktuell = Listings.ReferenzNrArten.Where<Referenznummerarten>(k => k.EnumID == (int)Raldero.Types.Enums.RefNrArten.KundenNr).Select<Referenznummerarten, int>(k => k.ID).FirstOrDefault<int>();
                            // Only the first entry of the KundenNr type is considered, as in
                            // KnrBA.
                            Referenznummern referenznummern2 = entity.Referenznummern.Where<Referenznummern>(k => k.ArtID == knrAktuell).FirstOrDefault<Referenznummern>();
                            if (referenznummern2 == null)
                            {
                                // As in KnrBA, an entry is added even for a blank Value, and only
                                // non-blank input counts as a change.
                                flag = !string.IsNullOrWhiteSpace(Value);
                                entity.Referenznummern.Add(new Referenznummern()
                                {
                                    Wert = Value.TrimString(50),
                                    ArtID = knrAktuell
                                });
                                break;
                            }
                            // An existing KundenNr entry is updated in place, with limit 50.
                            string wert2 = referenznummern2.Wert;
                            flag = SetValue(ref wert2,
                                Value.TrimString(50));
                            referenznummern2.Wert = wert2;
                            break;
                        // Unlike most targets, this one does not overwrite a field. Each non-empty
                        // cell appends a registration for the programme named by the text.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Maßnahme:
                            // An empty value leaves the participant's registrations untouched and
                            // flag stays false.
                            if (!string.IsNullOrEmpty(Value))
                            {
                                // The value is copied into a local that the query lambdas below
                                // capture.
                                string MaßnahmeName = Value;
                                // Finds a programme whose Anzeigename or Leistungstitel exactly
                                // matches the text. The first match in database order wins.
                                Auftraege maßnahme1 = db.Auftraege.Where<Auftraege>(x => x.Anzeigename == MaßnahmeName || x.Leistungstitel == MaßnahmeName).FirstOrDefault<Auftraege>();
                                if (maßnahme1 == null)
                                {
                                    // A programme that does not exist yet is created for the
                                    // current client, using the imported text as both display name
                                    // and service title.
                                    maßnahme1 = new Auftraege()
                                    {
                                        Anzeigename = MaßnahmeName,
                                        Leistungstitel = MaßnahmeName,
                                        MandantenID = IdentityManager.ClientId,
                                        Auftragsdatum = DateTime.Now
                                    };
                                    // The new programme's location is the client's main address.
                                    // If no main address exists, FirstOrDefault yields StandortID
                                    // 0.
                                    maßnahme1.Durchführungsorte.Add(new AuftraegeDurchführungsorte()
                                    {
                                        StandortID = MainModule.ActMandant.Adressen.Where<FirmenAdressen>(x => x.IstHauptanschrift).Select<FirmenAdressen, int>(x => x.ID).FirstOrDefault<int>(),
                                        Gültigkeitszeitraum = new ZeitraumType()
                                        {
                                            Von = new DateTime?(DateTime.Now)
                                        }
                                    });
                                    // The programme is saved through a separate, short-lived
                                    // context, so it is committed right away and independently of
                                    // db. It stays in the database even if the rest of the import
                                    // is never saved.
                                    using (QlDataContext context = ConnectionManager.NewDataContext("SetField", (System.Security.SecureString)null))
                                    {
                                        // The programme, together with the Durchführungsorte entry
                                        // added to it above, is handed to the separate context and
                                        // saved there.
                                        context.Auftraege.Add(maßnahme1);
                                        context.SaveChanges();
                                    }
                                    // The programme is fetched again through db so that the
                                    // registration below points at an entity tracked by db, not at
                                    // the one from the disposed context.
                                    maßnahme1 = db.Auftraege.Where<Auftraege>(x => x.Anzeigename == MaßnahmeName || x.Leistungstitel == MaßnahmeName).FirstOrDefault<Auftraege>();
                                }
                                // Each call with a non-empty value adds a new registration.
                                // Importing the same programme twice therefore creates two
                                // registrations.
                                Teilnahmeverlauf item = TeilnahmeManager.CreateNewTeilnahmeverlauf();
                                // The registration points at the programme that was found, or read
                                // again, through db.
                                item.Auftrag = maßnahme1;
                                // A new registration starts with Status 0 and with StatusSeit set
                                // to the time of the import.
                                item.Status = 0;
                                item.StatusSeit = DateTime.Now;
                                // Every registration gets exactly one stage, with the reason text
                                // "Teilnahme" and Status 0.
                                TeilnahmeverlaufsStufen teilnahmeverlaufsStufen = new TeilnahmeverlaufsStufen()
                                {
                                    GrundKeineStufe = "Teilnahme",
                                    Status = 0
                                };
                                // The start date comes from TechDaten.ArchiviertDatum, which the
                                // MaßnahmeBeginn target fills. That column has to be applied
                                // before this one, or the current time is used instead.
                                DateTime? archiviertDatum = entity.TechDaten.ArchiviertDatum;
                                // The planned and the real period receive the same start date,
                                // either ArchiviertDatum or the current time. Neither period gets
                                // an end date here.
                                teilnahmeverlaufsStufen.GeplanterZeitraum = new ZeitraumType()
                                {
                                    Von = archiviertDatum.HasValue ? archiviertDatum : new DateTime?(DateTime.Now)
                                };
                                teilnahmeverlaufsStufen.RealerZeitraum = new ZeitraumType()
                                {
                                    Von = archiviertDatum.HasValue ? archiviertDatum : new DateTime?(DateTime.Now)
                                };
                                // The stage is attached to the registration before the
                                // registration is added to the participant.
                                item.Qualifizierungsstufen.Add(teilnahmeverlaufsStufen);
                                entity.Registrierungen.Add(item);
                                // Any non-empty programme cell counts as a change, whether or not
                                // a matching registration already existed.
                                flag = true;
                                break;
                            }
                            // Reached only for an empty Value, which leaves flag false.
                            break;
                        // The programme start date is kept in TechDaten.ArchiviertDatum, which is
                        // the field the Maßnahme target reads as the start of a new registration.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.MaßnahmeBeginn:
                            if (!string.IsNullOrEmpty(Value))
                            {
                                DateTime result;
                                // Only a date that TryParse accepts under the current culture is
                                // stored, and flag reflects whether parsing succeeded. Text that
                                // does not parse leaves the date unchanged and reports no change.
                                flag = DateTime.TryParse(Value, out result);
                                if (flag)
                                {
                                    // TechDaten is used without a null check, so the participant
                                    // must already carry it.
                                    entity.TechDaten.ArchiviertDatum = new DateTime?(result);
                                    break;
                                }
                                // A failed parse ends here with flag false and ArchiviertDatum
                                // untouched.
                                break;
                            }
                            // An empty cell ends here without touching the date.
                            break;
                        // Groups are Teilnehmerfilter records. A non-empty cell links the
                        // participant to the group named by the text and creates that group when
                        // none matches.
                        case TeilnehmerFeldObject.FeldZielTeilnehmer.Gruppe:
                            if (!string.IsNullOrEmpty(Value))
                            {
                                // Groups are matched by exact Bezeichnung among those not marked
                                // deleted. The first match wins.
                                Teilnehmerfilter teilnehmerfilter1 = db.Teilnehmerfilter.Where<Teilnehmerfilter>(r => r.TechDaten.Geloescht == false && r.Bezeichnung == Value).FirstOrDefault<Teilnehmerfilter>();
                                if (teilnehmerfilter1 == null)
                                {
                                    // New groups are always created with KategorieArt 0, and their
                                    // sort order is calculated within that category only.
                                    int itemK = 0;
                                    // itemK is a local, so the query lambda captures a variable.
                                    // The source covers only groups in category 0 that are not
                                    // marked deleted.
                                    IQueryable<Teilnehmerfilter> source1 = db.Teilnehmerfilter.Where<Teilnehmerfilter>(r => r.TechDaten.Geloescht == false && r.KategorieArt == itemK);
                                    // Only the highest Reihenfolge is read, and FirstOrDefault
                                    // returns null when the category has no groups.
                                    int? nullable = source1.OrderByDescending<Teilnehmerfilter, int?>(r => r.Reihenfolge).Select<Teilnehmerfilter, int?>(r => r.Reihenfolge).FirstOrDefault<int?>();
                                    int? nullable1 = nullable;
                                    // The new group goes after the highest existing Reihenfolge.
                                    // For example, a maximum of 7 gives 8, and when no group
                                    // exists or all orders are null it gets 1.
                                    if (!nullable1.HasValue)
                                        nullable1 = new int?(1);
                                    else
                                        nullable1 = new int?(nullable1.GetValueOrDefault() + 1);
                                    // The new group gets black text on a white background, is not
                                    // a standard group, and carries the computed Reihenfolge.
                                    teilnehmerfilter1 = new Teilnehmerfilter()
                                    {
                                        Bezeichnung = Value,
                                        KategorieArt = itemK,
                                        Schriftfarbe = "#000000",
                                        Farbe = "#FFFFFF",
                                        IstStandard = false,
                                        Reihenfolge = nullable1
                                    };
                                    // The group is saved immediately through a separate context,
                                    // the same way a new programme is, and it stays in the
                                    // database whether or not db is saved later.
                                    using (QlDataContext context = ConnectionManager.NewDataContext("SetField", (System.Security.SecureString)null))
                                    {
                                        // The group is added through the FilterCategoriesBase set
                                        // of the separate context rather than through a
                                        // Teilnehmerfilter set.
                                        context.FilterCategoriesBase.Add(teilnehmerfilter1);
                                        context.SaveChanges();
                                    }
                                    // The group is fetched again through db so that the
                                    // registration below refers to an entity tracked by db.
                                    teilnehmerfilter1 = db.Teilnehmerfilter.Where<Teilnehmerfilter>(r => r.TechDaten.Geloescht == false && r.Bezeichnung == Value).FirstOrDefault<Teilnehmerfilter>();
                                }
                                // The group is linked to the participant's first registration, or
                                // to null when there is none yet. This means the Maßnahme column
                                // has to be applied before this one for the link to be set.
                                teilnehmerfilter1.Teilnehmer.Add(new TeilnehmerfilterReg()
                                {
                                    Kategorie = teilnehmerfilter1,
                                    Person = entity,
                                    Teilnahmeverlauf = entity.Registrierungen.FirstOrDefault<Teilnahmeverlauf>()
                                });
                                // The change is reported every time, and a new link is added on
                                // each call, even when the participant is already in the group.
                                flag = true;
                                break;
                            }
                            // An empty cell reaches here and adds no group link, leaving flag
                            // false.
                            break;
                    }
                    // Ends the participant branch. Every inner case has either set flag or left it
                    // false.
                    break;
                // The school branches cast Entity again in every statement, so Entity must be a
                // SchuldatenAllgemein for every Ziel under Schule, or InvalidCastException is
                // thrown.
                case FeldZielArt.Schule:
                    switch ((FeldZielSchule)this.Ziel)
                    {
                        // The school Bezeichnung uses limit 200.
                        case FeldZielSchule.Name:
                            string bezeichnung1 = ((SchuldatenAllgemein)Entity).Bezeichnung;
                            flag = SetValue(ref bezeichnung1,
                                Value.TrimString(200));
                            ((SchuldatenAllgemein)Entity).Bezeichnung = bezeichnung1;
                            break;
                        // Klasse uses limit 50, and so does Abschlussklasse below.
                        case FeldZielSchule.Klasse:
                            string klasse = ((SchuldatenAllgemein)Entity).Klasse;
                            flag = SetValue(ref klasse,
                                Value.TrimString(50));
                            ((SchuldatenAllgemein)Entity).Klasse = klasse;
                            break;
                        case FeldZielSchule.Abschlussklasse:
                            string abschlussklasse = ((SchuldatenAllgemein)Entity).Abschlussklasse;
                            flag = SetValue(ref abschlussklasse,
                                Value.TrimString(50));
                            ((SchuldatenAllgemein)Entity).Abschlussklasse = abschlussklasse;
                            break;
                        // Lehrer and the Unterrichtsgruppe target, which writes Gruppe, both use
                        // limit 200.
                        case FeldZielSchule.Lehrer:
                            string lehrer = ((SchuldatenAllgemein)Entity).Lehrer;
                            flag = SetValue(ref lehrer,
                                Value.TrimString(200));
                            ((SchuldatenAllgemein)Entity).Lehrer = lehrer;
                            break;
                        case FeldZielSchule.Unterrichtsgruppe:
                            string gruppe = ((SchuldatenAllgemein)Entity).Gruppe;
                            flag = SetValue(ref gruppe,
                                Value.TrimString(200));
                            ((SchuldatenAllgemein)Entity).Gruppe = gruppe;
                            break;
                        // Unlike the plain text targets, Abschluss stores a reference to a degree
                        // record. It is found by name in up to three steps, each tried only if the
                        // one before found nothing.
                        case FeldZielSchule.Abschluss:
                            // First looks for a degree whose Bezeichnung matches the text exactly
                            // in the cached listing.
                            int? schulabschluss = Listings.Schulabschlüsse.Where<Schulabschluss>(b => b.Bezeichnung == Value).Select<Schulabschluss, int>(s => s.ID).Cast<int?>().FirstOrDefault<int?>();
                            // The fallback ranks the listed degrees by edit distance to the text
                            // and keeps only those below 20. For example, with candidates at
                            // distances 3 and 7, the one at 3 wins, and a degree at 20 or more is
                            // never chosen.
                            if (!schulabschluss.HasValue)
                                schulabschluss = Listings.Schulabschlüsse.Select(b => new
                                {
                                    s = b,
                                    l = Raldero.Infrastructure.Extensions.StringExtensions.LevenshteinDistance(Value, b.Bezeichnung)
                                }).Where(a => a.l < 20.0).OrderBy(a => a.l).Select(a => a.s.ID).Cast<int?>().FirstOrDefault<int?>();
                            // A degree that is neither an exact nor a close match is created as a
                            // new client-specific entry. An empty value also ends up here if no
                            // listed name is within distance 20.
                            if (!schulabschluss.HasValue)
                            {
                                // The new degree goes after the highest existing Reihenfolge, for
                                // example 12 gives 13, or gets 1 when the table is empty. Unlike
                                // programmes and groups, it is only attached to the entity and is
                                // saved together with db.
                                int? nullable = db.Schulabschluesse.OrderByDescending<Schulabschluesse, int>(s => s.Reihenfolge).Select<Schulabschluesse, int>(s => s.Reihenfolge).Cast<int?>().FirstOrDefault<int?>();
                                // The highest Reihenfolge is read from db.Schulabschluesse, not
                                // from the cached listing used for matching.
                                if (!nullable.HasValue)
                                    nullable = new int?(1);
                                else
                                    nullable = new int?(nullable.GetValueOrDefault() + 1);
                                // Creating a new degree is always reported as a change.
                                flag = true;
                                ((SchuldatenAllgemein)Entity).Schulabschluss = new Schulabschluesse()
                                {
                                    Bezeichnung = Value.TrimString(100),
                                    MandantID = new int?(IdentityManager.ClientId),
                                    IstIntern = false,
                                    Reihenfolge = nullable.Value
                                };
                                // The break skips the ID comparison below. The new degree is
                                // linked only through the Schulabschluss navigation property, not
                                // through SchulabschlussID.
                                break;
                            }
                            // For a degree that was found, the current ID is read so it can be
                            // compared with the match before it is overwritten.
                            int? schulabschlussID = ((SchuldatenAllgemein)Entity).SchulabschlussID;
                            // A change is reported when there was no degree before or when the ID
                            // differs from the one found.
                            flag = !schulabschlussID.HasValue || schulabschlussID.Value != schulabschluss.Value;
                            ((SchuldatenAllgemein)Entity).SchulabschlussID = schulabschluss;
                            break;
                        // Zeitraum is dereferenced without a null check, so the school record must
                        // already carry its period object.
                        case FeldZielSchule.Von:
                            DateTime? von1 = ((SchuldatenAllgemein)Entity).Zeitraum.Von;
                            flag = SetValue(ref von1,
                                Value);
                            ((SchuldatenAllgemein)Entity).Zeitraum.Von = von1;
                            break;
                        // Bis uses the same date overload as Von, on the same Zeitraum.
                        case FeldZielSchule.Bis:
                            DateTime? bis = ((SchuldatenAllgemein)Entity).Zeitraum.Bis;
                            flag = SetValue(ref bis,
                                Value);
                            ((SchuldatenAllgemein)Entity).Zeitraum.Bis = bis;
                            break;
                        // Abschlussdatum is a nullable DateTime on the school record itself,
                        // outside Zeitraum.
                        case FeldZielSchule.Abschlussdatum:
                            DateTime? abschlussdatum = ((SchuldatenAllgemein)Entity).Abschlussdatum;
                            flag = SetValue(ref abschlussdatum,
                                Value);
                            ((SchuldatenAllgemein)Entity).Abschlussdatum = abschlussdatum;
                            break;
                    }
                    break;
                // This branch mirrors the Schule branch for SchuldatenBeruflich, but it has no
                // Klasse target. Entity must be of that type for every Ziel here.
                case FeldZielArt.BSchule:
                    switch ((FeldZielBSchule)this.Ziel)
                    {
                        // Bezeichnung uses limit 200, as in the Schule branch.
                        case FeldZielBSchule.Name:
                            string bezeichnung2 = ((SchuldatenBeruflich)Entity).Bezeichnung;
                            flag =
                                this.SetValue(ref bezeichnung2,
                                    Value.TrimString(200));
                            ((SchuldatenBeruflich)Entity).Bezeichnung = bezeichnung2;
                            break;
                        // Abschlussklasse uses limit 50.
                        case FeldZielBSchule.Abschlussklasse:
                            string abschlussklasse = ((SchuldatenBeruflich)Entity).Abschlussklasse;
                            flag =
                                this.SetValue(ref abschlussklasse,
                                    Value.TrimString(50));
                            ((SchuldatenBeruflich)Entity).Abschlussklasse = abschlussklasse;
                            break;
                        // Lehrer and Gruppe both use limit 200.
                        case FeldZielBSchule.Lehrer:
                            string lehrer = ((SchuldatenBeruflich)Entity).Lehrer;
                            flag =
                                this.SetValue(ref lehrer,
                                    Value.TrimString(200));
                            ((SchuldatenBeruflich)Entity).Lehrer = lehrer;
                            break;
                        case FeldZielBSchule.Unterrichtsgruppe:
                            string gruppe = ((SchuldatenBeruflich)Entity).Gruppe;
                            flag =
                                this.SetValue(ref gruppe,
                                    Value.TrimString(200));
                            ((SchuldatenBeruflich)Entity).Gruppe = gruppe;
                            break;
                        case FeldZielBSchule.Abschluss:
                            // Uses the same exact match, Levenshtein fallback and create-on-miss
                            // steps as the Abschluss case of the general school data.
                            int? schulabschluss = Listings.Schulabschlüsse.Where<Schulabschluss>(b => b.Bezeichnung == Value).Select<Schulabschluss, int>(s => s.ID).Cast<int?>().FirstOrDefault<int?>();
                            if (!schulabschluss.HasValue)
                                schulabschluss = Listings.Schulabschlüsse.Select(b => new
                                {
                                    s = b,
                                    l = Raldero.Infrastructure.Extensions.StringExtensions.LevenshteinDistance(Value, b.Bezeichnung)
                                }).Where(a => a.l < 20.0).OrderBy(a => a.l).Select(a => a.s.ID).Cast<int?>().FirstOrDefault<int?>();
                            // As in the Schule branch, a new degree gets the next Reihenfolge and
                            // the current client ID, and the break keeps the ID comparison from
                            // running.
                            if (!schulabschluss.HasValue)
                            {
                                int? nullable = db.Schulabschluesse.OrderByDescending<Schulabschluesse, int>(s => s.Reihenfolge).Select<Schulabschluesse, int>(s => s.Reihenfolge).Cast<int?>().FirstOrDefault<int?>();
                                if (!nullable.HasValue)
                                    nullable = new int?(1);
                                else
                                    nullable = new int?(nullable.GetValueOrDefault() + 1);
                                flag = true;
                                ((SchuldatenBeruflich)Entity).Schulabschluss = new Schulabschluesse()
                                {
                                    Bezeichnung = Value.TrimString(100),
                                    MandantID = new int?(IdentityManager.ClientId),
                                    IstIntern = false,
                                    Reihenfolge = nullable.Value
                                };
                                break;
                            }
                            // A degree that was found is compared by ID, and the flag is set the
                            // same way as in the Schule branch.
                            int? schulabschlussID = ((SchuldatenBeruflich)Entity).SchulabschlussID;
                            flag = !schulabschlussID.HasValue || schulabschlussID.Value != schulabschluss.Value;
                            ((SchuldatenBeruflich)Entity).SchulabschlussID = schulabschluss;
                            break;
                        // Von, Bis and Abschlussdatum use the date overload. Zeitraum must already
                        // exist on the record.
                        case FeldZielBSchule.Von:
                            DateTime? von2 = ((SchuldatenBeruflich)Entity).Zeitraum.Von;
                            flag =
                                this.SetValue(ref von2,
                                    Value);
                            ((SchuldatenBeruflich)Entity).Zeitraum.Von = von2;
                            break;
                        case FeldZielBSchule.Bis:
                            DateTime? bis = ((SchuldatenBeruflich)Entity).Zeitraum.Bis;
                            flag =
                                this.SetValue(ref bis,
                                    Value);
                            ((SchuldatenBeruflich)Entity).Zeitraum.Bis = bis;
                            break;
                        case FeldZielBSchule.Abschlussdatum:
                            DateTime? abschlussdatum = ((SchuldatenBeruflich)Entity).Abschlussdatum;
                            flag =
                                this.SetValue(ref abschlussdatum,
                                    Value);
                            ((SchuldatenBeruflich)Entity).Abschlussdatum = abschlussdatum;
                            break;
                    }
                    break;
                // The Uni branch works on SchuldatenAkademisch and adds Studiengang and
                // AbschlussAkadGrad as free-text targets.
                case FeldZielArt.Uni:
                    switch ((FeldZielUni)this.Ziel)
                    {
                        // Bezeichnung uses limit 200.
                        case FeldZielUni.Name:
                            string bezeichnung3 = ((SchuldatenAkademisch)Entity).Bezeichnung;
                            flag =
                                this.SetValue(ref bezeichnung3,
                                    Value.TrimString(200));
                            ((SchuldatenAkademisch)Entity).Bezeichnung = bezeichnung3;
                            break;
                        // Studiengang also uses limit 200.
                        case FeldZielUni.Studiengang:
                            string studiengang = ((SchuldatenAkademisch)Entity).Studiengang;
                            flag =
                                this.SetValue(ref studiengang,
                                    Value.TrimString(200));
                            ((SchuldatenAkademisch)Entity).Studiengang = studiengang;
                            break;
                        // AbschlussAkadGrad is free text with limit 100, while the Abschluss
                        // target below is a lookup against the degree listing.
                        case FeldZielUni.AbschlussAkadGrad:
                            string akadGrad = ((SchuldatenAkademisch)Entity).AbschlussAkadGrad;
                            flag =
                                this.SetValue(ref akadGrad,
                                    Value.TrimString(100));
                            ((SchuldatenAkademisch)Entity).AbschlussAkadGrad = akadGrad;
                            break;
                        case FeldZielUni.Abschluss:
                            // Uses the same exact match, Levenshtein fallback and create-on-miss
                            // steps as the Abschluss case of the general school data.
                            int? schulabschluss = Listings.Schulabschlüsse.Where<Schulabschluss>(b => b.Bezeichnung == Value).Select<Schulabschluss, int>(s => s.ID).Cast<int?>().FirstOrDefault<int?>();
                            if (!schulabschluss.HasValue)
                                schulabschluss = Listings.Schulabschlüsse.Select(b => new
                                {
                                    s = b,
                                    l = Raldero.Infrastructure.Extensions.StringExtensions.LevenshteinDistance(Value, b.Bezeichnung)
                                }).Where(a => a.l < 20.0).OrderBy(a => a.l).Select(a => a.s.ID).Cast<int?>().FirstOrDefault<int?>();
                            // A degree found by neither step is created, as in the school
                            // branches, and the break skips the ID comparison.
                            if (!schulabschluss.HasValue)
                            {
                                int? nullable = db.Schulabschluesse.OrderByDescending<Schulabschluesse, int>(s => s.Reihenfolge).Select<Schulabschluesse, int>(s => s.Reihenfolge).Cast<int?>().FirstOrDefault<int?>();
                                if (!nullable.HasValue)
                                    nullable = new int?(1);
                                else
                                    nullable = new int?(nullable.GetValueOrDefault() + 1);
                                flag = true;
                                ((SchuldatenAkademisch)Entity).Schulabschluss = new Schulabschluesse()
                                {
                                    Bezeichnung = Value.TrimString(100),
                                    MandantID = new int?(IdentityManager.ClientId),
                                    IstIntern = false,
                                    Reihenfolge = nullable.Value
                                };
                                break;
                            }
                            // A degree that was found replaces SchulabschlussID, with the flag set
                            // by comparing the IDs.
                            int? schulabschlussID = ((SchuldatenAkademisch)Entity).SchulabschlussID;
                            flag = !schulabschlussID.HasValue || schulabschlussID.Value != schulabschluss.Value;
                            ((SchuldatenAkademisch)Entity).SchulabschlussID = schulabschluss;
                            break;
                        // The period and Abschlussdatum targets need an existing Zeitraum, as in
                        // the other school branches.
                        case FeldZielUni.Von:
                            DateTime? von3 = ((SchuldatenAkademisch)Entity).Zeitraum.Von;
                            flag =
                                this.SetValue(ref von3,
                                    Value);
                            ((SchuldatenAkademisch)Entity).Zeitraum.Von = von3;
                            break;
                        case FeldZielUni.Bis:
                            DateTime? bis = ((SchuldatenAkademisch)Entity).Zeitraum.Bis;
                            flag =
                                this.SetValue(ref bis,
                                    Value);
                            ((SchuldatenAkademisch)Entity).Zeitraum.Bis = bis;
                            break;
                        case FeldZielUni.Abschlussdatum:
                            DateTime? abschlussdatum = ((SchuldatenAkademisch)Entity).Abschlussdatum;
                            flag =
                                this.SetValue(ref abschlussdatum,
                                    Value);
                            ((SchuldatenAkademisch)Entity).Abschlussdatum = abschlussdatum;
                            break;
                    }
                    break;
                // BerufsdatenQualifikationen records take only Bezeichnung, a period and
                // Bemerkungen from the import.
                case FeldZielArt.Qualifikation:
                    switch ((FeldZielQualifikation)this.Ziel)
                    {
                        // Bezeichnung uses limit 200.
                        case FeldZielQualifikation.Bezeichnung:
                            string bezeichnung4 = ((BerufsdatenQualifikationen)Entity).Bezeichnung;
                            flag =
                                this.SetValue(ref bezeichnung4,
                                    Value.TrimString(200));
                            ((BerufsdatenQualifikationen)Entity).Bezeichnung = bezeichnung4;
                            break;
                        // Von and Bis write into the record's Zeitraum, which must already exist.
                        case FeldZielQualifikation.Von:
                            DateTime? von4 = ((BerufsdatenQualifikationen)Entity).Zeitraum.Von;
                            flag =
                                this.SetValue(ref von4,
                                    Value);
                            ((BerufsdatenQualifikationen)Entity).Zeitraum.Von = von4;
                            break;
                        case FeldZielQualifikation.Bis:
                            DateTime? bis = ((BerufsdatenQualifikationen)Entity).Zeitraum.Bis;
                            flag =
                                this.SetValue(ref bis,
                                    Value);
                            ((BerufsdatenQualifikationen)Entity).Zeitraum.Bis = bis;
                            break;
                        // Bemerkungen goes in without TrimString, so its length is not cut here.
                        case FeldZielQualifikation.Bemerkungen:
                            string bemerkungen = ((BerufsdatenQualifikationen)Entity).Bemerkungen;
                            flag =
                                this.SetValue(ref bemerkungen,
                                    Value);
                            ((BerufsdatenQualifikationen)Entity).Bemerkungen = bemerkungen;
                            break;
                    }
                    break;
                // This branch writes BerufsdatenAusbildungen. Betrieb is the only target here that
                // searches for, and may create, a different record.
                case FeldZielArt.Ausbildung:
                    switch ((FeldZielAusbildung)this.Ziel)
                    {
                        // The Berufsausbildung target writes Ausbildungsberuf, with limit 200.
                        case FeldZielAusbildung.Berufsausbildung:
                            string ausbildungsberuf = ((BerufsdatenAusbildungen)Entity).Ausbildungsberuf;
                            flag =
                                this.SetValue(ref ausbildungsberuf,
                                    Value.TrimString(200));
                            ((BerufsdatenAusbildungen)Entity).Ausbildungsberuf = ausbildungsberuf;
                            break;
                        // DKZ is limited to 20.
                        case FeldZielAusbildung.DKZ:
                            string dkz = ((BerufsdatenAusbildungen)Entity).DKZ;
                            flag =
                                this.SetValue(ref dkz,
                                    Value.TrimString(20));
                            ((BerufsdatenAusbildungen)Entity).DKZ = dkz;
                            break;
                        // EintragungInstitut uses limit 100, and EintragungNr below uses 50.
                        case FeldZielAusbildung.EintragungInstitut:
                            string eintragungInstitut = ((BerufsdatenAusbildungen)Entity).EintragungInstitut;
                            flag =
                                this.SetValue(ref eintragungInstitut,
                                    Value.TrimString(100));
                            ((BerufsdatenAusbildungen)Entity).EintragungInstitut = eintragungInstitut;
                            break;
                        case FeldZielAusbildung.EintragungNr:
                            string eintragungNr = ((BerufsdatenAusbildungen)Entity).EintragungNr;
                            flag =
                                this.SetValue(ref eintragungNr,
                                    Value.TrimString(50));
                            ((BerufsdatenAusbildungen)Entity).EintragungNr = eintragungNr;
                            break;
                        case FeldZielAusbildung.Betrieb:
                            // Looks for the company in four steps, each running only when the one
                            // before found nothing. The first step is an exact display name match
                            // that ignores case.
                            int? nullable1 = db.Kontakte.Where<Kontakte>(b => b.Anzeigename.ToLower() == Value.ToLower()).Select<Kontakte, int>(b => b.ID).Cast<int?>().FirstOrDefault<int?>();
                            // Each later step runs only while nullable1 is still empty, so the
                            // first step that finds any contact decides the result.
                            if (!nullable1.HasValue)
                            {
                                // The second step takes a contact whose company Name1 and Name2
                                // both occur in the text. If a contact has an empty name part,
                                // that part is contained in every string, so it matches easily.
                                nullable1 = db.Kontakte.Where<Kontakte>(b => Value.ToLower().Contains(b.Firmenname.Name1.ToLower()) && Value.ToLower().Contains(b.Firmenname.Name2.ToLower())).Select<Kontakte, int>(b => b.ID).Cast<int?>().FirstOrDefault<int?>();
                                if (!nullable1.HasValue)
                                {
                                    // The third step accepts a contact where either company name
                                    // part occurs in the text. This is looser still, and the first
                                    // hit in database order wins.
                                    nullable1 = db.Kontakte.Where<Kontakte>(b => Value.ToLower().Contains(b.Firmenname.Name1.ToLower()) || Value.ToLower().Contains(b.Firmenname.Name2.ToLower())).Select<Kontakte, int>(b => b.ID).Cast<int?>().FirstOrDefault<int?>();
                                    if (!nullable1.HasValue)
                                    {
                                        // The fourth step treats the text as a person's name:
                                        // first and last name must occur in it, and the salutation
                                        // only if the contact has one.
                                        nullable1 = db.Kontakte.Where<Kontakte>(b => (b.Name.Anrede == null || Value.ToLower().Contains(b.Name.Anrede.ToLower())) && Value.ToLower().Contains(b.Name.Vorname.ToLower()) && Value.ToLower().Contains(b.Name.Nachname.ToLower())).Select<Kontakte, int>(b => b.ID).Cast<int?>().FirstOrDefault<int?>();
                                        if (!nullable1.HasValue)
                                        {
                                            // New contacts are placed in a contact category of
                                            // KategorieArt 1. Only categories the current user
                                            // holds rights to and that belong to this client, or
                                            // to no client, are considered.
                                            int int32 = 1;
                                            // RightManager is cast to RightsGuard, which throws
                                            // InvalidCastException if it has another type. The
                                            // category IDs are put into a list so the query below
                                            // can use Contains on them.
                                            List<int> kIDs = ((RightsGuard)MainWindow.PageManager.RightManager).GetKategorieIDs().ToList();
                                            // Prefers the standard category, then the lowest
                                            // Reihenfolge.
                                            int? categorieID = db.Kontaktefilter.Where<Kontaktefilter>(k => kIDs.Contains(k.ID) && k.KategorieArt == int32 && k.TechDaten.Geloescht == false && (k.MandantID == null || k.MandantID == IdentityManager.ClientId)).OrderByDescending<Kontaktefilter, bool>(k => k.IstStandard).ThenBy<Kontaktefilter, int?>(k => k.Reihenfolge).Select<Kontaktefilter, int>(k => k.ID).Cast<int?>().FirstOrDefault<int?>();
                                            // When no category qualifies, no contact is created.
                                            // nullable1 then stays empty and the code below clears
                                            // any existing company link.
                                            if (categorieID.HasValue)
                                            {
                                                // The new contact gets only a display name, with
                                                // limit 500.
                                                Kontakte entity1 = new Kontakte()
                                                {
                                                    Anzeigename = Value.TrimString(500)
                                                };
                                                // The category link is added to the new contact
                                                // before the contact is attached to the training
                                                // record.
                                                entity1.FilterkategorienReg.Add(new KontaktefilterReg()
                                                {
                                                    KategorieID = categorieID.Value
                                                });
                                                // The new contact is attached through the navigation
                                                // property, not the ID, so it is inserted together
                                                // with db when db is saved.
                                                flag = true;
                                                ((BerufsdatenAusbildungen)Entity).Ausbildungsbetrieb = entity1;
                                            }
                                        }
                                    }
                                }
                            }
                            // Only matched contacts have an ID here. A newly created contact keeps
                            // nullable1 empty and goes on to the branch below.
                            if (nullable1.HasValue)
                            {
                                // The current company ID is compared with the match. No previous
                                // ID, or a different one, counts as a change.
                                int? nullable2 = ((BerufsdatenAusbildungen)Entity).AusbildungsbetriebID;
                                flag = !nullable2.HasValue || nullable2.Value != nullable1.Value;
                                ((BerufsdatenAusbildungen)Entity).AusbildungsbetriebID = nullable1;
                                break;
                            }
                            // With no matched ID, any existing link ID is cleared. If a new
                            // contact was just attached, the flag stays set. The link to the new
                            // contact is carried only by the navigation property.
                            if (((BerufsdatenAusbildungen)Entity).AusbildungsbetriebID.HasValue)
                            {
                                // Clearing a stored ID counts as a change.
                                flag = true;
                                ((BerufsdatenAusbildungen)Entity).AusbildungsbetriebID = null;
                            }
                            else if (((BerufsdatenAusbildungen)Entity).Ausbildungsbetrieb == null)
                                flag = false;
                            break;
                        // Here Abschluss is free text with limit 200, unlike the degree lookup in
                        // the school branches.
                        case FeldZielAusbildung.Abschluss:
                            string abschluss = ((BerufsdatenAusbildungen)Entity).Abschluss;
                            flag = SetValue(ref abschluss,
                                Value.TrimString(200));
                            ((BerufsdatenAusbildungen)Entity).Abschluss = abschluss;
                            break;
                        // Von and Bis need an existing Zeitraum, as in the school records.
                        case FeldZielAusbildung.Von:
                            DateTime? von5 = ((BerufsdatenAusbildungen)Entity).Zeitraum.Von;
                            flag =
                                this.SetValue(ref von5,
                                    Value);
                            ((BerufsdatenAusbildungen)Entity).Zeitraum.Von = von5;
                            break;
                        case FeldZielAusbildung.Bis:
                            DateTime? bis = ((BerufsdatenAusbildungen)Entity).Zeitraum.Bis;
                            flag =
                                this.SetValue(ref bis,
                                    Value);
                            ((BerufsdatenAusbildungen)Entity).Zeitraum.Bis = bis;
                            break;
                        // Bemerkungen is passed without TrimString.
                        case FeldZielAusbildung.Bemerkungen:
                            string bemerkungen = ((BerufsdatenAusbildungen)Entity).Bemerkungen;
                            flag =
                                this.SetValue(ref bemerkungen,
                                    Value);
                            ((BerufsdatenAusbildungen)Entity).Bemerkungen = bemerkungen;
                            break;
                    }
                    break;
                // BerufsdatenPraktika records take only Bezeichnung, a period and Bemerkungen.
                case FeldZielArt.Praktika:
                    switch ((FeldZielPraktika)this.Ziel)
                    {
                        // Bezeichnung uses limit 200.
                        case FeldZielPraktika.Bezeichnung:
                            string bezeichnung5 = ((BerufsdatenPraktika)Entity).Bezeichnung;
                            flag =
                                this.SetValue(ref bezeichnung5,
                                    Value.TrimString(200));
                            ((BerufsdatenPraktika)Entity).Bezeichnung = bezeichnung5;
                            break;
                        // Von and Bis write into the existing Zeitraum.
                        case FeldZielPraktika.Von:
                            DateTime? von6 = ((BerufsdatenPraktika)Entity).Zeitraum.Von;
                            flag =
                                this.SetValue(ref von6,
                                    Value);
                            ((BerufsdatenPraktika)Entity).Zeitraum.Von = von6;
                            break;
                        case FeldZielPraktika.Bis:
                            DateTime? bis = ((BerufsdatenPraktika)Entity).Zeitraum.Bis;
                            flag =
                                this.SetValue(ref bis,
                                    Value);
                            ((BerufsdatenPraktika)Entity).Zeitraum.Bis = bis;
                            break;
                        // Bemerkungen is passed without TrimString.
                        case FeldZielPraktika.Bemerkungen:
                            string bemerkungen = ((BerufsdatenPraktika)Entity).Bemerkungen;
                            flag =
                                this.SetValue(ref bemerkungen,
                                    Value);
                            ((BerufsdatenPraktika)Entity).Bemerkungen = bemerkungen;
                            break;
                    }
                    break;
                // This branch writes BerufsdatenWerdegang records.
                case FeldZielArt.Tätigkeit:
                    switch ((FeldZielTätigkeit)this.Ziel)
                    {
                        // The Bezeichnung target writes the Tätigkeit property, with limit 200.
                        case FeldZielTätigkeit.Bezeichnung:
                            string tätigkeit = ((BerufsdatenWerdegang)Entity).Tätigkeit;
                            flag = SetValue(ref tätigkeit,
                                Value.TrimString(200));
                            ((BerufsdatenWerdegang)Entity).Tätigkeit = tätigkeit;
                            break;
                        case FeldZielTätigkeit.Betrieb:
                            // Uses the same four-step company search and create-on-miss as the
                            // Betrieb case of vocational training, here applied to BetriebID and
                            // Betrieb.
                            int? nullable1 = db.Kontakte.Where<Kontakte>(b => b.Anzeigename.ToLower() == Value.ToLower()).Select<Kontakte, int>(b => b.ID).Cast<int?>().FirstOrDefault<int?>();
                            if (!nullable1.HasValue)
                            {
                                nullable1 = db.Kontakte.Where<Kontakte>(b => Value.ToLower().Contains(b.Firmenname.Name1.ToLower()) && Value.ToLower().Contains(b.Firmenname.Name2.ToLower())).Select<Kontakte, int>(b => b.ID).Cast<int?>().FirstOrDefault<int?>();
                                if (!nullable1.HasValue)
                                {
                                    nullable1 = db.Kontakte.Where<Kontakte>(b => Value.ToLower().Contains(b.Firmenname.Name1.ToLower()) || Value.ToLower().Contains(b.Firmenname.Name2.ToLower())).Select<Kontakte, int>(b => b.ID).Cast<int?>().FirstOrDefault<int?>();
                                    if (!nullable1.HasValue)
                                    {
                                        nullable1 = db.Kontakte.Where<Kontakte>(b => (b.Name.Anrede == null || Value.ToLower().Contains(b.Name.Anrede.ToLower())) && Value.ToLower().Contains(b.Name.Vorname.ToLower()) && Value.ToLower().Contains(b.Name.Nachname.ToLower())).Select<Kontakte, int>(b => b.ID).Cast<int?>().FirstOrDefault<int?>();
                                        if (!nullable1.HasValue)
                                        {
                                            int int32 = 1;
                                            List<int> kIDs = ((RightsGuard)MainWindow.PageManager.RightManager).GetKategorieIDs().ToList();
                                            int? categorieID = db.Kontaktefilter.Where<Kontaktefilter>(k => kIDs.Contains(k.ID) && k.KategorieArt == int32 && k.TechDaten.Geloescht == false && (k.MandantID == null || k.MandantID == IdentityManager.ClientId)).OrderByDescending<Kontaktefilter, bool>(k => k.IstStandard).ThenBy<Kontaktefilter, int?>(k => k.Reihenfolge).Select<Kontaktefilter, int>(k => k.ID).Cast<int?>().FirstOrDefault<int?>();
                                            // With no usable contact category, no contact is
                                            // created here either, and nullable1 stays empty.
                                            if (categorieID.HasValue)
                                            {
                                                Kontakte entity1 = new Kontakte()
                                                {
                                                    Anzeigename = Value.TrimString(500)
                                                };
                                                entity1.FilterkategorienReg.Add(new KontaktefilterReg()
                                                {
                                                    KategorieID = categorieID.Value
                                                });
                                                // As in the training branch, a new contact is set
                                                // through the Betrieb navigation property, not
                                                // through BetriebID.
                                                flag = true;
                                                ((BerufsdatenWerdegang)Entity).Betrieb = entity1;
                                            }
                                        }
                                    }
                                }
                            }
                            // A matched ID is compared with the stored BetriebID before it
                            // replaces it.
                            if (nullable1.HasValue)
                            {
                                int? nullable2 = ((BerufsdatenWerdegang)Entity).BetriebID;
                                flag = !nullable2.HasValue || nullable2.Value != nullable1.Value;
                                ((BerufsdatenWerdegang)Entity).BetriebID = nullable1;
                                break;
                            }
                            // Follows the same clearing rule as the vocational training Betrieb
                            // case: without a matched ID, an existing BetriebID is removed and the
                            // flag reports whether one was there or a new contact was attached.
                            if (((BerufsdatenWerdegang)Entity).BetriebID.HasValue)
                            {
                                flag = true;
                                ((BerufsdatenWerdegang)Entity).BetriebID = null;
                            }
                            else if (((BerufsdatenWerdegang)Entity).Betrieb == null)
                                flag = false;
                            break;
                        // Von and Bis need an existing Zeitraum on the record.
                        case FeldZielTätigkeit.Von:
                            DateTime? von7 = ((BerufsdatenWerdegang)Entity).Zeitraum.Von;
                            flag =
                                this.SetValue(ref von7,
                                    Value);
                            ((BerufsdatenWerdegang)Entity).Zeitraum.Von = von7;
                            break;
                        case FeldZielTätigkeit.Bis:
                            DateTime? bis = ((BerufsdatenWerdegang)Entity).Zeitraum.Bis;
                            flag =
                                this.SetValue(ref bis,
                                    Value);
                            ((BerufsdatenWerdegang)Entity).Zeitraum.Bis = bis;
                            break;
                        // Bemerkungen is passed without TrimString.
                        case FeldZielTätigkeit.Bemerkungen:
                            string bemerkungen = ((BerufsdatenWerdegang)Entity).Bemerkungen;
                            flag =
                                this.SetValue(ref bemerkungen,
                                    Value);
                            ((BerufsdatenWerdegang)Entity).Bemerkungen = bemerkungen;
                            break;
                    }
                    break;
                // The address branch writes PersonenAdressen, including its owned parts Name,
                // Anschrift and Kommunikation. None of these parts is created here, so each must
                // already exist.
                case FeldZielArt.Adresse:
                    switch ((FeldZielAdresse)this.Ziel)
                    {
                        // Anzeigename of the address uses limit 255.
                        case FeldZielAdresse.Anzeigename:
                            string anzeigename = ((PersonenAdressen)Entity).Anzeigename;
                            flag =
                                this.SetValue(ref anzeigename,
                                    Value.TrimString(255));
                            ((PersonenAdressen)Entity).Anzeigename = anzeigename;
                            break;
                        // Anrede, Titel, Vorname and Nachname repeat the participant's limits of
                        // 50, 50, 100 and 100, but they write the address's own Name.
                        case FeldZielAdresse.Anrede:
                            string anrede = ((PersonenAdressen)Entity).Name.Anrede;
                            flag =
                                this.SetValue(ref anrede,
                                    Value.TrimString(50));
                            ((PersonenAdressen)Entity).Name.Anrede = anrede;
                            break;
                        case FeldZielAdresse.Titel:
                            string titel = ((PersonenAdressen)Entity).Name.Titel;
                            flag =
                                this.SetValue(ref titel,
                                    Value.TrimString(50));
                            ((PersonenAdressen)Entity).Name.Titel = titel;
                            break;
                        case FeldZielAdresse.Vorname:
                            string vorname = ((PersonenAdressen)Entity).Name.Vorname;
                            flag =
                                this.SetValue(ref vorname,
                                    Value.TrimString(100));
                            ((PersonenAdressen)Entity).Name.Vorname = vorname;
                            break;
                        case FeldZielAdresse.Nachname:
                            string nachname = ((PersonenAdressen)Entity).Name.Nachname;
                            flag =
                                this.SetValue(ref nachname,
                                    Value.TrimString(100));
                            ((PersonenAdressen)Entity).Name.Nachname = nachname;
                            break;
                        // Strasse uses limit 200, and HausNr below uses 16.
                        case FeldZielAdresse.Straße:
                            string strasse = ((PersonenAdressen)Entity).Anschrift.Strasse;
                            flag =
                                this.SetValue(ref strasse,
                                    Value.TrimString(200));
                            ((PersonenAdressen)Entity).Anschrift.Strasse = strasse;
                            break;
                        case FeldZielAdresse.StraßeNr:
                            string hausNr = ((PersonenAdressen)Entity).Anschrift.HausNr;
                            flag =
                                this.SetValue(ref hausNr,
                                    Value.TrimString(16));
                            ((PersonenAdressen)Entity).Anschrift.HausNr = hausNr;
                            break;
                        // Zustellzusatz uses limit 200.
                        case FeldZielAdresse.Zustellzusatz:
                            string zustellzusatz = ((PersonenAdressen)Entity).Anschrift.Zustellzusatz;
                            flag =
                                this.SetValue(ref zustellzusatz,
                                    Value.TrimString(200));
                            ((PersonenAdressen)Entity).Anschrift.Zustellzusatz = zustellzusatz;
                            break;
                        // Plz uses limit 10, and Ort below uses 100.
                        case FeldZielAdresse.PLZ:
                            string plz = ((PersonenAdressen)Entity).Anschrift.Plz;
                            flag =
                                this.SetValue(ref plz,
                                    Value.TrimString(10));
                            ((PersonenAdressen)Entity).Anschrift.Plz = plz;
                            break;
                        case FeldZielAdresse.Ort:
                            string ort = ((PersonenAdressen)Entity).Anschrift.Ort;
                            flag =
                                this.SetValue(ref ort,
                                    Value.TrimString(100));
                            ((PersonenAdressen)Entity).Anschrift.Ort = ort;
                            break;
                        // Value must not be null here, because Split is called on it directly.
                        case FeldZielAdresse.PLZOrt:
                            // The value is read as "PLZ Ort", split at single spaces. For "12345
                            // Bad Musterstadt" everything after the first word, "Bad Musterstadt",
                            // is stored as Ort.
                            string[] strArray7 = Value.Split(' ');
                            // Split always returns at least one element, so the postcode is always
                            // written; an empty value clears it.
                            if (strArray7.Length != 0)
                            {
                                // The first word of the value is written as the postcode, with
                                // limit 10.
                                string plz1 = ((PersonenAdressen)Entity).Anschrift.Plz;
                                flag = this.SetValue(ref plz1,
                                    strArray7[0].TrimString(10));
                                ((PersonenAdressen)Entity).Anschrift.Plz = plz1;
                            }

                            // A value with no space, such as "12345", sets only the postcode and
                            // leaves Ort as it was.
                            if (strArray7.Length > 1)
                            {
                                string ort1 = ((PersonenAdressen)Entity).Anschrift.Ort;
                                // flag is combined here, so a change of either part is reported.
                                flag |= this.SetValue(ref ort1,
                                    String.Join(" ", strArray7.Skip(1)).TrimString(100));
                                ((PersonenAdressen)Entity).Anschrift.Ort = ort1;
                                break;
                            }

                            // Reached when only the postcode was written, so flag holds that
                            // result alone.
                            break;
                        case FeldZielAdresse.Telefon1:
                            string telefon1 = ((PersonenAdressen)Entity).Kommunikation.Telefon1;
                            // Phone, email and homepage values are stored without a length cut,
                            // unlike the name and street fields.
                            flag = this.SetValue(ref telefon1,
                                Value);
                            ((PersonenAdressen)Entity).Kommunikation.Telefon1 = telefon1;
                            break;
                        case FeldZielAdresse.Telefon2:
                            string telefon2 = ((PersonenAdressen)Entity).Kommunikation.Telefon2;
                            flag = this.SetValue(ref telefon2,
                                Value);
                            ((PersonenAdressen)Entity).Kommunikation.Telefon2 = telefon2;
                            break;
                        case FeldZielAdresse.Mobiltelefon1:
                            string mobil1 = ((PersonenAdressen)Entity).Kommunikation.Mobil1;
                            flag = this.SetValue(ref mobil1,
                                Value);
                            ((PersonenAdressen)Entity).Kommunikation.Mobil1 = mobil1;
                            break;
                        case FeldZielAdresse.Mobiltelefon2:
                            string mobil2 = ((PersonenAdressen)Entity).Kommunikation.Mobil2;
                            flag = this.SetValue(ref mobil2,
                                Value);
                            ((PersonenAdressen)Entity).Kommunikation.Mobil2 = mobil2;
                            break;
                        // The Fax target writes the Telefax property, untrimmed like the other
                        // communication fields.
                        case FeldZielAdresse.Fax:
                            string telefax = ((PersonenAdressen)Entity).Kommunikation.Telefax;
                            flag = this.SetValue(ref telefax,
                                Value);
                            ((PersonenAdressen)Entity).Kommunikation.Telefax = telefax;
                            break;
                        case FeldZielAdresse.EMail1:
                            string eMail1 = ((PersonenAdressen)Entity).Kommunikation.EMail1;
                            flag = this.SetValue(ref eMail1,
                                Value);
                            ((PersonenAdressen)Entity).Kommunikation.EMail1 = eMail1;
                            break;
                        case FeldZielAdresse.EMail2:
                            string eMail2 = ((PersonenAdressen)Entity).Kommunikation.EMail2;
                            flag = this.SetValue(ref eMail2,
                                Value);
                            ((PersonenAdressen)Entity).Kommunikation.EMail2 = eMail2;
                            break;
                        case FeldZielAdresse.Homepage:
                            string homepage = ((PersonenAdressen)Entity).Kommunikation.Homepage;
                            flag = this.SetValue(ref homepage,
                                Value);
                            ((PersonenAdressen)Entity).Kommunikation.Homepage = homepage;
                            break;
                        case FeldZielAdresse.Land:
                            // The country is the listed one whose name is nearest to the imported
                            // value (as the employee import picks it); an exact name (distance 0)
                            // comes first.
                            int? nullable1 = Listings.Länder.Select(b => new
                            {
                                ID = b.ID,
                                d = Raldero.Infrastructure.Extensions.StringExtensions.LevenshteinDistance(Value, b.Name)
                            }).OrderBy(a => a.d).Select(a => a.ID).Cast<int?>().FirstOrDefault<int?>();
                            // nullable1 is empty only when the country listing has no entries,
                            // because every listed country gets a distance and the lowest one is
                            // taken. With any country listed, some country is always set, even for
                            // text that resembles none of them.
                            int? nullable2 = ((PersonenAdressen)Entity).LandID;
                            // Two empty IDs count as unchanged, one empty ID counts as changed,
                            // and otherwise the two IDs are compared.
                            if (!nullable2.HasValue && !nullable1.HasValue)
                                flag = false;
                            else if (!nullable2.HasValue || !nullable1.HasValue)
                                flag = true;
                            else
                                flag = nullable2.Value != nullable1.Value;

                            ((PersonenAdressen)Entity).LandID = nullable1;
                            break;
                        case FeldZielAdresse.Bundesland:
                            // The state, like the country, is the listed one whose name is nearest
                            // to the imported value.
                            int? nullable5 = Listings.Bundesländer.Select(b => new
                            {
                                ID = b.ID,
                                d = Raldero.Infrastructure.Extensions.StringExtensions.LevenshteinDistance(Value, b.Name)
                            }).OrderBy(a => a.d).Select(a => a.ID).Cast<int?>().FirstOrDefault<int?>();
                            // Bundesland uses the same three-way comparison as Land.
                            int? nullable6 = ((PersonenAdressen)Entity).BundeslandID;
                            if (!nullable6.HasValue && !nullable5.HasValue)
                                flag = false;
                            else if (!nullable6.HasValue || !nullable5.HasValue)
                                flag = true;
                            else
                                flag = nullable6.Value != nullable5.Value;

                            ((PersonenAdressen)Entity).BundeslandID = nullable5;
                            break;
                    }
                    break;
                // The Staats target has no inner switch. Entity is a Staatsangehörigkeiten record,
                // and the cell names its country.
                case FeldZielArt.Staats:
                    // An empty nationality cell sets LandID to -2. The change is reported only if
                    // it did not already hold -2.
                    if (string.IsNullOrEmpty(Value))
                    {
                        // This LandID is a plain int, so an empty cell is marked with -2 and
                        // cannot be stored as null.
                        int landId = ((Staatsangehörigkeiten)Entity).LandID;
                        flag = landId != -2;
                        ((Staatsangehörigkeiten)Entity).LandID = -2;
                        break;
                    }

                    // Among the countries, the one whose name has the smallest edit distance
                    // to the text wins; an exact name (distance 0) comes first.
                    int? num1 = Listings.Länder.Select(b => new
                    {
                        ID = b.ID,
                        d = Raldero.Infrastructure.Extensions.StringExtensions.LevenshteinDistance(Value, b.Name)
                    }).OrderBy(a => a.d).Select(a => a.ID).Cast<int?>().FirstOrDefault<int?>();
                    // Text that matches no country leaves LandID unchanged and reports no change.
                    if (!num1.HasValue)
                    {
                        // num1 is empty only when Listings.Länder has no entries. With any country
                        // listed, the closest one is always taken.
                        flag = false;
                        break;
                    }

                    // The comparison is by ID, so a different spelling that resolves to the same
                    // country reports no change.
                    flag = ((Staatsangehörigkeiten)Entity).LandID != num1.Value;
                    ((Staatsangehörigkeiten)Entity).LandID = num1.Value;
                    break;
                // Bank details are written to Bankverbindungen. Its owned Konto part is used
                // without a null check.
                case FeldZielArt.Bank:
                    switch ((FeldZielBankverbindung)this.Ziel)
                    {
                        // Bezeichnung uses limit 100, Kontoinhaber 200 and Institut 100.
                        case FeldZielBankverbindung.Bezeichnung:
                            string bezeichnung6 = ((Bankverbindungen)Entity).Bezeichnung;
                            flag =
                                this.SetValue(ref bezeichnung6,
                                    Value.TrimString(100));
                            ((Bankverbindungen)Entity).Bezeichnung = bezeichnung6;
                            break;
                        case FeldZielBankverbindung.Kontoinhaber:
                            string inhaber = ((Bankverbindungen)Entity).Konto.Inhaber;
                            flag =
                                this.SetValue(ref inhaber,
                                    Value.TrimString(200));
                            ((Bankverbindungen)Entity).Konto.Inhaber = inhaber;
                            break;
                        case FeldZielBankverbindung.Institut:
                            string institut = ((Bankverbindungen)Entity).Konto.Institut;
                            flag =
                                this.SetValue(ref institut,
                                    Value.TrimString(100));
                            ((Bankverbindungen)Entity).Konto.Institut = institut;
                            break;
                        case FeldZielBankverbindung.BLZ:
                            string bankleitzahl = ((Bankverbindungen)Entity).Konto.Bankleitzahl;
                            // Keeps only the digits and then cuts them to 8. For example, "100 500
                            // 00" becomes "10050000".
                            flag =
                                this.SetValue(ref bankleitzahl,
                                    System.Text.RegularExpressions.Regex.Replace(Value, "[^0-9]+", "").TrimString(8));
                            ((Bankverbindungen)Entity).Konto.Bankleitzahl = bankleitzahl;
                            break;
                        case FeldZielBankverbindung.Konto:
                            string nummer = ((Bankverbindungen)Entity).Konto.Nummer;
                            // Keeps only the digits and cuts them to 10, so grouping characters
                            // such as spaces or dashes are dropped.
                            flag =
                                this.SetValue(ref nummer,
                                    System.Text.RegularExpressions.Regex.Replace(Value, "[^0-9]+", "").TrimString(10));
                            ((Bankverbindungen)Entity).Konto.Nummer = nummer;
                            break;
                        // Everything except ASCII letters and digits is removed, letter case is
                        // kept, and the result is limited to 34. For example, "ab12 3456-78"
                        // becomes "ab12345678".
                        case FeldZielBankverbindung.IBAN:
                            string iban = ((Bankverbindungen)Entity).Konto.IBAN;
                            flag =
                                this.SetValue(ref iban,
                                    System.Text.RegularExpressions.Regex.Replace(Value, "[^A-Za-z0-9]+", "")
                                        .TrimString(34));
                            ((Bankverbindungen)Entity).Konto.IBAN = iban;
                            break;
                        // SWIFT gets the same cleanup as IBAN, with limit 11.
                        case FeldZielBankverbindung.SWIFT:
                            string swift = ((Bankverbindungen)Entity).Konto.SWIFT;
                            flag =
                                this.SetValue(ref swift,
                                    System.Text.RegularExpressions.Regex.Replace(Value, "[^A-Za-z0-9]+", "")
                                        .TrimString(11));
                            ((Bankverbindungen)Entity).Konto.SWIFT = swift;
                            break;
                    }
                    break;
                // For a Merkmal target, Entity is a FilterfelderTn entry and Ziel is not read.
                case FeldZielArt.Merkmal:
                    string eintrag = ((FilterfelderTn)Entity).Eintrag;
                    // The custom attribute's entry is stored as given, without trimming or a
                    // length limit.
                    flag = SetValue(ref eintrag,
                        Value);
                    ((FilterfelderTn)Entity).Eintrag = eintrag;
                    break;
                // Neither Ziel nor Value is read in this branch.
                case FeldZielArt.Seite:
                    // A custom-page target always counts as changed. Nothing is written here, so
                    // the value itself is handled elsewhere through ISupportsCustomPageImport.
                    flag = true;
                    break;
            }

            // flag is the only return value. Changes to Entity, additions to its collections and
            // records saved through separate contexts remain as side effects whichever value is
            // returned.
            return flag;
        }
    }
}
