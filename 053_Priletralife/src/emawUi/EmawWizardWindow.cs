/*
 * Builds a version 2.18 change event for a participant's funding and working-time data. It pairs
 * the values from an earlier registration event with the values now held in the database. Prepare
 * resolves the referenced event by its id, parses the document stored for it, and switches on that
 * document's schema version so the registration can be read through that version's own types. Each
 * plain field of the new event is copied from the registration. Each matching field ending in neu
 * comes from the participation record's FoerderZeitraum or from the latest non-deleted
 * working-time record, and falls back to the registration value where the database holds none.
 * Prepare reads db, TnvId, Library and GetEreignis as they stand in the window class and never
 * assigns them.
 */
using System;
using ThemedWindow = Raldero.Components.Windows.ThemedWindow;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Emaw.Core;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using seltania.controlsWPF.Converters;
using Priletra.ai.Infrastructure;
using Priletra.bamf.inge;
using Priletra.connect.core;
using Priletra.emaw.Core;
using emaw211 = Priletra.emaw.Core.emaw211;
using emaw212 = Priletra.emaw.Core.emaw212;
using emaw214 = Priletra.emaw.Core.emaw214;
using emaw215 = Priletra.emaw.Core.emaw215;
using emaw216 = Priletra.emaw.Core.emaw216;
using emaw218 = Priletra.emaw.Core.emaw218;
using Priletra.life.Components;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawUi;
using Priletra.life.Images;
using Priletra.life.Infrastructure;
using Priletra.life.Restful;
using Priletra.life.Types;
using Priletra.Navigator;
using Priletra.OData;
using Priletra.Resources;
using Priletra.ServiceModel;
using Priletra.ServiceModel.EntityStoreViewModel;

