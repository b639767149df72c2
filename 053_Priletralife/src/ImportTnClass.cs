/*
 * Holds one participant being imported, with its stage flags and dates, its remarks and the data
 * context passed to the constructor. GetRegistrierung finds or creates the participant's
 * registration for a given customer, measure, carrier and procedure branch. When it creates one,
 * it takes a contract from the caller's list or adds a new one to it. It then makes sure the
 * contract has a matching number entry, sets a contract type from DefinedTyp when none is set, and
 * can copy attendance-key templates into the contract. The contract-type list is read once into a
 * static field that every instance shares.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Priletra.emaw.Core;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawUi;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Priletra.life.Aw;

namespace Priletra.life
{
   public class ImportTnClass

   {

      #region Felder
      public Guid ID;
      public Collection<Ereignisse> Ereignisse { get; set; } = new Collection<Ereignisse>();
      /// <summary>
      /// Reads straight through to the current Teilnehmer, so assigning a different Teilnehmer
      /// changes what this returns.
      /// </summary>
      public ICollection<PersonenAdressen> Adressen => Teilnehmer.Adressen;

      /// <summary>
      /// Worked out on each read by MainModule.GetReferenzNr, using the customer-number kind for
      /// the current Teilnehmer and no further argument.
      /// </summary>
      public string KundenNr => MainModule.GetReferenzNr(RefNrArten.Kundennummer, Teilnehmer, null);
      public string Nachname => Teilnehmer.Name.Nachname;
      public string Vorname => Teilnehmer.Name.Vorname;
      public string? MRF { get; set; }
      public string? TRF { get; set; }
      public string? VZ { get; set; }
      /// <summary>
      /// Starts as an empty participant, so the pass-through name and address properties have an
      /// object to read, and GetRegistrierung has a Registrierungen collection to search and
      /// extend.
      /// </summary>
      public Teilnehmer Teilnehmer = new();
      /// <summary>
      /// Used only by GetRegistrierung: to load contract types, to read attendance-key templates
      /// and, on request, to save.
      /// </summary>
      private readonly QlDataContext db;
      /// <summary>The import's data context, through which the participant is stored.</summary>
      internal QlDataContext TeilnehmerPersistence => db;
      /// <summary>
      /// Most flags below have a matching nullable date whose name ends in Am. Eintritt and
      /// Austritt have none.
      /// </summary>
      public bool Anmeldung { get; set; }
      public DateTime? AnmeldungAm { get; set; }
      public bool AnmeldungKontakt { get; set; }
      public DateTime? AnmeldungKontaktAm { get; set; }
      public bool RückmeldungKontakt { get; set; }
      public DateTime? RückmeldungKontaktAm { get; set; }
      public bool Eintritt { get; set; }
      public bool Eintrittsmeldung { get; set; }
      public DateTime? EintrittsmeldungAm { get; set; }
      public bool Austritt { get; set; }
      public bool Austrittsmeldung { get; set; }
      public DateTime? AustrittsmeldungAm { get; set; }
      public bool ZusageTräger { get; set; }
      public DateTime? ZusageTrägerAm { get; set; }
      public bool AbsageTräger { get; set; }
      public DateTime? AbsageTrägerAm { get; set; }
      public bool ZusageAA { get; set; }
      public DateTime? ZusageAAAm { get; set; }
      public bool AbsageAA { get; set; }
      public DateTime? AbsageAAAm { get; set; }
      public bool AGHNichtantritt { get; set; }
      public DateTime? AGHNichtantrittAm { get; set; }
      public bool AGHNichtantrittBestätigt { get; set; }
      public DateTime? AGHNichtantrittBestätigtAm { get; set; }
      public bool AGHNichtantrittAbgelehnt { get; set; }
      public DateTime? AGHNichtantrittAbgelehntAm { get; set; }
      public bool AustrittVorzeitigTräger { get; set; }
      public DateTime? AustrittVorzeitigTrägerAm { get; set; }
      public bool AustrittVorzeitigAA { get; set; }
      public DateTime? AustrittVorzeitigAAAm { get; set; }
      public bool AustrittVorzeitigBestätigung { get; set; }
      public DateTime? AustrittVorzeitigBestätigungAm { get; set; }
      public bool AustrittVorzeitigAblehnung { get; set; }
      public DateTime? AustrittVorzeitigAblehnungAm { get; set; }
      public bool PhaseIEnde { get; set; }
      public DateTime? PhaseIEndeAm { get; set; }
      /// <summary>
      /// Remark collections keyed by a Guid; get_Bemerkungen fills this map only when a key is
      /// first asked for.
      /// </summary>
      private readonly Dictionary<Guid, EreignisBemerkungCollection> _Bemerkungen = new();
      /// <summary>
      /// On the first request for an id, stores the result of EreignisBemerkung.Parse on an empty
      /// string. Later requests return that same stored instance, so changes a caller makes to it
      /// remain in this import.
      /// </summary>
      public EreignisBemerkungCollection get_Bemerkungen(Guid CosachId)
      {
         if (!_Bemerkungen.ContainsKey(CosachId)) { _Bemerkungen.Add(CosachId, EreignisBemerkung.Parse("")); }
         return _Bemerkungen[CosachId];
      }
      public Collection<PersonenAdressen> TempAdressen = new Collection<PersonenAdressen>();
      /// <summary>
      /// Static, so every instance and data context shares it. GetRegistrierung loads it on its
      /// first call, and it is never reloaded after that.
      /// </summary>
      private static List<AuftraegeTypen> Auftragstypen;
      internal bool TeilnehmerExists;
      #endregion
      #region Konstruktoren
      /// <summary>
      /// Only keeps the context; no data is loaded until GetRegistrierung runs.
      /// </summary>
      public ImportTnClass(QlDataContext db)
      {
         this.db = db;
      }

      #endregion
      #region Methods
      /// <summary>
      /// Returns the participant's registration that is not deleted and matches the given customer
      /// data, measure, carrier and branch number TeilVerf, creating it when needed. New contracts
      /// are added to the caller's Aufträge list, so later calls for the same measure find them.
      /// Each lookup uses SingleOrDefault, so two matching registrations throw.
      /// </summary>
      public Teilnahmeverlauf GetRegistrierung(KundeTyp Tn, MassnahmeTyp Maßnahme, TraegerTyp Träger, string TeilVerf, ref List<Auftraege> Aufträge, DefinedTypes DefinedTyp = DefinedTypes.none, bool NeedAwSchlüssel = false, bool create = true, bool saveOperations = false)
      {
         // First match is by the customer's CoSachID. The Tn.CoSachID != null test inside the
         // predicate means no registration matches when the import has no such id.
         Teilnahmeverlauf? TN = Teilnehmer.Registrierungen.Where(t => Tn.CoSachID != null && !t.TechDaten.Geloescht && t.EmawDaten.Where(e => e.Kundendaten.CoSachID == Tn.CoSachID).Any())
            .SingleOrDefault();
         // The measure has a CoSachID, so match the customer number together with the measure's
         // CoSachID.
         if (TN == null && Maßnahme.CoSachID != null)
         {
            TN = Teilnehmer.Registrierungen.Where(t =>
               !t.TechDaten.Geloescht && t.EmawDaten.Where(e => e.Kundendaten.Kundennummer == Tn.Kundennummer &&
               e.Massnahme.CoSachID != null && e.Massnahme.CoSachID.Value == Maßnahme.CoSachID.Value).Any())
               .SingleOrDefault();
            // Falls back to customer number, measure number and branch. On a hit, the first
            // matching data entry takes over the imported customer, measure and carrier objects,
            // so the stored entry now carries their ids.
            if (TN == null)
            {
               TN = Teilnehmer.Registrierungen.Where(t =>
            !t.TechDaten.Geloescht && t.EmawDaten.Where(e => e.Kundendaten.Kundennummer == Tn.Kundennummer &&
               e.Massnahme.Massnahmenummer == Maßnahme.Massnahmenummer && e.VerfahrenszweigNummer == TeilVerf).Any())
               .SingleOrDefault();
               if (TN != null)
               {
                  TeilnehmerEmawDaten Daten = TN.EmawDaten.Where(e => e.Kundendaten.Kundennummer == Tn.Kundennummer &&
              e.Massnahme.Massnahmenummer == Maßnahme.Massnahmenummer && e.VerfahrenszweigNummer == TeilVerf).First();
                  Daten.Kundendaten = Tn;
                  Daten.Massnahme = Maßnahme;
                  Daten.Traeger = Träger;
               }
            }
            else
            {
               // Here only the customer data is replaced; the entry's measure and carrier stay as
               // they are.
               TN.EmawDaten.Where(e => e.Kundendaten.Kundennummer == Tn.Kundennummer &&
                          e.Massnahme.CoSachID != null && e.Massnahme.CoSachID.Value == Maßnahme.CoSachID.Value).First().Kundendaten = Tn;
            }
         }
         else if (TN == null)
         {
            // The measure has no CoSachID, so only entries whose stored customer also has none are
            // considered, matched by customer number, measure number and branch.
            TN = Teilnehmer.Registrierungen.Where(t =>
               !t.TechDaten.Geloescht &&
               t.EmawDaten.Where(e => e.Kundendaten.CoSachID == null && e.Kundendaten.Kundennummer == Tn.Kundennummer && e.Massnahme.Massnahmenummer == Maßnahme.Massnahmenummer && e.VerfahrenszweigNummer == TeilVerf).Any())
               .SingleOrDefault();
            if (TN != null)
            {
               TeilnehmerEmawDaten Daten = TN.EmawDaten.Where(e => e.Kundendaten.CoSachID == null && e.Kundendaten.Kundennummer == Tn.Kundennummer && e.Massnahme.Massnahmenummer == Maßnahme.Massnahmenummer && e.VerfahrenszweigNummer == TeilVerf).First();
               Daten.Kundendaten = Tn;
               Daten.Massnahme = Maßnahme;
               Daten.Traeger = Träger;
            }
         }
         // create: false (an exit report) only looks the registration up and creates none.
         if (TN == null && !create) return null;
         // No registration was found and create is true, so build a new active one for this
         // participant.
         if (TN == null)
         {
            #region Verlauf anlegen
            TN = TeilnahmeManager.CreateNewTeilnahmeverlauf();
            TN.EmawAktiv = true;
            TN.FoerderZeitraum = new(); TN.Massnahmeziele = new();
            TN.Status= (int)Teilnahmestatus.Aktiv;
            TN.StatusSeit = DateTime.Now;

            Teilnahmeverlauf TnVerlauf = TN;
            TnVerlauf.Teilnehmer = Teilnehmer;
            // Each new registration gets exactly one stage, named "Teilnahme", with empty planned
            // and actual periods.
            var QS = new TeilnahmeverlaufsStufen() { GrundKeineStufe = "Teilnahme", GeplanterZeitraum = new(), RealerZeitraum = new() };
            TnVerlauf.Qualifizierungsstufen.Add(QS);
            // First looks for a contract with an entry of the same branch, measure number and
            // carrier number. If there is none, it takes a contract whose entry has an empty
            // carrier number. For example, an entry with AANr 0, LfdNr null and Quelle 0 counts as
            // empty and matches any carrier.
            Auftraege? Auftrag = Aufträge.Where(a => a.EmawNummern.Any(n =>
                        n.VerfahrenszweigNummer == TeilVerf &&
                        n.Massnahme.Massnahmenummer == Maßnahme.Massnahmenummer &&
                        n.Traeger.Traegernummer == Träger.Traegernummer
                     )).FirstOrDefault() ??
                     Aufträge.Where(a => a.EmawNummern.Any(n =>
                        n.VerfahrenszweigNummer == TeilVerf &&
                        n.Massnahme.Massnahmenummer == Maßnahme.Massnahmenummer &&
                        (n.Traeger.Traegernummer.AANr == null || n.Traeger.Traegernummer.AANr == 0) &&
                        (n.Traeger.Traegernummer.LfdNr == null || n.Traeger.Traegernummer.LfdNr == 0) &&
                        (n.Traeger.Traegernummer.Quelle == null || n.Traeger.Traegernummer.Quelle == 0)
                     )).FirstOrDefault();
            // No contract fits, so one is built with emaw switched on. It gets the measure's name
            // and only those reference numbers that the measure supplies.
            if (Auftrag == null)
            {
               //ohne Auftrag
               Auftrag = new()
               {
                  MandantenID = Identity.IdentityManager.ClientId,
                  Auftragsdatum = DateTime.Now,
                  Leistungstitel = Maßnahme.Bezeichnung,
                  Anzeigename = Maßnahme.Bezeichnung
               };
               if (!string.IsNullOrEmpty(Maßnahme.VergabeNr))
               {
                  MainModule.SetReferenzNr(RefNrArten.VergabeNr, Auftrag, Maßnahme.VergabeNr);
               }
               // Los numbers are written only when present, stored as their string form.
               if (Maßnahme.LosNr != null) { MainModule.SetReferenzNr(RefNrArten.LosNr, Auftrag, Maßnahme.LosNr.ToString()); }
               if (Maßnahme.LosLfdNr != null) { MainModule.SetReferenzNr(RefNrArten.LfdLosNr, Auftrag, Maßnahme.LosLfdNr.ToString()); }
               Auftrag.Konfig = new()
               {
                  IsEmawActive = true,
                  ArtAWListe = 1,
                  FreezeAWList = true,
                  FreezeAWListDay = 10,
                  UseOwnDocPath = false,
                  BeendigungsgründeType = 2,
                  VerbleibsgründeType = 2
               };
               Auftrag.EmawDaten = new AuftraegeEmawDaten()
               {
                  AutoSendAW = true,
                  AutoSendFZ = true,
                  EmawAktiv = true,
                  Verfahrenszweig = TeilVerf
               };
               if (Auftrag.Konfig != null) { Auftrag.Konfig.IsEmawActive = true; }
               Auftrag.EmawNummern.Add(new AuftraegeEmawNummern()
               {
                  Massnahme = Maßnahme,
                  Traeger = Träger,
                  VerfahrenszweigNummer = TeilVerf,
                  Status = (int)AuftraegsemawnummerStatus.emawPlanung
               });
               // Adding the contract to the shared list lets the search above find it for the next
               // participant in the same measure.
               Aufträge.Add(Auftrag);
               // A newly built contract has no attendance keys yet, so the copy step further down
               // is forced.
               NeedAwSchlüssel = true;
            }
            // Links the registration to the imported customer, measure, carrier and branch, which
            // the lookups at the top use on later calls.
            TeilnehmerEmawDaten EmawDaten = new TeilnehmerEmawDaten()
            {
               Kundendaten = Tn,
               Massnahme = Maßnahme,
               Traeger = Träger,
               VerfahrenszweigNummer = TeilVerf
            };
            Teilnahmeverlauf TV = TnVerlauf;
            TV.EmawDaten.Add(EmawDaten);
            TV.Auftrag = Auftrag;
            Teilnehmer.Registrierungen.Add(TV);
            #endregion
         }
         if (Auftragstypen == null)
         {
            // Loaded once per process and reused by the type mapping below.
            Auftragstypen = db.AuftraegeTypen.ToList();
         }
         Auftraege Auftrag1 = TN.Auftrag;
         // Looks for the contract's number entry in up to four steps. First by measure CoSachID.
         // Then by carrier CoSachID, or by any carrier when the import has none. Then by equal
         // carrier number. Last, when the imported carrier has no CoSachID and an empty number
         // with Quelle below 2, any entry with the same measure number and branch matches. Steps
         // two to four need the imported or the stored measure to lack a CoSachID.
         AuftraegeEmawNummern? EmawNummer = Maßnahme.CoSachID == null ? null : Auftrag1.EmawNummern.FirstOrDefault(x => x.Massnahme.CoSachID != null && x.Massnahme.CoSachID.Value == Maßnahme.CoSachID.Value);
         EmawNummer ??= Auftrag1.EmawNummern.FirstOrDefault(x => (Maßnahme.CoSachID == null || x.Massnahme.CoSachID == null)
                      && (Träger.CoSachID == null ||
                      (x.Traeger.CoSachID != null && x.Traeger.CoSachID.Value == Träger.CoSachID.Value)) && x.Massnahme.Massnahmenummer == Maßnahme.Massnahmenummer && x.VerfahrenszweigNummer == TeilVerf)
                      ?? Auftrag1.EmawNummern.FirstOrDefault(x => (Maßnahme.CoSachID == null || x.Massnahme.CoSachID == null)
                      && (Träger.CoSachID == null || x.Traeger.CoSachID == null) &&
                      (x.Traeger.Traegernummer == Träger.Traegernummer) && x.Massnahme.Massnahmenummer == Maßnahme.Massnahmenummer && x.VerfahrenszweigNummer == TeilVerf)
                      ?? Auftrag1.EmawNummern.FirstOrDefault(x => (Maßnahme.CoSachID == null || x.Massnahme.CoSachID == null)
                      && Träger.CoSachID == null && (Träger.Traegernummer.AANr ?? 0) == 0 && (Träger.Traegernummer.LfdNr ?? 0) == 0 && (Träger.Traegernummer.Quelle ?? 0) < 2 && x.Massnahme.Massnahmenummer == Maßnahme.Massnahmenummer && x.VerfahrenszweigNummer == TeilVerf);
         // No entry fits, so a new one is added in planning status.
         if (EmawNummer == null)
         {
            EmawNummer = new()
            {
               Massnahme = Maßnahme,
               Traeger = Träger,
               VerfahrenszweigNummer = TeilVerf,
               Status = (int)AuftraegsemawnummerStatus.emawPlanung
            };
            Auftrag1.EmawNummern.Add(EmawNummer);
         }
         else
         {
            // For the existing entry, name and award number are filled only when blank, and the
            // Los numbers only when both stored ones are null or 0. The measure number and carrier
            // are always overwritten.
            EmawNummer.Massnahme.Bezeichnung = string.IsNullOrWhiteSpace(EmawNummer.Massnahme.Bezeichnung) ? Maßnahme.Bezeichnung : EmawNummer.Massnahme.Bezeichnung;
            EmawNummer.Massnahme.VergabeNr = string.IsNullOrWhiteSpace(EmawNummer.Massnahme.VergabeNr) ? Maßnahme.VergabeNr : EmawNummer.Massnahme.VergabeNr;
            if (EmawNummer.Massnahme.LosNr == null || EmawNummer.Massnahme.LosNr.Value == 0)
            {
               if (EmawNummer.Massnahme.LosLfdNr == null || EmawNummer.Massnahme.LosLfdNr.Value == 0)
               {
                  EmawNummer.Massnahme.LosNr = Maßnahme.LosNr;
                  EmawNummer.Massnahme.LosLfdNr = Maßnahme.LosLfdNr;
               }
            }
            EmawNummer.Massnahme.Massnahmenummer = Maßnahme.Massnahmenummer;
            // Keeps the stored CoSachID unless it is null or Guid.Empty. For example, a stored
            // Guid.Empty is replaced by the imported id, while a stored non-empty id stays even if
            // the import has another.
            EmawNummer.Massnahme.CoSachID = (EmawNummer.Massnahme.CoSachID == null ? Guid.Empty : EmawNummer.Massnahme.CoSachID.Value) == Guid.Empty
               ? Maßnahme.CoSachID
               : EmawNummer.Massnahme.CoSachID;
            EmawNummer.Traeger = Träger;

         }
         // A type is mapped only when TypID is null or at most 1. This if has no braces and
         // governs only the try/catch that follows.
         if ((Auftrag1.TypID == null) || (Auftrag1.TypID <= 1))
            try
            {
               // The lookups compare Kurzname in upper case. Single throws when a type is missing
               // or occurs more than once, and the catch below wraps that. DefinedTypes values not
               // listed here leave TypID unchanged.
               switch (DefinedTyp)
               {
                  case DefinedTypes.BvB:
                  case DefinedTypes.BvBReha:
                     Auftrag1.TypID = Auftragstypen.Where(a => a.Kurzname.ToUpper() == (DefinedTyp == DefinedTypes.BvBReha ? "BVB-REHA" : "BVB")).Select(a => a.ID).Single();
                     Auftrag1.VerwendetStufen = true;
                     // Stages are added by abbreviation only when missing, so repeated imports
                     // into the same contract add no duplicates.
                     Tuple<string, string>[] Stufen = { new("EA", "Eignungsanalyse"), new("GS", "Grundstufe"), new("FÖ", "Förderstufe"), new("ÜQ", "Übergangsqualifizierung") };
                     foreach (Tuple<string, string> st in Stufen)
                     {
                        if (!Auftrag1.Stufen.Where(k => k.Kuerzel == st.Item1).Any())
                        {
                           Auftrag1.Stufen.Add(new()
                           {
                              Kuerzel = st.Item1,
                              Bezeichnung = st.Item2
                           });
                        }
                     }
                     break;

                  case DefinedTypes.BaE:
                     int TypeID = Auftragstypen.Where(a => a.Kurzname.ToUpper() == "BAE INTEGRATIV").Select(a => a.ID).Single();
                     int TypeIDKooperativ = Auftragstypen.Where(a => a.Kurzname.ToUpper() == "BAE KOOPERATIV").Select(a => a.ID).Single();
                     // An integrative or cooperative type that is already set is kept; anything
                     // else becomes integrative.
                     if ((Auftrag1.TypID != null) && ((Auftrag1.TypID == TypeID) || (Auftrag1.TypID == TypeIDKooperativ)))
                     { }
                     else
                     {
                        Auftrag1.TypID = TypeID;//BaE
                     }
                     break;

                  case DefinedTypes.abH:
                     Auftrag1.TypID = Auftragstypen.Where(a => a.Kurzname.ToUpper() == "ABH").Select(a => a.ID).Single();//AbH
                     break;

                  case DefinedTypes.AGH:
                     Auftrag1.TypID = Auftragstypen.Where(a => a.Kurzname.ToUpper() == "AGH").Select(a => a.ID).Single();//AGH
                     break;

                  case DefinedTypes.ÜH:
                     Auftrag1.TypID = Auftragstypen.Where(a => a.Kurzname.ToUpper() == "INRAM").Select(a => a.ID).Single();//inRam
                     break;

                  case DefinedTypes.REHA:
                     // These lookups are limited to the branch and use SingleOrDefault, so a
                     // missing type gives 0. For example, with no "REHA AUW" type for this branch,
                     // TypePfad is 0 and TypID is set to 0.
                     int TypePfad = Auftragstypen.Where(a => a.Kurzname.ToUpper() == "REHA AUW" & a.Verfahrenszweig == TeilVerf).Select(a => a.ID).SingleOrDefault();
                     int TypePfadInt = Auftragstypen.Where(a => a.Kurzname.ToUpper() == "REHA AUW INTEGRATIV" & a.Verfahrenszweig == TeilVerf).Select(a => a.ID).SingleOrDefault();
                     int TypePfadKoop = Auftragstypen.Where(a => a.Kurzname.ToUpper() == "REHA AUW KOOPERATIV" & a.Verfahrenszweig == TeilVerf).Select(a => a.ID).SingleOrDefault();
                     if ((Auftrag1.TypID != null) && (Auftrag1.TypID == TypePfad || Auftrag1.TypID == TypePfadInt || Auftrag1.TypID == TypePfadKoop))
                     { }
                     else
                     {
                        Auftrag1.TypID = TypePfad;//REHA
                     }
                     break;

                  case DefinedTypes.AMP:
                     // A measure whose name contains "MAT07" maps to the "AHJ" type of the branch.
                     // Otherwise the branch must have exactly one type, or Single throws.
                     if (Maßnahme.Bezeichnung.Contains("MAT07"))
                     {
                        Auftrag1.TypID = Auftragstypen.Where(a => a.Kurzname.ToUpper() == "AHJ" & a.Verfahrenszweig == TeilVerf).Select(a => a.ID).Single();//AMP MAT07
                     }
                     else
                     {
                        Auftrag1.TypID = Auftragstypen.Where(a => a.Verfahrenszweig == TeilVerf).Select(a => a.ID).Single();
                     }
                     break;
               }
            }
            catch (Exception e)
            {
               // The inner exception is kept, and the message names the DefinedTyp that failed.
               throw new Exception($"Maßnahmetyp konnte nicht ermittelt werden: {DefinedTyp}", e);
            }
         // Keys are copied only when the contract has none yet and the caller or a new contract
         // asked for them; with both true the copy runs once per contract.
         if (Auftrag1.Anwesenheitsschluessel.Count == 0 & NeedAwSchlüssel)
         {
            // With no type mapped, type 1 is used so the template query has a value to filter on.
            Auftrag1.TypID ??= 1;

            // Joins the type's templates with their attendance keys, taking order and submenu from
            // the template and the other values from the key.
            var awVorlagen = db.AnwesenheitsschluesselVorlagen
                .Join(
                    db.Anwesenheitsschluessel,
                    s => s.AnwesenheitsschluesselID,
                    a => a.ID,
                    (s, a) => new { s, a })
                .Where(h => h.s.AuftragstypID == Auftrag1.TypID)
                .Select(h => new AwVorlage
                {
                   ID = h.a.ID,
                   Bezeichnung = h.a.Bezeichnung,
                   emawName = h.a.emawName,
                   FarbeHintergrund = h.a.FarbeHintergrund,
                   FarbeVordergrund = h.a.FarbeVordergrund,
                   IstEmawRelevant = h.a.IstEmawRelevant,
                   IstPlanung = h.a.IstPlanung,
                   Reihenfolge = h.s.Reihenfolge,
                   Symbol = h.a.Symbol,
                   Untermenue = h.s.Untermenue,
                   SummenID = h.a.SummenID
                })
                .ToArray();

            // If the type has no templates, the templates of the type with the short code
            // "sonstige" are used instead.
            if (!awVorlagen.Any())
            {
               awVorlagen = db.AnwesenheitsschluesselVorlagen
                  .Join(
                      db.Anwesenheitsschluessel,
                      s => s.AnwesenheitsschluesselID,
                      a => a.ID,
                      (s, a) => new { s, a })
                  .Where(h => h.s.Auftragstyp.Kuerzel == "sonstige")
                  .Select(h => new AwVorlage
                  {
                     ID = h.a.ID,
                     Bezeichnung = h.a.Bezeichnung,
                     emawName = h.a.emawName,
                     FarbeHintergrund = h.a.FarbeHintergrund,
                     FarbeVordergrund = h.a.FarbeVordergrund,
                     IstEmawRelevant = h.a.IstEmawRelevant,
                     IstPlanung = h.a.IstPlanung,
                     Reihenfolge = h.s.Reihenfolge,
                     Symbol = h.a.Symbol,
                     Untermenue = h.s.Untermenue,
                     SummenID = h.a.SummenID
                  })
                  .ToArray();
            }

            // Each template becomes a contract key. The four Ist…Schlüssel flags come from the
            // symbol: "A", "K", "P" and "F" each set one of them, and any other symbol sets none.
            // The emaw name is worked out by Helper.GetEmawName from the template name and the key
            // ID.
            foreach (var item in awVorlagen)
            {
               AnwesenheitsschluesselMassnahmen awSchlüssel = new()
               {
                  AnwesenheitsschluesselID = item.ID,
                  Bezeichnung = item.Bezeichnung,
                  emawName = Helper.GetEmawName(item.emawName, item.ID),
                  emawNamePlanung = item.emawNamePlanung,
                  FarbeHintergrund = item.FarbeHintergrund,
                  FarbeVordergrund = item.FarbeVordergrund,
                  IstEmawRelevant = item.IstEmawRelevant,
                  IstPlanung = item.IstPlanung,
                  Reihenfolge = item.Reihenfolge,
                  Symbol = item.Symbol,
                  Untermenue = item.Untermenue,
                  SummenID = item.SummenID,
                  IstUnterrichtSchlüssel = item.Symbol == "A",
                  IstAUBSchlüssel = item.Symbol == "K",
                  IstTätigkeitSchlüssel = item.Symbol == "P",
                  IstUrlaubSchlüssel = item.Symbol == "F"
               };
               Auftrag1.Anwesenheitsschluessel.Add(awSchlüssel);
            }
         }
         // saveOperations: true stores the registration and contract changes at once.
         if (saveOperations) db.SaveChanges();
         // Without saveOperations, the new or changed registration and contract stay only in the
         // context and in the caller's objects until someone saves.
         return TN;
      }

      #endregion
   }
}
