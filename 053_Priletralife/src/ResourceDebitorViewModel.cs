/*
 * Prepares one debtor's invoice within a billing view, using the parent ResourceBillingViewModel
 * for templates, payment terms and settings. The constructor turns a source kind and ID into
 * person and company IDs and fills the title, text and footer through a Tokenizer. It then takes
 * names, address, debtor number and bank accounts either from the parent's fixed Debitor or from
 * resolved tokens plus database queries. Last, it picks a payment term and bank account.
 * CreateRechnung later turns this state into a Rechnungen entity and needs a payment term to be
 * selected by then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Raldero.Components.UI;
using Raldero.Tokens;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class ResourceDebitorViewModel : ViewModelBase
    {
        #region public

        #region Datenbindung

        /// <summary>
        /// Backing field for IsChecked; the constructor sets it true once a payment term has been
        /// chosen.
        /// </summary>
        private bool _IsChecked;
        public bool IsChecked
        {
            get
            {
                return this._IsChecked;
            }
            set
            {
                _IsChecked = value;
                this.Changed("IsChecked");
            }
        }

        public string RechnungsTitel { get; set; }
        public string RechnungsText { get; set; }
        public string RechnungsFußText { get; set; }

        public int? DebitorNr { get; set; }
        public int? FirmaID { get; set; }
        public int? PersonID { get; set; }

        public string Anzeigename { get; set; }
        public FirmennameType Firmenname { get; set; }
        public NameType Personname { get; set; }

        public int? WeitereAdresseID { get; set; }

        public AdressenType Anschrift { get; set; }

        public DateTime Fälligkeitsdatum { get; set; }

        private int? _ZahlungsbedingungenID;
        /// <summary>
        /// Only the term's ID is stored. The getter looks it up again in Parent.Zahlungsbedingungen
        /// on every read, so it returns null when the parent list lacks that ID. SingleOrDefault
        /// throws if the list holds the ID twice.
        /// </summary>
        public RechnungenZahlungsbedingungen? SelectedZahlungsbedingung
        {
            get
            {
                if (_ZahlungsbedingungenID.HasValue)
                {
                    return Parent.Zahlungsbedingungen.Where(x => x.ID == this._ZahlungsbedingungenID).SingleOrDefault();
                }
                else
                {
                    return null;
                }
            }
            set
            {
                _ZahlungsbedingungenID = value?.ID;
                this.Changed("SelectedZahlungsbedingung");
                // The parent is notified as well, so its DebitorenOK state is re-evaluated
                // whenever this debtor's payment term changes.
                Parent.Changed("DebitorenOK");
            }
        }

        public IEnumerable<Bankverbindung> Bankverbindungen { get;set; }
        /// <summary>
        /// The getter returns null whatever was set; the selection survives only as the copy
        /// written into Bankkonto.
        /// </summary>
        public Bankverbindung? SelectedBankverbindung 
        { 
            get 
            {
                return null;
            }
            set 
            {
                // A null value leaves Bankkonto as it was but still raises the change
                // notification.
                if (value != null) {
                    // Copies the fields into a new BankkontoType, so later edits to Bankkonto's
                    // properties don't touch the Konto object of the list entry.
                    Bankkonto = new BankkontoType
                    {
                        Bankleitzahl = value.Konto.Bankleitzahl,
                        Bemerkungen = value.Konto.Bemerkungen,
                        GläubigerID = value.Konto.GläubigerID,
                        IBAN = value.Konto.IBAN,
                        Inhaber = value.Konto.Inhaber,
                        Institut = value.Konto.Institut,
                        Kontoklasse = value.Konto.Kontoklasse,
                        Mandatsart = value.Konto.Mandatsart,
                        Nummer = value.Konto.Nummer,
                        SepaLastschriftmandat = value.Konto.SepaLastschriftmandat,
                        SepaLastschriftmandatDatum = value.Konto.SepaLastschriftmandatDatum,
                        SWIFT = value.Konto.SWIFT,    
                    };
                }
                this.Changed("SelectedBankverbindung");
            }
        }

        /// <summary>
        /// Starts as an empty account, so CreateRechnung's LsKonto is never null even when no bank
        /// account was ever selected.
        /// </summary>
        private BankkontoType _Bankkonto = new BankkontoType();
        public BankkontoType Bankkonto
        {
            get
            {
                return this._Bankkonto;
            }
            set
            {
                _Bankkonto = value;
                this.Changed("Bankkonto");
            }
        }

        private readonly IEnumerable<ResourceRechnungsBuchungenViewModel> _Buchungen;
        public IEnumerable<ResourceRechnungsBuchungenViewModel> Buchungen
        {
            get
            {
                return this._Buchungen;
            }
        }

        #endregion

        private readonly ResourceBillingViewModel Parent;

        public ResourceDebitorViewModel(
            ResourceBillingViewModel Parent,
            ResourceAssignmentSourceType QuelleArt,
            int QuelleID,
            bool IsFixedDebitor,
            IEnumerable<ResourceRechnungsBuchungenViewModel> Buchungen)
        {
            this.Parent = Parent;
            // Snapshot with ToArray, so later reads of Buchungen don't re-run a deferred query
            // passed by the caller.
            this._Buchungen = Buchungen.ToArray();

            ReferenceType ReferenceType = ReferenceType.None;

            // Undefined leaves both IDs null. Personen and Firmen set only their own ID. A
            // membership can set both IDs at once.
            switch(QuelleArt)
            {
                case ResourceAssignmentSourceType.Undefined:
                    ReferenceType = ReferenceType.None;
                    break;
                case ResourceAssignmentSourceType.Personen:
                    ReferenceType = ReferenceType.Person;
                    PersonID = QuelleID;
                    break;
                case ResourceAssignmentSourceType.Firmen:
                    ReferenceType = ReferenceType.Kontakt;
                    FirmaID = QuelleID;
                    break;
                case ResourceAssignmentSourceType.Mitgliedschaften:
                    ReferenceType = ReferenceType.Mitgliedschaft;

                    using (QlDataContext DataContext = ConnectionManager.NewDataContext())
                    {
                        Mitgliedschaften? Mitgliedschaft = DataContext.Mitgliedschaften.AsNoTracking().Where(x => x.ID == QuelleID).SingleOrDefault();

                        if (Mitgliedschaft == null)
                        {
                            throw new ArgumentOutOfRangeException($"Die Mitgliedschaft {QuelleID} ist nicht vorhanden.");
                        }
                        else
                        {
                            // The payer's person and company IDs override the member's, each on
                            // its own. So a membership whose payer is a company but whose member
                            // is a person ends with both FirmaID and PersonID set.
                            PersonID = Mitgliedschaft.KostenträgerPersonID ?? Mitgliedschaft.MitgliedPersonID;
                            FirmaID = Mitgliedschaft.KostenträgerFirmaID ?? Mitgliedschaft.MitgliedFirmaID;
                        }
                    }
                    break;
            }

            // The tokenizer is keyed on the source ID and reference type. Person and contact
            // context IDs are added, with 0 standing in when the ID is null.
            Tokenizer Platzhalter = new Tokenizer(QuelleID, ReferenceType);

            Platzhalter.ContextIds.AddOrUpdate(ReferenceType.Person, PersonID ?? 0);
            Platzhalter.ContextIds.AddOrUpdate(ReferenceType.Kontakt, FirmaID ?? 0);

            // Each #Datum is renamed to #ReDatum before resolution and renamed back in the
            // callbacks. As long as the tokenizer leaves #ReDatum alone, #Datum comes back
            // unresolved in the stored texts. Longer tokens starting with #Datum round-trip the
            // same way.
            String TitelText = Parent.Titel.Replace("#Datum", "#ReDatum");
            String Rechnungstext = Parent.Rechnungstext.Replace("#Datum", "#ReDatum");
            String FußtextText = Parent.Fußtext.Replace("#Datum", "#ReDatum");

            Platzhalter.BeginCollection();

            // Each callback assigns its property once ExecuteCollection has resolved the collected
            // text. So the three properties are only set after the Wait below returns.
            Platzhalter.Collect(TitelText, (Result) => RechnungsTitel = Result.Replace("#ReDatum", "#Datum"));
            Platzhalter.Collect(Rechnungstext, (Result) => RechnungsText = Result.Replace("#ReDatum", "#Datum"));
            Platzhalter.Collect(FußtextText, (Result) => RechnungsFußText = Result.Replace("#ReDatum", "#Datum"));

            // Runs the async work on the thread pool and blocks until it ends. Task.Run keeps the
            // await off the caller's synchronization context. A failure surfaces here as an
            // AggregateException from Wait.
            Task.Run(async () => await Platzhalter.ExecuteCollection()).Wait();

            // Appended as the last entry of every non-empty bank account list, after the database
            // rows.
            Bankverbindung DefaultBankverbindungItem = new Bankverbindung
            {
                Bezeichnung = "andere Bankverbindung",
                Konto = new BankkontoType()
            };

            // Stays null in the fixed-debtor branch, so there the payment term always comes from
            // the fallback at the end of the constructor.
            Int32? ZahlungsbedingungenID = null;

            if (IsFixedDebitor)
            {
                // Without a parent debtor number and with CashRechnungDebZwang off, the collective
                // debtor account is used. Otherwise the parent's number is taken, which is null
                // when the parent has none.
                if(!Parent.DebitorNrInt.HasValue && !App.ClientDbSettings.CashRechnungDebZwang)
                {
                    DebitorNr = App.ClientDbSettings.CashRechnungSammelkontoDebitoren;
                }
                else
                {
                    DebitorNr = Parent.DebitorNrInt;
                }

                // Any Debitor that is not a FirmenBase is cast to PersonenBase in the else branch,
                // and that cast throws if it is neither.
                if (Parent.Debitor is FirmenBase)
                {
                    using (QlDataContext context = ConnectionManager.NewDataContext())
                    {
                        // Takes the first undeleted correspondence address the query returns. When
                        // none exists, Anschrift and WeitereAdresseID stay null.
                        var t1 = context.FirmenAdressen.Where(x => x.FirmaId == ((FirmenBase)Parent.Debitor).ID && x.TechDaten.Geloescht == false && x.IstKorrespondenzanschrift == true)
                            .Select(x => new {
                                ID = x.ID,
                                Anschrift1 = x.Anschrift
                            }).AsNoTracking().FirstOrDefault();

                        // Sorts accounts with bit 2 of NutzungsartID first, then those with bit 1,
                        // then newest ID. Example: values 3, 1 and null sort in that order.
                        // IsPrimär mirrors bit 1. The query is deferred until ToArray, still
                        // inside the using block. Unlike the non-fixed branch, no validity dates
                        // are checked here.
                        var t2 = context.Bankverbindungen
                            .Where(i => i.FirmaID == ((FirmenBase)Parent.Debitor).ID && i.TechDaten.Geloescht == false)
                            .OrderByDescending(i => i.NutzungsartID != null && ((Int32)i.NutzungsartID! & 2) == 2)
                            .ThenByDescending(i => i.NutzungsartID != null && ((Int32)i.NutzungsartID! & 1) == 1)
                            .ThenByDescending(i => i.ID)
                            .Select(i => new Bankverbindung {
                                Bezeichnung = i.Bezeichnung,
                                IsPrimär = (i.NutzungsartID != null && ((Int32)i.NutzungsartID! & 1) == 1),
                                Konto = i.Konto,
                            });

                        Anschrift = t1?.Anschrift1;

                        WeitereAdresseID = t1?.ID;

                        Bankverbindungen = t2.AsNoTracking().ToArray().Concat(new Bankverbindung[] { DefaultBankverbindungItem }).ToArray();

                    }

                    // The IDs and names come from the parent's Debitor and override anything
                    // derived from the source above. Personname is the company's Name property.
                    this.FirmaID = ((FirmenBase)Parent.Debitor).ID;
                    this.Firmenname = ((FirmenBase)Parent.Debitor).Firmenname;
                    this.Personname = ((FirmenBase)Parent.Debitor).Name;
                    this.Anzeigename = ((FirmenBase)Parent.Debitor).Anzeigename;
                }
                else
                {
                    using (QlDataContext context = ConnectionManager.NewDataContext())
                    {
                        var t1 = context.PersonenAdressen.Where(x => x.PersonID == ((PersonenBase)Parent.Debitor).ID && x.TechDaten.Geloescht == false && x.IstKorrespondenzanschrift == true)
                            .Select(x => new
                            {
                                ID = x.ID,
                                Anschrift1 = x.Anschrift
                            }).AsNoTracking().FirstOrDefault();

                        var t2 = context.Bankverbindungen
                            .Where(i => i.PersonID == ((PersonenBase)Parent.Debitor).ID && i.TechDaten.Geloescht == false)
                            .OrderByDescending(i => i.NutzungsartID != null && ((Int32)i.NutzungsartID! & 2) == 2)
                            .ThenByDescending(i => i.NutzungsartID != null && ((Int32)i.NutzungsartID! & 1) == 1)
                            .ThenByDescending(i => i.ID)
                            .Select(i => new Bankverbindung
                            {
                                Bezeichnung = i.Bezeichnung,
                                IsPrimär = (i.NutzungsartID != null && ((Int32)i.NutzungsartID! & 1) == 1),
                                Konto = i.Konto,
                            });

                        Anschrift = t1?.Anschrift1;
                        WeitereAdresseID = t1?.ID;
                        Bankverbindungen = t2.AsNoTracking().ToArray().Concat(new Bankverbindung[] { DefaultBankverbindungItem }).ToArray();
                    }

                    this.PersonID = ((PersonenBase)Parent.Debitor).ID;
                    this.Personname = ((PersonenBase)Parent.Debitor).Name;
                    // For persons, the display name is always built from the name in
                    // first-name-then-last-name order.
                    this.Anzeigename = this.Personname.ToString(NameType.NameFormat.VornameNachname);
                }
            }
            else
            {
                // Joins 14 tokens with the unit separator U+001F so one ReplaceTokens call
                // resolves every field. The split array is then read by position. The person
                // variant has empty slots 0, 1 and 13 so its indices match the company variant:
                // 0-1 company names, 2-5 name parts, 6 debtor number, 7-12 address, 13 display
                // name.
                String DebitorTokenText;

                if(FirmaID != null)
                {
                    DebitorTokenText = "#Kt.Firmenname.Name1\u001f#Kt.Firmenname.Name2\u001f#Kt.Name.Anrede\u001f#Kt.Name.Titel\u001f#Kt.Name.Vorname\u001f#Kt.Name.Nachname\u001f#Kt.Nr(DebNr)\u001f#Kt.KA.HausNr\u001f#Kt.KA.Ort\u001f#Kt.KA.PLZ\u001f#Kt.KA.Postfach\u001f#Kt.KA.StraßeOH\u001f#Kt.KA.Zustellzusatz\u001f#Kt.Anzeigename";
                }
                else
                {
                    DebitorTokenText = "\u001f\u001f#Sd.Name.Anrede\u001f#Sd.Name.Titel\u001f#Sd.Name.Vorname\u001f#Sd.Name.Nachname\u001f#Sd.Nr(DebNr)\u001f#Sd.KA.HausNr\u001f#Sd.KA.Ort\u001f#Sd.KA.PLZ\u001f#Sd.KA.Postfach\u001f#Sd.KA.StraßeOH\u001f#Sd.KA.Zustellzusatz\u001f";
                }

                Task.Run(async () =>
                {
                    // Resolves every token in one pass and replaces DebitorTokenText with the
                    // result, blocking like the collection above.
                    String Uber1 = await Platzhalter.ReplaceTokens(DebitorTokenText);

                    return DebitorTokenText = Uber1;

                }).Wait();

                var x = DebitorTokenText.Split('\u001f');

                using (QlDataContext context = ConnectionManager.NewDataContext())
                {
                    bool IsFirma = FirmaID != null;
                    bool IsPerson = PersonID != null;
                    // Only accounts valid on today's date are listed. A missing Von or Bis counts
                    // as open-ended.
                    DateTime ReferenceDate = DateTime.Now.Date;

                    if (IsFirma || IsPerson)
                    {
                        // When both IDs are set, as after a membership with mixed payer and
                        // member, accounts of both the company and the person are listed.
                        Bankverbindungen = context.Bankverbindungen.Where(i => (IsFirma && i.FirmaID == FirmaID || IsPerson && i.PersonID == PersonID) && i.TechDaten.Geloescht == false && 
                        (!i.Gültigkeit.Von.HasValue || (i.Gültigkeit.Von.Value <= ReferenceDate)) && (!i.Gültigkeit.Bis.HasValue || (i.Gültigkeit.Bis.Value >= ReferenceDate)))
                           .OrderByDescending(i => i.NutzungsartID != null && ((Int32)i.NutzungsartID! & 2) == 2)
                           .ThenByDescending(i => i.NutzungsartID != null && ((Int32)i.NutzungsartID! & 1) == 1)
                           .ThenByDescending(i => i.ID).Select(i => new Bankverbindung
                           {
                               Bezeichnung = i.Bezeichnung,
                               IsPrimär = i.NutzungsartID != null && ((Int32)i.NutzungsartID! & 1) == 1,
                               Konto = i.Konto,
                           }).AsNoTracking().ToArray().Concat(new Bankverbindung[] { DefaultBankverbindungItem }).ToArray();

                    }
                    else
                    {
                        Bankverbindungen = Array.Empty<Bankverbindung>();
                    }

                    // For Mitgliedschaften the membership's own term is used. For Personen and
                    // Firmen it is the latest-starting membership that overlaps
                    // Parent.Leistungszeitraum, with missing bounds treated as open. The
                    // comparisons are strict: a membership ending on day 20 does not overlap a
                    // period starting on day 20. No match, or Undefined, leaves the ID null.
                    switch (QuelleArt)
                    {
                        case ResourceAssignmentSourceType.Mitgliedschaften:
                            ZahlungsbedingungenID = context.Mitgliedschaften.Where(x => x.ID == QuelleID).Select(x => x.ZahlungsbedingungID).FirstOrDefault();
                            break;
                        case ResourceAssignmentSourceType.Personen:
                            ZahlungsbedingungenID = context.Mitgliedschaften.Where(x =>
                                x.MitgliedPersonID != null && x.MitgliedPersonID.Value == QuelleID
                                && (x.Zeitraum.Von == null || Parent.Leistungszeitraum.Bis == null || x.Zeitraum.Von.Value < Parent.Leistungszeitraum.Bis.Value)
                                && (x.Zeitraum.Bis == null || Parent.Leistungszeitraum.Von == null || x.Zeitraum.Bis.Value > Parent.Leistungszeitraum.Von.Value)
                            ).OrderByDescending(x => x.Zeitraum.Von).Select(x => x.ZahlungsbedingungID).FirstOrDefault();
                            break;
                        case ResourceAssignmentSourceType.Firmen:
                            ZahlungsbedingungenID = context.Mitgliedschaften.Where(x =>
                                x.MitgliedFirmaID != null && x.MitgliedFirmaID.Value == QuelleID
                                && (x.Zeitraum.Von == null || Parent.Leistungszeitraum.Bis == null || x.Zeitraum.Von.Value < Parent.Leistungszeitraum.Bis.Value)
                                && (x.Zeitraum.Bis == null || Parent.Leistungszeitraum.Von == null || x.Zeitraum.Bis.Value > Parent.Leistungszeitraum.Von.Value)
                            ).OrderByDescending(x => x.Zeitraum.Von).Select(x => x.ZahlungsbedingungID).FirstOrDefault();
                            break;
                    }
                }

                // Blank resolved fields become null rather than empty strings, here and in the
                // name and address below.
                Firmenname = new FirmennameType
                {
                    Name1 = String.IsNullOrWhiteSpace(x[0]) ? null : x[0],
                    Name2 = String.IsNullOrWhiteSpace(x[1]) ? null : x[1],
                };

                Personname = new NameType
                { 
                    Anrede = String.IsNullOrWhiteSpace(x[2]) ? null : x[2],
                    Titel = String.IsNullOrWhiteSpace(x[3]) ? null: x[3], 
                    Vorname = String.IsNullOrWhiteSpace(x[4]) ? null: x[4], 
                    Nachname = String.IsNullOrWhiteSpace(x[5]) ? null: x[5],
                };

                // A numeric token result wins. Otherwise membership 123 becomes 40123. Any other
                // source gets null when CashRechnungDebZwang is set, and the collective debtor
                // account when it is not.
                DebitorNr = int.TryParse(x[6], out Int32 Ausgabe3) ? Ausgabe3 : QuelleArt == ResourceAssignmentSourceType.Mitgliedschaften ?
                    40000 + QuelleID : App.ClientDbSettings.CashRechnungDebZwang ? (Int32?)null : App.ClientDbSettings.CashRechnungSammelkontoDebitoren;

                Anschrift = new AdressenType
                {
                    HausNr = String.IsNullOrWhiteSpace(x[7]) ? null : x[7],
                    Ort = String.IsNullOrWhiteSpace(x[8]) ? null : x[8],
                    Plz = String.IsNullOrWhiteSpace(x[9]) ? null : x[9],
                    Postfach = String.IsNullOrWhiteSpace(x[10]) ? null : x[10],
                    Straße = String.IsNullOrWhiteSpace(x[11]) ? null : x[11],
                    Zustellzusatz = String.IsNullOrWhiteSpace(x[12]) ? null : x[12],
                };

                // Without a company, the person name is used. With one, the resolved display-name
                // token is used when it isn't blank. Failing that, the person name is used if both
                // company names are blank; else Name1 and Name2 are joined with a space.
                Anzeigename = FirmaID == null ?
                    this.Personname.ToString(NameType.NameFormat.VornameNachname) :
                    !String.IsNullOrWhiteSpace(x[13]) ? x[13] :
                    String.IsNullOrWhiteSpace(this.Firmenname.Name1) && String.IsNullOrWhiteSpace(this.Firmenname.Name2) ?
                    this.Personname.ToString(NameType.NameFormat.VornameNachname) :
                    this.Firmenname.ToString(" ");
            }

            if(ZahlungsbedingungenID != null)
            {
                // Applies only when the found ID is also in the parent's list of terms. Otherwise
                // the fallback below runs.
                RechnungenZahlungsbedingungen? x = Parent.Zahlungsbedingungen.FirstOrDefault(x=>x.ID == ZahlungsbedingungenID.Value);

                if (x != null)
                {
                    IsChecked = true;
                    SelectedZahlungsbedingung = x;

                    // Direct debit takes the first account with a SEPA mandate; other payment
                    // methods take the first primary account. Both follow the query's ranking. If
                    // nothing matches, SelectedBankverbindung gets null and Bankkonto keeps the
                    // empty account.
                    if (x.Zahlungsweise == (int)Zahlarten.Lastschrift)
                    {
                        SelectedBankverbindung = Bankverbindungen.Where(x=>x.Konto.SepaLastschriftmandat).FirstOrDefault();
                    }
                    else
                    {
                        SelectedBankverbindung = Bankverbindungen.Where(x => x.IsPrimär).FirstOrDefault();
                    }
                }
            }

            // Fallback: if any account holds a SEPA mandate, the parent's direct-debit term and
            // that account are chosen. Otherwise the parent's other default term is used.
            // IsChecked ends true only when a term resulted.
            if (IsChecked == false)
            {
                Bankverbindung? Firmenkonto = Bankverbindungen.Where(x => x.Konto.SepaLastschriftmandat).FirstOrDefault();

                if (Firmenkonto != null)
                {
                    SelectedZahlungsbedingung = Parent.SelectedZahlungsbedingungLs;
                    SelectedBankverbindung = Firmenkonto;
                }
                else
                {
                    SelectedZahlungsbedingung = Parent.SelectedZahlungsbedingungUw;
                }

                IsChecked = SelectedZahlungsbedingung != null;
            }
        }

        /// <summary>
        /// Needs a stored payment term ID that is also present in the parent's list. A missing ID
        /// throws at the .Value access, and a missing list entry throws when ZahlungszielArt is
        /// read. The invoice date is today.
        /// </summary>
        public Rechnungen CreateRechnung()
        {
            Rechnungen NewRechnung = new Rechnungen
            {
                Art = (int)RechnungArten.Rechnung,
                DatumRe = DateTime.Now.Date,
                DruckStatus = (int)RechnungDruckStatus.NochNichtGedruckt,
                Status = (int)RechnungStatus.OK,
                Kalkulationsmodus = (Int32)Parent.CalcMode,
                KreditorAdresseID = Parent.KreditorAdresseID,
                SteuerNr = Parent.SteuerNr,
                MandantID = IdentityManager.ClientId,
                UStIdNr = Parent.UStIdNr,
                ZahlStatus = (Int32)RechnungZahlStatus.Offen,
                Versandart = (Int32)this.Parent.Versandart,
                LsKonto = this.Bankkonto,
                ZahlungsbedingungID = this._ZahlungsbedingungenID!.Value,
                DebitorNr = this.DebitorNr,
                FirmaID = this.FirmaID,
                PersonID = this.PersonID,
                Firmenname = this.Firmenname,
                Personname = this.Personname,
                Anschrift = this.Anschrift,
                Titel = this.RechnungsTitel,
                Rechnungstext = this.RechnungsText,
                Fußtext = this.RechnungsFußText,
            };

            if(App.ClientDbSettings.CashRechnungVerarbeitenErstelltPDF)
            {
                NewRechnung.SchnittstellenArt = (Int32)RechnungenSchnittstellenArt.PDFErstelltImGUI;
            }

            // The PDF flag is set first, then XRechnung or ZUGFeRD is OR-ed in. XRechnung takes
            // precedence when both settings are on.
            if(App.ClientDbSettings.GenerateXRechnungInvoices)
            {
                NewRechnung.SchnittstellenArt |= (Int32)RechnungenSchnittstellenArt.XRechnung;
            }
            else if(App.ClientDbSettings.GenerateZugferdInvoices)
            {
                NewRechnung.SchnittstellenArt |= (Int32)RechnungenSchnittstellenArt.ZUGFeRD;
            }

            RechnungenZahlungsbedingungen Zahlungsbedingung = SelectedZahlungsbedingung!;

            // Example for an invoice on the 15th of month 5: 0 gives the 1st of month 6, 1 gives
            // the last day of month 5, and 2 with 14 days gives the 29th. Month 12 rolls into
            // month 1 of the next year. Null days in case 2 mean the invoice date itself. Other
            // values leave Fälligkeitsdatum unset.
            switch (Zahlungsbedingung.ZahlungszielArt)
            {
                case 0:
                    NewRechnung.Fälligkeitsdatum = new DateTime(NewRechnung.DatumRe!.Value.Month == 12 ? NewRechnung.DatumRe!.Value.Year + 1 : NewRechnung.DatumRe!.Value.Year, NewRechnung.DatumRe!.Value.Month == 12 ? 1 : NewRechnung.DatumRe!.Value.Month + 1, 1);
                    break;
                case 1:
                    NewRechnung.Fälligkeitsdatum = new DateTime(NewRechnung.DatumRe!.Value.Month == 12 ? NewRechnung.DatumRe!.Value.Year + 1 : NewRechnung.DatumRe!.Value.Year, NewRechnung.DatumRe!.Value.Month == 12 ? 1 : NewRechnung.DatumRe!.Value.Month + 1, 1).AddDays(-1);
                    break;
                case 2:
                    NewRechnung.Fälligkeitsdatum = NewRechnung.DatumRe!.Value.AddDays(Zahlungsbedingung.ZahlungszielTage != null ? Zahlungsbedingung.ZahlungszielTage!.Value : 0);
                    break;
            }

            return NewRechnung;
        }

        #endregion

        #region private

        /// <summary>
        /// Tells ViewModelBase that this view model opts out of change tracking; what that turns
        /// off is decided in the base class.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region public static

        /// <summary>
        /// One bank account entry for selection. IsPrimär is set from bit 1 of the account's
        /// NutzungsartID.
        /// </summary>
        public class Bankverbindung
        {
            public string Bezeichnung { get; set; }
            public BankkontoType Konto { get; set; }
            public Boolean IsPrimär { get; set; }
        }

        #endregion
    }
}