namespace Priletra.life.emawUi
{
    /// <summary>
    /// Interaktionslogik für EmawWizardWindow.xaml
    /// </summary>
    public partial class EmawWizardWindow : ThemedWindow
    {
        /// <summary>
        /// Fills the old and new fields of EreignisNeu in place, so its bezugsid must already name
        /// the earlier event before the call. It throws if the id cannot be parsed as a Guid, if
        /// the referenced event is not found, or if the participation row is missing or duplicated.
        /// If the stored document has a version that no case lists, no field is changed.
        /// </summary>
        private bool Prepare(emaw218.AGHZusageTraegerTyp EreignisNeu)
        {
            // new Guid(string) throws FormatException for text that is not a Guid and
            // ArgumentNullException for null, so a malformed bezugsid stops Prepare before
            // anything is loaded.
            var BezugsID = new Guid(EreignisNeu.bezugsid);
            // GetEreignis returning null is turned into an InvalidOperationException that names
            // the id, so the code below never has to handle a missing reference event.
            var BezugsEreignis = GetEreignis(BezugsID);
            if (BezugsEreignis is null) throw new InvalidOperationException($"Das Bezugsereignis mit der Id {BezugsID} konnte nicht geladen werden. Entweder existiert es nicht oder es wurde gelöscht.");

            // Declared outside the using block so the parsed data can be used after the stream it
            // was read from has been disposed.
            IEmawData Aktuell;
            // The using statement disposes the stream as soon as CreateEmawData returns, and also
            // when parsing throws. Everything after this point reads from Aktuell only.
            using (var Stream = Library.GetFileByID(BezugsEreignis.DokumentID).ToStream())
                Aktuell = EmawData.CreateEmawData(Stream);

            // Single throws when no participation row or more than one row has TnvId, so the
            // period used for foerderdauerneu always comes from exactly one row. AsNoTracking
            // keeps this read out of the context's change tracker.
            var Zeitraum = db.Teilnahmeverlauf.AsNoTracking().Where(tv => tv.ID == TnvId).Select(tv => tv.FoerderZeitraum).Single();
            // Picks the working-time record with the latest validity start among this
            // participation's non-deleted records; for example, a record starting in March wins
            // over one starting in January. FirstOrDefault yields null when no record exists, and
            // each null-conditional access below then falls back to the registration. Include
            // loads the weekday rows in the same query because the loop that builds
            // regelmaessigearbeitstageneu reads Zuletzt.Tage.
            var Zuletzt = db.Arbeitszeiten.Include(i => i.Tage).Where(i => i.TeilnahmeverlaufID == TnvId && i.TechDaten.Geloescht == false).OrderByDescending(i => i.Gültigkeitszeitraum.Von).FirstOrDefault();

            // Version is compared as an exact string, so each supported schema needs its own case.
            // Every case fills the same set of fields.
            switch (Aktuell.Version)
            {
                // The 2.11 registration is read through its own types, and each value is rebuilt
                // in the 2.18 types because the two versions' classes are distinct even where
                // their shapes match.
                case "2.11":
                    {
                        // Ereignis<T> reads the event of the parsed document as this version's
                        // registration type. Every old value in this case is taken from it.
                        var Anmeldung = Aktuell.Ereignis<emaw211.AGHAnmeldungTyp>();
                        // The registered funding period is copied part by part into a new 2.18
                        // date range, keeping year, month and day exactly as the registration
                        // holds them.
                        EreignisNeu.foerderdauer = new emaw218.DatumsbereichTyp { von = new emaw218.DatumTyp { jahr = Anmeldung.anmeldedaten.foerderdauer.von.jahr, monat = Anmeldung.anmeldedaten.foerderdauer.von.monat, tag = Anmeldung.anmeldedaten.foerderdauer.von.tag }, bis = new emaw218.DatumTyp { jahr = Anmeldung.anmeldedaten.foerderdauer.bis.jahr, monat = Anmeldung.anmeldedaten.foerderdauer.bis.monat, tag = Anmeldung.anmeldedaten.foerderdauer.bis.tag } };
                        // The new period comes from the participation record. GetValueOrDefault
                        // turns a missing start or end into the type's default value instead of
                        // throwing, so an open end still produces a date.
                        EreignisNeu.foerderdauerneu = new emaw218.DatumsbereichTyp { von = new emaw218.DatumTyp(Zeitraum.Von.GetValueOrDefault()), bis = new emaw218.DatumTyp(Zeitraum.Bis.GetValueOrDefault()) };
                        // The old weekly hours are copied as their integer and fractional parts
                        // without any conversion.
                        EreignisNeu.individuellewochenstunden = new emaw218.VorkommaNachkommaTyp() { vorkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.vorkomma, nachkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.nachkomma };
                        // The new hours come from the latest record when it has a value and are
                        // converted through the double constructor. Otherwise the registration's
                        // parts are repeated. For example, if Zuletzt is null, then
                        // Zuletzt?.Wochenstunden is null and old and new hours end up equal.
                        EreignisNeu.individuellewochenstundenneu = Zuletzt?.Wochenstunden is not null ? new emaw218.VorkommaNachkommaTyp((double)Zuletzt.Wochenstunden) : new emaw218.VorkommaNachkommaTyp() { vorkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.vorkomma, nachkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.nachkomma };
                        // A cast between enums of different schema versions maps by underlying
                        // numeric value, not by member name.
                        EreignisNeu.zeitverteilung = (emaw218.KundeZeitverteilungTyp)Anmeldung.anmeldedaten.kundendaten.zeitverteilung;
                        // The new distribution is always flagged as present, unlike the
                        // working-time form, whose flag depends on the data.
                        EreignisNeu.zeitverteilungneuSpecified = true;
                        // The record's stored integer wins when present. Otherwise the
                        // registration enum is turned into an int so both sides of ?? share a type
                        // before the cast to the 2.18 enum. For example, a stored value 2 gives
                        // the 2.18 member with value 2, whatever the registration said.
                        EreignisNeu.zeitverteilungneu = (emaw218.KundeZeitverteilungTyp)(Zuletzt?.Zeitverteilung ?? (int)Anmeldung.anmeldedaten.kundendaten.zeitverteilung);

                        // The old working-time form keeps the registration's flag, and its value
                        // is cast even when that flag is false.
                        EreignisNeu.arbeitszeitformSpecified = Anmeldung.anmeldedaten.kundendaten.arbeitszeitformSpecified;
                        EreignisNeu.arbeitszeitform = (emaw218.ArbeitszeitFormTyp)Anmeldung.anmeldedaten.kundendaten.arbeitszeitform;
                        // The new form has three outcomes: the record's form when it has one; else
                        // the registration's form when that was flagged; else the flag and value
                        // stay as EreignisNeu already had them.
                        if (Zuletzt?.ArbeitszeitForm is not null)
                        {
                            EreignisNeu.arbeitszeitformneuSpecified = true;
                            EreignisNeu.arbeitszeitformneu = (emaw218.ArbeitszeitFormTyp)Zuletzt.ArbeitszeitForm.Value;
                        }
                        else
                        if (EreignisNeu.arbeitszeitformSpecified)
                        {
                            EreignisNeu.arbeitszeitformneuSpecified = true;
                            EreignisNeu.arbeitszeitformneu = EreignisNeu.arbeitszeitform;
                        }

                        // The old regular working hours are copied as the registration's hour and
                        // minute strings, unchanged.
                        EreignisNeu.regelmaessigearbeitszeit = new emaw218.ZeitbereichTyp { zeitvon = new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.minute }, zeitbis = new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.minute } };
                        // Start and end are chosen independently, so a record with only a start
                        // yields the record's start and the registration's end. The
                        // null-conditional stops the whole chain when Zuletzt is null, so Von and
                        // Bis read as null and the registration is used. Record times are padded
                        // to two digits: 7:05 becomes stunde "07" and minute "05".
                        EreignisNeu.regelmaessigearbeitszeitneu = new emaw218.ZeitbereichTyp
                        {
                            zeitvon = Zuletzt?.RegelmäßigeArbeitszeit.Von is not null ? new emaw218.UhrzeitTyp { stunde = Zuletzt.RegelmäßigeArbeitszeit.Von.Value.Hour.ToString("00"), minute = Zuletzt.RegelmäßigeArbeitszeit.Von.Value.Minute.ToString("00") } : new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.minute },
                            zeitbis = Zuletzt?.RegelmäßigeArbeitszeit.Bis is not null ? new emaw218.UhrzeitTyp { stunde = Zuletzt.RegelmäßigeArbeitszeit.Bis.Value.Hour.ToString("00"), minute = Zuletzt.RegelmäßigeArbeitszeit.Bis.Value.Minute.ToString("00") } : new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.minute }
                        };

