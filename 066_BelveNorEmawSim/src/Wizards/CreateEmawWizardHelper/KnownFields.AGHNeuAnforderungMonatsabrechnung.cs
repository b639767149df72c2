/*
 * Supplies the per-participant columns of the monthly-billing request event as static
 * getter/setter pairs, each working on the participant at index typ.BezugId. Defaults come from
 * the participant's data, the event's month and year, and earlier events of that month in
 * typ.VorherigeEreignisse, matched by lower-cased CoSachID. User overrides live in
 * typ.RandomizedValueBag under keys built from BezugId, and the selection and exit-date setters
 * keep an override only while it differs from the computed default. The selection getter also
 * writes its result into typ.BezugTnUse, which the running number reads for all lower indexes, so
 * selection must already be evaluated for earlier participants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BelveNor.EmawSim.Wizards.CreateEmawWizardHelper;
using System.Xml.Linq;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.ViewModels;
using Raldero.emaw.dyn.xmlDocument;
using Raldero.emaw.dyn;
using Prism.Regions;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        private partial class emaw // KnownFields.emaw
        {
            [KnownFields.OptionalOn("Typ")]
            public partial class ereignis // KnownFields.emaw.ereignis
            {
                public partial class AGH__Neu__AnforderungMonatsabrechnungTyp : emaw.ereignis // KnownFields.emaw.ereignis.AGH__Neu__AnforderungMonatsabrechnungTyp
                {
                    [KnownFields.OptionalOn("AnzahlTeilnehmer")]
                    public partial class teilnehmer // KnownFields.emaw.ereignis.AGH__Neu__AnforderungMonatsabrechnungTyp.teilnehmer
                    {
                        /// <summary>
                        /// The listed paths are the event-level fields this column's value depends
                        /// on: date, month, year and request kind.
                        /// </summary>
                        [KnownFields.Column("S", "Die Anforderung enthält diesen Tn", ValueChangeBy = new string[] {"emaw/ereignis/Typ{AGH-Neu-AnforderungMonatsabrechnungTyp}/datum"
                                                                                                                           , "emaw/ereignis/Typ{AGH-Neu-AnforderungMonatsabrechnungTyp}/monat"
                                                                                                                           , "emaw/ereignis/Typ{AGH-Neu-AnforderungMonatsabrechnungTyp}/jahr"
                                                                                                                           , "emaw/ereignis/Typ{AGH-Neu-AnforderungMonatsabrechnungTyp}/anforderungsart"})]
                        public static bool SelectTeilnehmer(PossibleEreignis typ)
                        {
                            // An override stored by the setter wins over the computed default and
                            // is copied into BezugTnUse so lfdnr sees it.
                            if (typ.RandomizedValueBag.ContainsKey($"setSelect_{typ.BezugId}"))
                            {
                                typ.BezugTnUse[typ.BezugId] = (bool)typ.RandomizedValueBag[$"setSelect_{typ.BezugId}"];
                            }
                            else
                            {
                                // Lower-cased because the cosachid values read from earlier events
                                // are lower-cased before they are compared with it.
                                var CoSachID = typ.BezugTns[typ.BezugId].Daten.Kundendaten.CoSachID.ToString().ToLower();
                                // Default: the participant is neither NichtAngetreten nor
                                // Gelöscht, and its period overlaps the billing month. For monat 3
                                // the window runs from the 1st of month 3 up to, but not
                                // including, the 1st of month 4, and a missing Von or Bis counts
                                // as open-ended. Example: a Bis on the last day of month 2 fails
                                // because it lies before the 1st of month 3.
                                var sel = typ.BezugTns[typ.BezugId].CoSachStatus != CoSachStatus.NichtAngetreten
                                            && typ.BezugTns[typ.BezugId].CoSachStatus != CoSachStatus.Gelöscht
                                            && (!typ.BezugTns[typ.BezugId].Zeitraum.Von.HasValue || typ.BezugTns[typ.BezugId].Zeitraum.Von < new DateTime(jahr(typ), monat(typ), 1).AddMonths(1))
                                            && (!typ.BezugTns[typ.BezugId].Zeitraum.Bis.HasValue || typ.BezugTns[typ.BezugId].Zeitraum.Bis >= new DateTime(jahr(typ), monat(typ), 1));
                                if (sel)
                                {
                                    // For a reminder, selection depends on the latest earlier
                                    // billing, objection or correction event for this month and
                                    // year that lists the participant.
                                    if (anforderungsart(typ) == "Erinnerung")
                                    {
                                        // Events are ordered by TransferDatum when transferred or
                                        // without a document id, otherwise by the measure's
                                        // current day. On equal dates incoming events sort first,
                                        // so a non-incoming one ends up last, and EreignisOrder
                                        // breaks remaining ties. The participant stays selected
                                        // only if the last kind is the objection. At most one
                                        // group matches CoSachID, and All is true on an empty
                                        // sequence, so a participant absent from every such event
                                        // stays selected.
                                        sel = typ.VorherigeEreignisse.Where(e => e.EreignisArt == TraegerEreignisse.AGHNeuMonatsabrechnung.ToString()
                                                                                        || e.EreignisArt == BAEreignisse.AGHNeuBeanstandungMonatsabrechnung.ToString()
                                                                                        || e.EreignisArt == TraegerEreignisse.AGHNeuKorrekturMonatsabrechnung.ToString())
                                                                        .Where(e => e.GetXmlData().Root["ereignis"]["jahr"].GetInteger() == jahr(typ)
                                                                                    && e.GetXmlData().Root["ereignis"]["monat"].GetInteger() == monat(typ)
                                                                                )
                                                                        .Select(e => new { e.Transfer, e.TransferDatum, e.DokumentId, e.MassnahmeVm.CurrentDay, e.SendStatus, e.EreignisOrder, e.EreignisArt, tn = e.GetXmlData()?.Root?["ereignis"]?["teilnehmer"] })
                                                                        .Where(e => e.tn is XmlList)
                                                                        .SelectMany(e => ((XmlList)e.tn).Select(t => new { e.Transfer, e.TransferDatum, DokumentID = e.DokumentId, e.CurrentDay, e.SendStatus, e.EreignisOrder, e.EreignisArt, cosachid = t["cosachid"].GetString().ToLower() }))
                                                                        .GroupBy(e => e.cosachid)
                                                                        .Where(e => e.Key == CoSachID)
                                                                        .Select(e => new
                                                                        {
                                                                            cosachid = e.Key,
                                                                            art = e.OrderBy(d => d.Transfer || d.DokumentID == 0 ? d.TransferDatum : d.CurrentDay)
                                                                                   .ThenByDescending(d => d.SendStatus == SendStatus.Eingehend)
                                                                                   .ThenBy(d => d.EreignisOrder)
                                                                                   .Select(d => d.EreignisArt)
                                                                                   .Last()
                                                                        })
                                                                        .All(e => e.art == BAEreignisse.AGHNeuBeanstandungMonatsabrechnung.ToString());
                                    }
                                    else
                                    {
                                        // For a first request, the participant is selected only if
                                        // no earlier request for the same month and year already
                                        // lists its CoSachID. When there is no such request, All
                                        // returns true and the participant stays selected.
                                        sel = typ.VorherigeEreignisse.Where(e => e.EreignisArt == BAEreignisse.AGHNeuAnforderungMonatsabrechnung.ToString()
                                                                                && e.GetXmlData().Root["ereignis"]["jahr"].GetInteger() == jahr(typ)
                                                                                && e.GetXmlData().Root["ereignis"]["monat"].GetInteger() == monat(typ)
                                        )
                                                                        .Select(e => e.GetXmlData()?.Root?["ereignis"]?["teilnehmer"])
                                                                        .Where(e => e is XmlList)
                                                                        .SelectMany(e => ((XmlList)e))
                                                                        .Select(e => e["cosachid"].GetString().ToLower())
                                                                        .All(e => e != CoSachID);
                                    }
                                }
                                // Cached so lfdnr can count selected participants at lower indexes
                                // without recomputing them.
                                typ.BezugTnUse[typ.BezugId] = sel;
                            }

                            return typ.BezugTnUse[typ.BezugId];
                        }
                        public static void SelectTeilnehmer(PossibleEreignis typ, bool value)
                        {
                            var setSelectKey = $"setSelect_{typ.BezugId}";
                            // The override is removed before the getter runs, so the getter
                            // computes the plain default instead of returning the old override. A
                            // new override is stored only when the value differs from that
                            // default.
                            typ.RandomizedValueBag.Remove(setSelectKey);
                            if (value != SelectTeilnehmer(typ))
                            {
                                typ.RandomizedValueBag.Add(setSelectKey, value);
                            }
                            // The getter call above wrote the default into BezugTnUse, so the
                            // requested value is written back here.
                            typ.BezugTnUse[typ.BezugId] = value;
                        }
                        [KnownFields.IgnoreLastSelector]
                        [KnownFields.Column("Eintritt", "Das Eintrittsdatum", ValueChangeBy = new string[] { "emaw/ereignis/Typ{AGH-Neu-AnforderungMonatsabrechnungTyp}/datum" })]
                        public static DateTime eintritt(PossibleEreignis typ)
                        {
                            // Falls back to the simulation date when the period has no start. The
                            // fallback is not stored.
                            return typ.BezugTns[typ.BezugId].Zeitraum.Von ?? typ.SimulationsDatum;
                        }
                        public static void eintritt(PossibleEreignis typ, DateTime value)
                        {
                            // Writes the period start directly. No override entry is involved.
                            typ.BezugTns[typ.BezugId].Zeitraum.Von = value;
                        }
                        [KnownFields.Column("HatAustritt", "Das Austrittsdatum des Teilnehmers wenn dieser im Abrechnungsmonat ausgetreten ist", ValueChangeBy = new string[] { "emaw/ereignis/Typ{AGH-Neu-AnforderungMonatsabrechnungTyp}/datum"
                                                                                                                                                                                                , "emaw/ereignis/Typ{AGH-Neu-AnforderungMonatsabrechnungTyp}/teilnehmer[%_%]/austritt"})]
                        private static bool HatAustritt(PossibleEreignis typ)
                        {
                            // Goes through the austritt getter, so an override in the bag decides
                            // the result, and a stored null makes this false.
                            return austritt(typ).HasValue;
                        }
                        [KnownFields.IgnoreSelectedOnSet]
                        [KnownFields.Column("Austritt", "Das Austrittsdatum des Teilnehmers wenn dieser im Abrechnungsmonat ausgetreten ist", ValueChangeBy = new string[] { "emaw/ereignis/Typ{AGH-Neu-AnforderungMonatsabrechnungTyp}/datum" })]
                        public static DateTime? austritt(PossibleEreignis typ)
                        {
                            // Without an override, the default exit is Bis, but only when Bis lies
                            // before the first day of the simulation month. Example: with
                            // SimulationsDatum on the 15th, AddDays(1 - 15) gives the 1st. A Bis
                            // on the 20th of the previous month is then returned, while a Bis on
                            // the 3rd of the current month gives null.
                            if (!typ.RandomizedValueBag.ContainsKey($"tnAustritt_{typ.BezugId}"))
                            {
                                if (typ.BezugTns[typ.BezugId].Zeitraum.Bis.HasValue
                                    && typ.SimulationsDatum.AddDays(1 - typ.SimulationsDatum.Day) > typ.BezugTns[typ.BezugId].Zeitraum.Bis)
                                {
                                    return typ.BezugTns[typ.BezugId].Zeitraum.Bis;
                                }
                                else
                                {
                                    return null;
                                }
                            }
                            else
                            {
                                // An override can hold null, which hides a default exit date.
                                return (DateTime?)typ.RandomizedValueBag[$"tnAustritt_{typ.BezugId}"];
                            }
                        }
                        public static void austritt(PossibleEreignis typ, DateTime? value)
                        {
                            // Recomputes the same default as the getter. The bag then keeps an
                            // override only while the value differs from that default, and setting
                            // the default value back removes the override.
                            DateTime? stored = null;
                            if (typ.BezugTns[typ.BezugId].Zeitraum.Bis.HasValue
                                    && typ.SimulationsDatum.AddDays(1 - typ.SimulationsDatum.Day) > typ.BezugTns[typ.BezugId].Zeitraum.Bis)
                            {
                                stored = typ.BezugTns[typ.BezugId].Zeitraum.Bis;
                            }

                            if (stored != value)
                            {
                                if (typ.RandomizedValueBag.ContainsKey($"tnAustritt_{typ.BezugId}"))
                                {
                                    typ.RandomizedValueBag[$"tnAustritt_{typ.BezugId}"] = value;
                                }
                                else
                                {
                                    typ.RandomizedValueBag.Add($"tnAustritt_{typ.BezugId}", value);
                                }
                            }
                            else
                            {
                                if (typ.RandomizedValueBag.ContainsKey($"tnAustritt_{typ.BezugId}"))
                                {
                                    typ.RandomizedValueBag.Remove($"tnAustritt_{typ.BezugId}");
                                }
                            }
                        }
                        [KnownFields.IgnoreLastSelector]
                        [KnownFields.Column("Nr.", "Laufende Nr")]
                        public static int lfdnr(PossibleEreignis typ)
                        {
                            // Calling SelectTeilnehmer refreshes this participant's BezugTnUse
                            // entry. Entries for lower indexes are used as already stored.
                            if (SelectTeilnehmer(typ))
                            {
                                // One plus the number of selected participants with a lower index.
                                // Example: with BezugTnUse [true, false, true, ...] and BezugId 2
                                // the result is 1 + 1 = 2. Unselected participants get 0.
                                return 1 + typ.BezugTnUse.Take(typ.BezugId).Count(t => t);
                            }
                            else
                            {
                                return 0;
                            }
                        }
                        [KnownFields.Column("P", "Das Programm der Teilnahme (BA-intern).")]
                        public static string programm(PossibleEreignis typ)
                        {
                            // The flag makes the lookup run once per participant. Afterwards the
                            // stored AghProgramm is returned as is.
                            if (!typ.RandomizedValueBag.ContainsKey($"tn{typ.BezugId}_programm_checked"))
                            {
                                var CoSachID = typ.BezugTns[typ.BezugId].Daten.Kundendaten.CoSachID.ToString().ToLower();
                                // Collects the participant entries of all earlier requests for the
                                // same month and year.
                                var tns = typ.VorherigeEreignisse.Where(e => e.EreignisArt == BAEreignisse.AGHNeuAnforderungMonatsabrechnung.ToString()
                                                && e.GetXmlData().Root["ereignis"]["jahr"].GetInteger() == jahr(typ)
                                                && e.GetXmlData().Root["ereignis"]["monat"].GetInteger() == monat(typ)
                                )
                                                .Select(e => e.GetXmlData()?.Root?["ereignis"]?["teilnehmer"])
                                                .Where(e => e is XmlList)
                                                .SelectMany(e => ((XmlList)e))
                                                .ToArray();
                                var tn = typ.BezugTns[typ.BezugId];
                                // Takes the programme of the first earlier entry with this
                                // CoSachID, and with no match keeps the current AghProgramm. If
                                // that yields null, it uses the programme listed most often across
                                // all entries, the first-seen one on a tie, or "0" when there are
                                // none. Example: entries with programmes A, B, B, no match and a
                                // null AghProgramm give B.
                                tn.AghProgramm = tns.Where(a => a["cosachid"].GetString().ToLower() == CoSachID)
                                                    .Select(a => a["programm"].GetString()).DefaultIfEmpty(tn.AghProgramm).FirstOrDefault()
                                                 ?? tns.GroupBy(a => a["programm"].GetString())
                                                    .OrderByDescending(a => a.Count())
                                                    .Select(a => a.Key).DefaultIfEmpty("0").FirstOrDefault();

                                // Marks the lookup as done so later reads skip it.
                                typ.RandomizedValueBag.Add($"tn{typ.BezugId}_programm_checked", true);
                            }
                            return typ.BezugTns[typ.BezugId].AghProgramm;
                        }
                        public static void programm(PossibleEreignis typ, string value)
                        {
                            // Writes the programme directly onto the participant.
                            typ.BezugTns[typ.BezugId].AghProgramm = value;
                        }
                        [KnownFields.IgnoreLastSelector]
                        [KnownFields.Column("CoSachId", "Die CoSachId")]
                        private static string cosachid(PossibleEreignis typ)
                        {
                            // CoSachID is null-checked here, so the column is null when the
                            // participant has none.
                            return typ.BezugTns[typ.BezugId].Daten.Kundendaten.CoSachID?.ToString();
                        }
                        [KnownFields.IgnoreLastSelector]
                        [KnownFields.Column("Geburtstag", "Das Geburtsdatum")]
                        private static DateTime geburtsdatum(PossibleEreignis typ)
                        {
                            // A missing birth date is replaced by the result of
                            // CreateTnWizard.GetRandomGeburtstag on every call. That value is not
                            // stored on the participant.
                            return typ.BezugTns[typ.BezugId].Tn.Geburtsdatum ?? CreateTnWizard.GetRandomGeburtstag();
                        }
                    }
                }
            }
        }

    }
}