                        // The old weekdays are converted one by one from the 2.11 enum into the
                        // 2.18 enum, keeping the registration's order.
                        var RegelmaessigeArbeitstage = new List<emaw218.WochentagTyp>();
                        foreach (var RegelmaessigeArbeitstag in Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitstage)
                            RegelmaessigeArbeitstage.Add((emaw218.WochentagTyp)RegelmaessigeArbeitstag);

                        EreignisNeu.regelmaessigearbeitstage = RegelmaessigeArbeitstage.ToArray();

                        // The new weekdays come from the record whenever one exists. The
                        // registration is their source only when there is no record at all.
                        var RegelmaessigeArbeitstageNeu = new List<emaw218.WochentagTyp>();
                        if (Zuletzt is not null)
                        {
                            // A record whose day rows are all deleted or have no weekday gives an
                            // empty array here, not the registration's days.
                            foreach (var Arbeitstage in Zuletzt.Tage)
                            {
                                // Rows flagged as deleted and rows without a weekday are skipped,
                                // and duplicates are kept. For example, rows Monday, Tuesday
                                // (deleted), Wednesday and one with no weekday give Monday,
                                // Wednesday.
                                if (Arbeitstage.TechDaten.Geloescht != true && Arbeitstage.Wochentag is not null)
                                    RegelmaessigeArbeitstageNeu.Add((emaw218.WochentagTyp)Arbeitstage.Wochentag.Value);

                                // The count is checked after each row, so at most seven weekdays
                                // are collected and later rows are not read.
                                if (RegelmaessigeArbeitstageNeu.Count == 7)
                                    break;
                            }
                        }
                        else
                        {
                            // Without a record, the new days repeat the registration's days, so
                            // old and new match.
                            foreach (var RegelmaessigeArbeitstag in Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitstage)
                                RegelmaessigeArbeitstageNeu.Add((emaw218.WochentagTyp)RegelmaessigeArbeitstag);
                        }

                        EreignisNeu.regelmaessigearbeitstageneu = RegelmaessigeArbeitstageNeu.ToArray();
                    }
                    break;
                // This case uses the same mapping as 2.11 but reads the registration through the
                // 2.12 types. Keeping the cases alike means a change to one field's mapping has to
                // be repeated in each case.
                case "2.12":
                    {
                        // Requests the 2.12 registration type, so only documents whose Version
                        // string is exactly "2.12" arrive here.
                        var Anmeldung = Aktuell.Ereignis<emaw212.AGHAnmeldungTyp>();
                        EreignisNeu.foerderdauer = new emaw218.DatumsbereichTyp { von = new emaw218.DatumTyp { jahr = Anmeldung.anmeldedaten.foerderdauer.von.jahr, monat = Anmeldung.anmeldedaten.foerderdauer.von.monat, tag = Anmeldung.anmeldedaten.foerderdauer.von.tag }, bis = new emaw218.DatumTyp { jahr = Anmeldung.anmeldedaten.foerderdauer.bis.jahr, monat = Anmeldung.anmeldedaten.foerderdauer.bis.monat, tag = Anmeldung.anmeldedaten.foerderdauer.bis.tag } };
                        // The funding period is the only new value that never falls back to the
                        // registration; in every case it is read from the participation row.
                        EreignisNeu.foerderdauerneu = new emaw218.DatumsbereichTyp { von = new emaw218.DatumTyp(Zeitraum.Von.GetValueOrDefault()), bis = new emaw218.DatumTyp(Zeitraum.Bis.GetValueOrDefault()) };
                        EreignisNeu.individuellewochenstunden = new emaw218.VorkommaNachkommaTyp() { vorkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.vorkomma, nachkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.nachkomma };
                        EreignisNeu.individuellewochenstundenneu = Zuletzt?.Wochenstunden is not null ? new emaw218.VorkommaNachkommaTyp((double)Zuletzt.Wochenstunden) : new emaw218.VorkommaNachkommaTyp() { vorkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.vorkomma, nachkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.nachkomma };
                        // Like every cast from an older schema here, this maps the 2.12
                        // distribution onto the 2.18 enum by numeric value.
                        EreignisNeu.zeitverteilung = (emaw218.KundeZeitverteilungTyp)Anmeldung.anmeldedaten.kundendaten.zeitverteilung;
                        EreignisNeu.zeitverteilungneuSpecified = true;
                        EreignisNeu.zeitverteilungneu = (emaw218.KundeZeitverteilungTyp)(Zuletzt?.Zeitverteilung ?? (int)Anmeldung.anmeldedaten.kundendaten.zeitverteilung);

                        EreignisNeu.arbeitszeitformSpecified = Anmeldung.anmeldedaten.kundendaten.arbeitszeitformSpecified;
                        EreignisNeu.arbeitszeitform = (emaw218.ArbeitszeitFormTyp)Anmeldung.anmeldedaten.kundendaten.arbeitszeitform;
                        // When the record has a form, that form becomes the new value even if the
                        // registration never flagged one.
                        if (Zuletzt?.ArbeitszeitForm is not null)
                        {
                            EreignisNeu.arbeitszeitformneuSpecified = true;
                            EreignisNeu.arbeitszeitformneu = (emaw218.ArbeitszeitFormTyp)Zuletzt.ArbeitszeitForm.Value;
                        }
                        else
                        if (EreignisNeu.arbeitszeitformSpecified)
                        {
                            EreignisNeu.arbeitszeitformneuSpecified = true;
                            EreignisNeu.arbeitszeitformneu = EreignisNeu.arbeitszeitform;
                        }


                        EreignisNeu.regelmaessigearbeitszeit = new emaw218.ZeitbereichTyp { zeitvon = new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.minute }, zeitbis = new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.minute } };
                        // For example, a record with Von 8:00 and no Bis gives zeitvon "08" and
                        // "00", while zeitbis comes from the registration.
                        EreignisNeu.regelmaessigearbeitszeitneu = new emaw218.ZeitbereichTyp
                        {
                            zeitvon = Zuletzt?.RegelmäßigeArbeitszeit.Von is not null ? new emaw218.UhrzeitTyp { stunde = Zuletzt.RegelmäßigeArbeitszeit.Von.Value.Hour.ToString("00"), minute = Zuletzt.RegelmäßigeArbeitszeit.Von.Value.Minute.ToString("00") } : new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.minute },
                            zeitbis = Zuletzt?.RegelmäßigeArbeitszeit.Bis is not null ? new emaw218.UhrzeitTyp { stunde = Zuletzt.RegelmäßigeArbeitszeit.Bis.Value.Hour.ToString("00"), minute = Zuletzt.RegelmäßigeArbeitszeit.Bis.Value.Minute.ToString("00") } : new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.minute }
                        };

                        var RegelmaessigeArbeitstage = new List<emaw218.WochentagTyp>();
                        foreach (var RegelmaessigeArbeitstag in Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitstage)
                            RegelmaessigeArbeitstage.Add((emaw218.WochentagTyp)RegelmaessigeArbeitstag);

                        EreignisNeu.regelmaessigearbeitstage = RegelmaessigeArbeitstage.ToArray();

                        var RegelmaessigeArbeitstageNeu = new List<emaw218.WochentagTyp>();
                        if (Zuletzt is not null)
                        {
                            // Deleted day rows are filtered here, separately from the deletion
                            // filter the query already applied to the record itself.
                            foreach (var Arbeitstage in Zuletzt.Tage)
                            {
                                if (Arbeitstage.TechDaten.Geloescht != true && Arbeitstage.Wochentag is not null)
                                    RegelmaessigeArbeitstageNeu.Add((emaw218.WochentagTyp)Arbeitstage.Wochentag.Value);

                                if (RegelmaessigeArbeitstageNeu.Count == 7)
                                    break;
                            }
                        }
                        else
                        {
                            foreach (var RegelmaessigeArbeitstag in Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitstage)
                                RegelmaessigeArbeitstageNeu.Add((emaw218.WochentagTyp)RegelmaessigeArbeitstag);
                        }

                        EreignisNeu.regelmaessigearbeitstageneu = RegelmaessigeArbeitstageNeu.ToArray();
                    }
                    break;
                // Documents of version 2.14 go through the same steps, read through the 2.14
                // registration types.
                case "2.14":
                    {
                        var Anmeldung = Aktuell.Ereignis<emaw214.AGHAnmeldungTyp>();
                        EreignisNeu.foerderdauer = new emaw218.DatumsbereichTyp { von = new emaw218.DatumTyp { jahr = Anmeldung.anmeldedaten.foerderdauer.von.jahr, monat = Anmeldung.anmeldedaten.foerderdauer.von.monat, tag = Anmeldung.anmeldedaten.foerderdauer.von.tag }, bis = new emaw218.DatumTyp { jahr = Anmeldung.anmeldedaten.foerderdauer.bis.jahr, monat = Anmeldung.anmeldedaten.foerderdauer.bis.monat, tag = Anmeldung.anmeldedaten.foerderdauer.bis.tag } };
                        EreignisNeu.foerderdauerneu = new emaw218.DatumsbereichTyp { von = new emaw218.DatumTyp(Zeitraum.Von.GetValueOrDefault()), bis = new emaw218.DatumTyp(Zeitraum.Bis.GetValueOrDefault()) };
                        EreignisNeu.individuellewochenstunden = new emaw218.VorkommaNachkommaTyp() { vorkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.vorkomma, nachkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.nachkomma };
                        // The (double) cast is reached only after the is not null check has seen a
                        // value, so it does not throw for a missing value.
                        EreignisNeu.individuellewochenstundenneu = Zuletzt?.Wochenstunden is not null ? new emaw218.VorkommaNachkommaTyp((double)Zuletzt.Wochenstunden) : new emaw218.VorkommaNachkommaTyp() { vorkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.vorkomma, nachkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.nachkomma };
                        EreignisNeu.zeitverteilung = (emaw218.KundeZeitverteilungTyp)Anmeldung.anmeldedaten.kundendaten.zeitverteilung;
                        EreignisNeu.zeitverteilungneuSpecified = true;
                        // If Zuletzt exists but its Zeitverteilung is null, the registration value
                        // is still used, because ?? checks the value and not the record.
                        EreignisNeu.zeitverteilungneu = (emaw218.KundeZeitverteilungTyp)(Zuletzt?.Zeitverteilung ?? (int)Anmeldung.anmeldedaten.kundendaten.zeitverteilung);

                        EreignisNeu.arbeitszeitformSpecified = Anmeldung.anmeldedaten.kundendaten.arbeitszeitformSpecified;
                        EreignisNeu.arbeitszeitform = (emaw218.ArbeitszeitFormTyp)Anmeldung.anmeldedaten.kundendaten.arbeitszeitform;
                        if (Zuletzt?.ArbeitszeitForm is not null)
                        {
                            EreignisNeu.arbeitszeitformneuSpecified = true;
                            // The record's form is stored as a number, and .Value is reached only
                            // after the null check above.
                            EreignisNeu.arbeitszeitformneu = (emaw218.ArbeitszeitFormTyp)Zuletzt.ArbeitszeitForm.Value;
                        }
                        else
                        if (EreignisNeu.arbeitszeitformSpecified)
                        {
                            EreignisNeu.arbeitszeitformneuSpecified = true;
                            EreignisNeu.arbeitszeitformneu = EreignisNeu.arbeitszeitform;
                        }

                        EreignisNeu.regelmaessigearbeitszeit = new emaw218.ZeitbereichTyp { zeitvon = new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.minute }, zeitbis = new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.minute } };
                        EreignisNeu.regelmaessigearbeitszeitneu = new emaw218.ZeitbereichTyp
                        {
                            zeitvon = Zuletzt?.RegelmäßigeArbeitszeit.Von is not null ? new emaw218.UhrzeitTyp { stunde = Zuletzt.RegelmäßigeArbeitszeit.Von.Value.Hour.ToString("00"), minute = Zuletzt.RegelmäßigeArbeitszeit.Von.Value.Minute.ToString("00") } : new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.minute },
                            zeitbis = Zuletzt?.RegelmäßigeArbeitszeit.Bis is not null ? new emaw218.UhrzeitTyp { stunde = Zuletzt.RegelmäßigeArbeitszeit.Bis.Value.Hour.ToString("00"), minute = Zuletzt.RegelmäßigeArbeitszeit.Bis.Value.Minute.ToString("00") } : new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.minute }
                        };

                        var RegelmaessigeArbeitstage = new List<emaw218.WochentagTyp>();
                        foreach (var RegelmaessigeArbeitstag in Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitstage)
                            RegelmaessigeArbeitstage.Add((emaw218.WochentagTyp)RegelmaessigeArbeitstag);

                        EreignisNeu.regelmaessigearbeitstage = RegelmaessigeArbeitstage.ToArray();

                        var RegelmaessigeArbeitstageNeu = new List<emaw218.WochentagTyp>();
                        if (Zuletzt is not null)
                        {
                            foreach (var Arbeitstage in Zuletzt.Tage)
                            {
                                if (Arbeitstage.TechDaten.Geloescht != true && Arbeitstage.Wochentag is not null)
                                    RegelmaessigeArbeitstageNeu.Add((emaw218.WochentagTyp)Arbeitstage.Wochentag.Value);

                                // The cap of seven matches the number of weekdays.
                                if (RegelmaessigeArbeitstageNeu.Count == 7)
                                    break;
                            }
                        }
                        else
                        {
                            // The registration's days are used twice: once for the old list above
                            // and once more here for the new list.
                            foreach (var RegelmaessigeArbeitstag in Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitstage)
                                RegelmaessigeArbeitstageNeu.Add((emaw218.WochentagTyp)RegelmaessigeArbeitstag);
                        }

                        EreignisNeu.regelmaessigearbeitstageneu = RegelmaessigeArbeitstageNeu.ToArray();
                    }
                    break;
                // Documents of version 2.15 are mapped exactly like the earlier versions, through
                // the 2.15 registration types.
                case "2.15":
                    {
                        var Anmeldung = Aktuell.Ereignis<emaw215.AGHAnmeldungTyp>();
                        EreignisNeu.foerderdauer = new emaw218.DatumsbereichTyp { von = new emaw218.DatumTyp { jahr = Anmeldung.anmeldedaten.foerderdauer.von.jahr, monat = Anmeldung.anmeldedaten.foerderdauer.von.monat, tag = Anmeldung.anmeldedaten.foerderdauer.von.tag }, bis = new emaw218.DatumTyp { jahr = Anmeldung.anmeldedaten.foerderdauer.bis.jahr, monat = Anmeldung.anmeldedaten.foerderdauer.bis.monat, tag = Anmeldung.anmeldedaten.foerderdauer.bis.tag } };
                        EreignisNeu.foerderdauerneu = new emaw218.DatumsbereichTyp { von = new emaw218.DatumTyp(Zeitraum.Von.GetValueOrDefault()), bis = new emaw218.DatumTyp(Zeitraum.Bis.GetValueOrDefault()) };
                        EreignisNeu.individuellewochenstunden = new emaw218.VorkommaNachkommaTyp() { vorkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.vorkomma, nachkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.nachkomma };
                        EreignisNeu.individuellewochenstundenneu = Zuletzt?.Wochenstunden is not null ? new emaw218.VorkommaNachkommaTyp((double)Zuletzt.Wochenstunden) : new emaw218.VorkommaNachkommaTyp() { vorkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.vorkomma, nachkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.nachkomma };
                        EreignisNeu.zeitverteilung = (emaw218.KundeZeitverteilungTyp)Anmeldung.anmeldedaten.kundendaten.zeitverteilung;
                        EreignisNeu.zeitverteilungneuSpecified = true;
                        // The registration's distribution is converted to int only to share a type
                        // with the record's integer before the final enum cast.
                        EreignisNeu.zeitverteilungneu = (emaw218.KundeZeitverteilungTyp)(Zuletzt?.Zeitverteilung ?? (int)Anmeldung.anmeldedaten.kundendaten.zeitverteilung);

                        EreignisNeu.arbeitszeitformSpecified = Anmeldung.anmeldedaten.kundendaten.arbeitszeitformSpecified;
                        EreignisNeu.arbeitszeitform = (emaw218.ArbeitszeitFormTyp)Anmeldung.anmeldedaten.kundendaten.arbeitszeitform;
                        if (Zuletzt?.ArbeitszeitForm is not null)
                        {
                            EreignisNeu.arbeitszeitformneuSpecified = true;
                            EreignisNeu.arbeitszeitformneu = (emaw218.ArbeitszeitFormTyp)Zuletzt.ArbeitszeitForm.Value;
                        }
                        else
                        if (EreignisNeu.arbeitszeitformSpecified)
                        {
                            EreignisNeu.arbeitszeitformneuSpecified = true;
                            // This keeps the new form equal to the old one when the record has no
                            // form of its own.
                            EreignisNeu.arbeitszeitformneu = EreignisNeu.arbeitszeitform;
                        }

                        EreignisNeu.regelmaessigearbeitszeit = new emaw218.ZeitbereichTyp { zeitvon = new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.minute }, zeitbis = new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.minute } };
                        EreignisNeu.regelmaessigearbeitszeitneu = new emaw218.ZeitbereichTyp
                        {
                            zeitvon = Zuletzt?.RegelmäßigeArbeitszeit.Von is not null ? new emaw218.UhrzeitTyp { stunde = Zuletzt.RegelmäßigeArbeitszeit.Von.Value.Hour.ToString("00"), minute = Zuletzt.RegelmäßigeArbeitszeit.Von.Value.Minute.ToString("00") } : new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.minute },
                            zeitbis = Zuletzt?.RegelmäßigeArbeitszeit.Bis is not null ? new emaw218.UhrzeitTyp { stunde = Zuletzt.RegelmäßigeArbeitszeit.Bis.Value.Hour.ToString("00"), minute = Zuletzt.RegelmäßigeArbeitszeit.Bis.Value.Minute.ToString("00") } : new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.minute }
                        };

                        var RegelmaessigeArbeitstage = new List<emaw218.WochentagTyp>();
                        foreach (var RegelmaessigeArbeitstag in Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitstage)
                            RegelmaessigeArbeitstage.Add((emaw218.WochentagTyp)RegelmaessigeArbeitstag);

                        EreignisNeu.regelmaessigearbeitstage = RegelmaessigeArbeitstage.ToArray();

                        var RegelmaessigeArbeitstageNeu = new List<emaw218.WochentagTyp>();
                        if (Zuletzt is not null)
                        {
                            foreach (var Arbeitstage in Zuletzt.Tage)
                            {
                                if (Arbeitstage.TechDaten.Geloescht != true && Arbeitstage.Wochentag is not null)
                                    RegelmaessigeArbeitstageNeu.Add((emaw218.WochentagTyp)Arbeitstage.Wochentag.Value);

                                // The loop stops once seven weekdays are collected, even if Tage
                                // holds more rows.
                                if (RegelmaessigeArbeitstageNeu.Count == 7)
                                    break;
                            }
                        }
                        else
                        {
                            foreach (var RegelmaessigeArbeitstag in Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitstage)
                                RegelmaessigeArbeitstageNeu.Add((emaw218.WochentagTyp)RegelmaessigeArbeitstag);
                        }

                        EreignisNeu.regelmaessigearbeitstageneu = RegelmaessigeArbeitstageNeu.ToArray();
                    }
                    break;
                // Documents of version 2.16 follow the same mapping, read through the 2.16
                // registration types.
                case "2.16":
                    {
                        var Anmeldung = Aktuell.Ereignis<emaw216.AGHAnmeldungTyp>();
                        EreignisNeu.foerderdauer = new emaw218.DatumsbereichTyp { von = new emaw218.DatumTyp { jahr = Anmeldung.anmeldedaten.foerderdauer.von.jahr, monat = Anmeldung.anmeldedaten.foerderdauer.von.monat, tag = Anmeldung.anmeldedaten.foerderdauer.von.tag }, bis = new emaw218.DatumTyp { jahr = Anmeldung.anmeldedaten.foerderdauer.bis.jahr, monat = Anmeldung.anmeldedaten.foerderdauer.bis.monat, tag = Anmeldung.anmeldedaten.foerderdauer.bis.tag } };
                        EreignisNeu.foerderdauerneu = new emaw218.DatumsbereichTyp { von = new emaw218.DatumTyp(Zeitraum.Von.GetValueOrDefault()), bis = new emaw218.DatumTyp(Zeitraum.Bis.GetValueOrDefault()) };
                        EreignisNeu.individuellewochenstunden = new emaw218.VorkommaNachkommaTyp() { vorkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.vorkomma, nachkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.nachkomma };
                        // When the record has hours, the new value may differ from the
                        // registration's parts in the same event, which is how the change becomes
                        // visible.
                        EreignisNeu.individuellewochenstundenneu = Zuletzt?.Wochenstunden is not null ? new emaw218.VorkommaNachkommaTyp((double)Zuletzt.Wochenstunden) : new emaw218.VorkommaNachkommaTyp() { vorkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.vorkomma, nachkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.nachkomma };
                        EreignisNeu.zeitverteilung = (emaw218.KundeZeitverteilungTyp)Anmeldung.anmeldedaten.kundendaten.zeitverteilung;
                        EreignisNeu.zeitverteilungneuSpecified = true;
                        EreignisNeu.zeitverteilungneu = (emaw218.KundeZeitverteilungTyp)(Zuletzt?.Zeitverteilung ?? (int)Anmeldung.anmeldedaten.kundendaten.zeitverteilung);

                        EreignisNeu.arbeitszeitformSpecified = Anmeldung.anmeldedaten.kundendaten.arbeitszeitformSpecified;
                        EreignisNeu.arbeitszeitform = (emaw218.ArbeitszeitFormTyp)Anmeldung.anmeldedaten.kundendaten.arbeitszeitform;
                        if (Zuletzt?.ArbeitszeitForm is not null)
                        {
                            EreignisNeu.arbeitszeitformneuSpecified = true;
                            EreignisNeu.arbeitszeitformneu = (emaw218.ArbeitszeitFormTyp)Zuletzt.ArbeitszeitForm.Value;
                        }
                        else
                        if (EreignisNeu.arbeitszeitformSpecified)
                        {
                            EreignisNeu.arbeitszeitformneuSpecified = true;
                            // If neither the record nor the registration has a form, the new
                            // form's flag and value are left untouched.
                            EreignisNeu.arbeitszeitformneu = EreignisNeu.arbeitszeitform;
                        }

                        EreignisNeu.regelmaessigearbeitszeit = new emaw218.ZeitbereichTyp { zeitvon = new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.minute }, zeitbis = new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.minute } };
                        EreignisNeu.regelmaessigearbeitszeitneu = new emaw218.ZeitbereichTyp
                        {
                            zeitvon = Zuletzt?.RegelmäßigeArbeitszeit.Von is not null ? new emaw218.UhrzeitTyp { stunde = Zuletzt.RegelmäßigeArbeitszeit.Von.Value.Hour.ToString("00"), minute = Zuletzt.RegelmäßigeArbeitszeit.Von.Value.Minute.ToString("00") } : new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.minute }, 
                            zeitbis = Zuletzt?.RegelmäßigeArbeitszeit.Bis is not null ? new emaw218.UhrzeitTyp { stunde = Zuletzt.RegelmäßigeArbeitszeit.Bis.Value.Hour.ToString("00"), minute = Zuletzt.RegelmäßigeArbeitszeit.Bis.Value.Minute.ToString("00") } : new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.minute }
                        };

                        var RegelmaessigeArbeitstage = new List<emaw218.WochentagTyp>();
                        foreach (var RegelmaessigeArbeitstag in Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitstage)
                            RegelmaessigeArbeitstage.Add((emaw218.WochentagTyp)RegelmaessigeArbeitstag);

                        EreignisNeu.regelmaessigearbeitstage = RegelmaessigeArbeitstage.ToArray();

                        var RegelmaessigeArbeitstageNeu = new List<emaw218.WochentagTyp>();
                        if (Zuletzt is not null)
                        {
                            foreach (var Arbeitstage in Zuletzt.Tage)
                            {
                                if (Arbeitstage.TechDaten.Geloescht != true && Arbeitstage.Wochentag is not null)
                                    RegelmaessigeArbeitstageNeu.Add((emaw218.WochentagTyp)Arbeitstage.Wochentag.Value);

                                if (RegelmaessigeArbeitstageNeu.Count == 7)
                                    break;
                            }
                        }
                        else
                        {
                            foreach (var RegelmaessigeArbeitstag in Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitstage)
                                RegelmaessigeArbeitstageNeu.Add((emaw218.WochentagTyp)RegelmaessigeArbeitstag);
                        }

                        EreignisNeu.regelmaessigearbeitstageneu = RegelmaessigeArbeitstageNeu.ToArray();
                    }
                    break;
                // Documents of version 2.18 already use the target types, so enums and weekday
                // values are assigned directly, while the new values go through the same database
                // lookups as in the other cases.
                case "2.18":
                    {
                        var Anmeldung = Aktuell.Ereignis<emaw218.AGHAnmeldungTyp>();
                        EreignisNeu.foerderdauer = new emaw218.DatumsbereichTyp { von = new emaw218.DatumTyp { jahr = Anmeldung.anmeldedaten.foerderdauer.von.jahr, monat = Anmeldung.anmeldedaten.foerderdauer.von.monat, tag = Anmeldung.anmeldedaten.foerderdauer.von.tag }, bis = new emaw218.DatumTyp { jahr = Anmeldung.anmeldedaten.foerderdauer.bis.jahr, monat = Anmeldung.anmeldedaten.foerderdauer.bis.monat, tag = Anmeldung.anmeldedaten.foerderdauer.bis.tag } };
                        EreignisNeu.foerderdauerneu = new emaw218.DatumsbereichTyp { von = new emaw218.DatumTyp(Zeitraum.Von.GetValueOrDefault()), bis = new emaw218.DatumTyp(Zeitraum.Bis.GetValueOrDefault()) };
                        EreignisNeu.individuellewochenstunden = new emaw218.VorkommaNachkommaTyp() { vorkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.vorkomma, nachkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.nachkomma };
                        EreignisNeu.individuellewochenstundenneu = Zuletzt?.Wochenstunden is not null ? new emaw218.VorkommaNachkommaTyp((double)Zuletzt.Wochenstunden) : new emaw218.VorkommaNachkommaTyp() { vorkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.vorkomma, nachkomma = Anmeldung.anmeldedaten.kundendaten.individuellewochenstunden.nachkomma };
                        // No cast is needed here because the registration already holds the 2.18
                        // distribution enum.
                        EreignisNeu.zeitverteilung = Anmeldung.anmeldedaten.kundendaten.zeitverteilung;
                        EreignisNeu.zeitverteilungneuSpecified = true;
                        // The int conversion stays because the record stores the distribution as a
                        // number, and ?? needs both sides to have one type.
                        EreignisNeu.zeitverteilungneu = (emaw218.KundeZeitverteilungTyp)(Zuletzt?.Zeitverteilung ?? (int)Anmeldung.anmeldedaten.kundendaten.zeitverteilung);


                        EreignisNeu.arbeitszeitformSpecified = Anmeldung.anmeldedaten.kundendaten.arbeitszeitformSpecified;
                        // The working-time form is copied as it stands, since source and target
                        // share the enum type.
                        EreignisNeu.arbeitszeitform = Anmeldung.anmeldedaten.kundendaten.arbeitszeitform;
                        if (Zuletzt?.ArbeitszeitForm is not null)
                        {
                            EreignisNeu.arbeitszeitformneuSpecified = true;
                            EreignisNeu.arbeitszeitformneu = (emaw218.ArbeitszeitFormTyp)Zuletzt.ArbeitszeitForm.Value;
                        }
                        else
                        if (EreignisNeu.arbeitszeitformSpecified)
                        {
                            EreignisNeu.arbeitszeitformneuSpecified = true;
                            EreignisNeu.arbeitszeitformneu = EreignisNeu.arbeitszeitform;
                        }

                        EreignisNeu.regelmaessigearbeitszeit = new emaw218.ZeitbereichTyp { zeitvon = new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.minute }, zeitbis = new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.minute } };
                        EreignisNeu.regelmaessigearbeitszeitneu = new emaw218.ZeitbereichTyp
                        {
                            zeitvon = Zuletzt?.RegelmäßigeArbeitszeit.Von is not null ? new emaw218.UhrzeitTyp { stunde = Zuletzt.RegelmäßigeArbeitszeit.Von.Value.Hour.ToString("00"), minute = Zuletzt.RegelmäßigeArbeitszeit.Von.Value.Minute.ToString("00") } : new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.minute }, 
                            zeitbis = Zuletzt?.RegelmäßigeArbeitszeit.Bis is not null ? new emaw218.UhrzeitTyp { stunde = Zuletzt.RegelmäßigeArbeitszeit.Bis.Value.Hour.ToString("00"), minute = Zuletzt.RegelmäßigeArbeitszeit.Bis.Value.Minute.ToString("00") } : new emaw218.UhrzeitTyp { stunde = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.stunde, minute = Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.minute }
                        };

                        var RegelmaessigeArbeitstage = new List<emaw218.WochentagTyp>();
                        foreach (var RegelmaessigeArbeitstag in Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitstage)
                            RegelmaessigeArbeitstage.Add(RegelmaessigeArbeitstag);

                        EreignisNeu.regelmaessigearbeitstage = RegelmaessigeArbeitstage.ToArray();

                        var RegelmaessigeArbeitstageNeu = new List<emaw218.WochentagTyp>();
                        if (Zuletzt is not null)
                        {
                            foreach (var Arbeitstage in Zuletzt.Tage)
                            {
                                // The record's weekday is still stored as a number, so it needs
                                // the enum cast even in the 2.18 case.
                                if (Arbeitstage.TechDaten.Geloescht != true && Arbeitstage.Wochentag is not null)
                                    RegelmaessigeArbeitstageNeu.Add((emaw218.WochentagTyp)Arbeitstage.Wochentag.Value);

                                if (RegelmaessigeArbeitstageNeu.Count == 7)
                                    break;
                            }
                        }
                        else
                        {
                            foreach (var RegelmaessigeArbeitstag in Anmeldung.anmeldedaten.kundendaten.regelmaessigearbeitstage)
                                RegelmaessigeArbeitstageNeu.Add(RegelmaessigeArbeitstag);
                        }

                        EreignisNeu.regelmaessigearbeitstageneu = RegelmaessigeArbeitstageNeu.ToArray();
                    }
                    break;
            }

            // The results are passed back through the fields of EreignisNeu, not through the
            // return value.
            return false;
        }
    }
}
