/*
 * Lists the membership fees whose period starts inside the view model's Period, calculates new
 * fees, soft-deletes selected ones and turns selected fees into invoices. Loading runs through the
 * base page's hooks: LoadDataAsyncBegin clears the lists, LoadDataAsync reads fee types and fees
 * and hands them on through PartialdataLoaded, LoadDataAsyncPartial wraps them in view models, and
 * LoadDataAsyncComplete clears the busy state. EditCommand is dispatched on a string parameter.
 * "WORK" opens EditWindow, whose OK handler runs a checking pass and then a real calculation pass
 * in the background. "FAKTURA" builds invoices in VorlagenAusführen on its own data context, then
 * marks the fees and saves the page's context. The page's db is shared by loading, saving and
 * calculation under dbLock, and a Period change reloads the data while the page is loaded.
 */
namespace Priletra.life;

using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.Identity;
using Priletra.life.Resources;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Microsoft.EntityFrameworkCore;
using static Priletra.life.BeiträgeViewModel;

public partial class BeiträgePage : BasePage, System.Windows.Markup.IComponentConnector
{
    /// <summary>
    /// Ignores both arguments and always returns SelbstSachbearbeiter, the same value as the
    /// instance override below, so static and instance lookups agree.
    /// </summary>
    public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
    {
        return PageRightZuständigkeitart.SelbstSachbearbeiter;
    }

    /// <summary>
    /// Ignores ChangeRights; the result matches the static overload for any input.
    /// </summary>
    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
        return PageRightZuständigkeitart.SelbstSachbearbeiter;
    }

    /// <summary>
    /// Static, so every page instance shares the same command objects; EditCommand's parameter
    /// string selects the action in EditCommandExecuted.
    /// </summary>
    public static RoutedCommand OkCommand = new();
    public static RoutedCommand EditCommand = new();
    public static RoutedCommand ShowCommand = new();
    /// <summary>
    /// Taken from the page resources in the constructor and also passed as the argument to the
    /// background calculation, so UI and worker use the same instance.
    /// </summary>
    private readonly BeiträgeViewModel ViewModel;

    public BeiträgePage()
    {
        // Must run first: EditWindow and the "ViewModel" resource only exist after the markup is
        // loaded.
        InitializeComponent();

        this.EditWindow.OkButtonClicked += EditWindow_OkButtonClicked;
        this.EditWindow.CloseButtonClicked += EditWindow_CloseButtonClicked;
        // The PropertyChanged subscription is tied to Loaded/Unloaded, so an unloaded page stops
        // reloading on Period changes and is not kept referenced by the view model.
        Loaded += BeiträgePage_Loaded;
        Unloaded += BeiträgePage_Unloaded;

        // WPF's FindResource throws if no resource with this key is found, so construction fails
        // rather than leaving ViewModel null.
        ViewModel = (BeiträgeViewModel)FindResource("ViewModel");
        // Hands this page to the view model before any command or load hook can use it.
        ViewModel.SetParentPage(this);
    }

    private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
    }

    private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
    }

    private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // A missing parameter becomes "EDIT", which matches no case below, so the command then
        // does nothing.
        var Action = e.Parameter == null ? "EDIT" : e.Parameter.ToString();
        switch (Action)
        {
            case "WORK":
                // Defaults the billing period to the currently shown period only when none exists
                // yet, so an earlier choice survives reopening the dialog.
                if (ViewModel.Abrechnungszeitraum == null)
                    ViewModel.Abrechnungszeitraum = new ZeitraumType(ViewModel.Period.Start, ViewModel.Period.End);
                // Raises a change notification for UseableBeitragsstruktur so its bindings are
                // re-read before the dialog appears.
                ViewModel.Changed("UseableBeitragsstruktur");
                // New mode is the condition EditWindow_OkButtonClicked checks before it validates
                // and starts a calculation.
                EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.New);
                break;
            case "GOTO":
                MainModule.NavigateTo(typeof(BeitragsstrukturPage), null, "Beitragsstrukur", false);
                break;
            case "DEL":
                // Nothing happens with an empty selection; the confirmation defaults to No.
                int Count = ViewModel.SelectedItems.Count;
                if (Count > 0 && Msg.Show("Löschen bestätigen", "Beiträge löschen", $"Möchten Sie die {Count} gewählten Beiträge wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
                {
                    // Enumerates a copy because items are removed from ViewModel.Beiträge inside
                    // the loop.
                    foreach (var item in ViewModel.SelectedItems.ToList())
                    {
                        // Billed fees are never deleted; OK moves on to the next item, Cancel
                        // leaves the loop, but items already flagged before it are still saved
                        // below.
                        if (item.Status == MitgliedsbeiträgeStatus.Sollstellung)
                        {
                            if (Msg.Show("Löschen", "Löschen nicht möglich", $"Der Beitrag ID:{item.DbEntryBeitrag.ID} kann nicht gelöscht werden, da er sich in einem nicht-löschbaren Status befindet.", MsgButtons.OKCancel, MsgIcons.Question, MsgResult.Cancel) == MsgResult.Cancel)
                                break;
                        }
                        else
                        {
                            // A soft delete: the entity is flagged with time and user acronym and
                            // stays in the data; only the row is taken out of the view model's
                            // list.
                            item.DbEntryBeitrag.TechDaten.Geloescht = true;
                            item.DbEntryBeitrag.TechDaten.GeloeschtDatum = DateTime.Now;
                            item.DbEntryBeitrag.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                            ViewModel.Beiträge.Remove(item);
                        }
                    }
                    // Runs even if every item was skipped or the loop was cancelled, persisting
                    // whatever flags were set.
                    SavePage();
                }
                break;
            case "FAKTURA":
                int Count_F = ViewModel.SelectedItems.Count;
                // Empty selection or a No answer does nothing; the message warns that billed fees
                // can't be changed afterwards.
                if (Count_F > 0 && Msg.Show("Sollstellung bestätigen", "Sollstellung", $"Möchten Sie für die {Count_F} gewählten Beiträge jetzt Beitragsrechnungen erstellen?<br/>Anschließend können diese Beiträge nicht mehr geändert werden.", MsgButtons.YesNo, MsgIcons.Exclamation, MsgResult.No) == MsgResult.Yes)
                {
                    // Collects the underlying entities, not the row view models, so the background
                    // method gets plain data objects.
                    var Beitragsliste = new List<data.EntityClasses.Mitgliedsbeiträge>();
                    //Zunächst alle relevanten Beiträge überprüfen, ob in des Status gewechselt werden kann
                    foreach (var item in ViewModel.SelectedItems.ToArray())
                    {
                        if (item.Status == MitgliedsbeiträgeStatus.Sollstellung)
                        {
                            // Ignore skips this fee, Retry falls out of the switch so the fee is
                            // billed again, Cancel returns from the handler before anything is
                            // started; any other result also falls through to Add.
                            switch (Msg.Show("Löschen", "Rechnungsstellung nicht möglich", $"Der Beitrag ID:{item.DbEntryBeitrag.ID} kann nicht berechnet werden, da für diesen bereits eine Beitragsrechnung erstellt wurde.", new MsgCustomButtons { MsgButtons = MsgButtons.AbortRetryIgnore, Button1Content = "Neue Rechnung", Button2Content = "Überspringen", Button3Content = "Abbruch" }, MsgIcons.Exclamation, MsgResult.Cancel))
                            {
                                case MsgResult.Ignore: continue;
                                case MsgResult.Retry: break;
                                case MsgResult.Cancel: return;
                            }//If we get here, the choice is to do it again
                        }
                        Beitragsliste.Add(item.DbEntryBeitrag);
                    }
                    // Busy is set before the background work; both branches of the completion
                    // callback clear it.
                    ViewModel.SetBusy("Bitte warten...");
                    // The first delegate gets the object[] argument below; the callback treats an
                    // Exception result as failure and anything else as the invoice count.
                    ThreadHelper.BeginAsyncThenDispatcher
                    (
                        (Argument) => VorlagenAusführen(Argument),
                        (Result) =>
                        {
                            // VorlagenAusführen saves only at its very end, so after a failure no
                            // invoice is stored and the fees keep their status.
                            if (Result is Exception)
                            {
                                ViewModel.ClearBusy();
                                Msg.Show(Strings.TopError, "Fehler bei der Ausführung", $"Es ist ein Fehler bei der Sollstellung der Beiträge aufgetreten.<br />Der folgende Fehlertext oder die Fehleranalyse geben evtl. Aufschluss über die Fehlerursache:<br /><br />{((Exception)Result).Message}<br /><br />Es wurden keine Rechnungen gespeichert.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK, (Exception)Result);
                                return;
                            }
                            else
                            {
                                Log.Info("Sollstellung beendet.");

                                // Statuses change only after a successful run; SavePage then
                                // persists them through the page's save path.
                                foreach (var Beitrag in Beitragsliste)
                                    Beitrag.Status = (int)MitgliedsbeiträgeStatus.Sollstellung;
                                SavePage();
                                ViewModel.ClearBusy();
                                // The count only includes invoices with a non-zero gross total, so
                                // it can be smaller than the number of selected fees, although
                                // every fee in Beitragsliste was marked as billed.
                                Msg.Show("Sollstellung", "Ausführung beendet", $"Es wurden {(int)Result} Rechnungen aus den Beiträgen generiert.<br/><br/>Im Programmbereich FINANZEN{'→'}Rechnungsschreibung können Sie die Rechnungen einsehen, ändern und verarbeiten.", MsgButtons.OK, MsgIcons.Information, MsgResult.None);
                            }
                        },
                        new object[] { Beitragsliste }
                    );
                }
                break;
        }
    }

    /// <summary>
    /// Builds one invoice per fee on its own data context and saves them all with one SaveChanges
    /// at the end, returning the number added. Argument must be an object[] whose first element is
    /// the fee sequence. Any exception before SaveChanges (missing fiscal year, address, tax type,
    /// payment terms or SEPA data) ends the whole run with nothing stored.
    /// </summary>
    public object VorlagenAusführen(object Argument)
    {
        // Any other argument shape fails here with an InvalidCastException.
        var Beitragsliste = (IEnumerable<data.EntityClasses.Mitgliedsbeiträge>)((object[])Argument)[0]; //wir können nicht an Memberfunktionen weiterreichen
        // One invoice date for all invoices of the run; now is date-only for the fiscal year range
        // check.
        var Rechnungsdatum = DateTime.Now;
        var Counter = 0; int result = 0;
        var now = DateTime.Now.Date;
        // Works on a separate context, independent of the page's db and dbLock, and disposes it
        // when the block ends.
        using (var db = ConnectionManager.NewDataContext("VorlagenAusführen"))
        {
            //Wir brauchen das aktuelle Geschäftsjahr:
            if (db.Wirtschaftsjahre.Where(x => x.Zeitraum.Von <= now && x.Zeitraum.Bis >= now).FirstOrDefault() == null)
                throw new Exception($"Wirtschaftsjahr nicht vorhanden. Sie haben kein aktuelles Wirtschaftsjahr konfiguriert. Öffnen Sie \"Konten und Kostenstellen\" und fügen Sie ein Wirtschaftsjahr hinzu, das den {now:d} enthält, oder führen Sie einen Jahreswechsel durch.");

            // Only used for the "(n/total)" progress text.
            var BeiträgeCount = Beitragsliste.Count();
            var zahlungsbedingung = db.RechnungenZahlungsbedingungen.Where(y => !y.TechDaten.Geloescht).ToArray();
            // First throws if the client has no undeleted correspondence address; its ID becomes
            // KreditorAdresseID on every invoice.
            var IdVerwaltung = db.FirmenAdressen.Where(y => y.FirmaId == IdentityManager.ClientId && !y.TechDaten.Geloescht && y.IstKorrespondenzanschrift).First().ID;
            var rechnungskonfig = db.Rechnungskonfig.Where(k => k.MandantID == IdentityManager.ClientId && k.Rechnungsart == (int)RechnungArten.Rechnung && !k.TechDaten.Geloescht).ToArray();
            // DefaultIfEmpty plus SingleOrDefault: no matching config row yields
            // "Beitragsrechnung", one row yields its value, two or more rows of this kind throw.
            var RechnungstextVorlage = rechnungskonfig.Where(st => st.KonfigArt == (int)RechnungKonfigArten.StandardTitel).Select(st => st.Wert).DefaultIfEmpty("Beitragsrechnung").SingleOrDefault();
            // Same rule with an empty default; this StandardText value goes into Rechnungstext.
            var RechnungsFusstext = rechnungskonfig.Where(st => st.KonfigArt == (int)RechnungKonfigArten.StandardText).Select(st => st.Wert).DefaultIfEmpty("").SingleOrDefault();
            // Same rule; the StandardFußtext value goes into Fußtext.
            var ReParams_optionalerText = rechnungskonfig.Where(st => st.KonfigArt == (int)RechnungKonfigArten.StandardFußtext).Select(st => st.Wert).DefaultIfEmpty("").SingleOrDefault();
            // The first undeleted zero-rate tax type is applied to every position; First throws if
            // none exists.
            var Steuer = db.Steuerarten.Where(y => y.Satz == 0 && !y.TechDaten.Geloescht).First();
            foreach (var Beitrag in Beitragsliste.ToArray())
            {
                // Single throws if the membership is missing or duplicated.
                var Mitgliedschaft = db.Mitgliedschaften.Single(y => y.ID == Beitrag.MitgliedschaftID);
                string msg = "";
                //Debitornummer besteht aus 40000 + Mitgliedschaft Id
                int DebitorNr = 40000 + Mitgliedschaft.ID;
                ++Counter;
                // Posted at idle priority; the lambda reads Counter when the dispatcher runs it,
                // not when it is queued.
                Dispatcher.BeginInvoke(() => ViewModel.BusyContent = $"Rechnungserstellung für Debitor #{DebitorNr} ({Counter}/{BeiträgeCount})...", System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                // Marks a separate cost bearer. Payer precedence is cost-bearing firm, then
                // cost-bearing person, then member firm, then member person.
                bool zahlendeBesteht = false;
                string rechnungskopf_Personenzusatz = string.Empty;
                data.EntityClasses.CommonEntityBase Zahler = null;
                // A membership without payment terms aborts the whole invoice run.
                if (Mitgliedschaft.Zahlungsbedingung == null) throw new ArgumentException($"Bei der Mitgliedschaft Id {Mitgliedschaft.ID} ({msg}) wurde keine Zahlungsbedingung angegeben.");
                data.ValueTypeClasses.FirmennameType? Name1 = null;
                data.ValueTypeClasses.NameType? Name2 = null;
                //Den zahlen wir den Beitrag: 
                if (Mitgliedschaft.KostenträgerFirmaID != null) //ist der Kosten tragende ein Unternehmen?
                {
                    db.LoadProperty(Mitgliedschaft, y => y.KostenträgerFirma); //dann laden wir es
                    Zahler = Mitgliedschaft.KostenträgerFirma;
                    Name1 = ((data.EntityClasses.FirmenBase)Zahler).Firmenname;
                    Name2 = ((data.EntityClasses.FirmenBase)Zahler).Name;
                    zahlendeBesteht = true; //wir merken, dass es einen abweichenden "Zahler" gibt
                }
                else if (Mitgliedschaft.KostenträgerPersonID != null)
                {
                    db.LoadProperty(Mitgliedschaft, y => y.KostenträgerPerson);
                    Zahler = Mitgliedschaft.KostenträgerPerson;
                    Name1 = null;
                    Name2 = ((data.EntityClasses.PersonenBase)Zahler).Name;
                    zahlendeBesteht = true;
                }
                //Wenn auch firma geladen werden muss, müssen wir dies auf jeden Fall tun (siehe Rechnungsbetreff)
                if (Mitgliedschaft.MitgliedFirmaID != null)
                {
                    // The member firm is loaded even when someone else pays, because its name is
                    // then needed for the extra text position.
                    db.LoadProperty(Mitgliedschaft, y => y.MitgliedFirma);
                    //und wenn der Kostenträger nicht schon ein Unternehmen ist, nehmen wir die Firma als Besteller
                    if (!zahlendeBesteht)
                    {
                        Zahler = Mitgliedschaft.MitgliedFirma;
                        Name1 = ((data.EntityClasses.FirmenBase)Zahler).Firmenname;
                        Name2 = ((data.EntityClasses.FirmenBase)Zahler).Name;
                    }
                    else //oder wir merken uns den Zusatztext für den Rechnungsbetreff
                    {
                        // With a separate payer, the first line of the member firm's name becomes
                        // the text position placed before the fee position.
                        rechnungskopf_Personenzusatz = "Für das Mitglied " + Mitgliedschaft.MitgliedFirma.Firmenname.Name1;
                    }
                }
                else //falls kein Firmenmitglied...
                {
                    // Without a member firm the member person is loaded; if a cost bearer pays,
                    // the person's name in salutation-first-last form becomes the text position.
                    db.LoadProperty(Mitgliedschaft, y => y.MitgliedPerson);
                    if (!zahlendeBesteht) //und auch kein Zahler vorhanden ist, ist das Mitglied selbst der Rechnungsempfänger
                    {
                        Zahler = Mitgliedschaft.MitgliedPerson;
                        Name2 = ((data.EntityClasses.PersonenBase)Zahler).Name;
                    }
                    else //Sonst setzen wir das einfach als Zusatzinfo nach Rechnungsbetreff
                    {
                        rechnungskopf_Personenzusatz = "Für das Mitglied " + Mitgliedschaft.MitgliedPerson.Name.ToString(data.ValueTypeClasses.NameType.NameFormat.AnredeVornameNachname);
                    }
                }

                //RechnungAdresse ermitteln.
                var Id = (Zahler as data.EntityClasses.Kontakte)?.ID;
                // The address source is chosen by the payer's runtime type: Kontakte and Mandanten
                // use firm addresses, anything else is treated as a person. Single throws unless
                // exactly one undeleted correspondence address exists; the bank account is the
                // first undeleted one or null.
                data.EntityClasses.AdressenBase? Anschrift;
                data.EntityClasses.Bankverbindungen? bv;
                if ((Zahler as data.EntityClasses.Kontakte) != null)
                {
                    Anschrift = db.FirmenAdressen.Single(y => y.FirmaId == Id && y.TechDaten.Geloescht == false && y.IstKorrespondenzanschrift == true);
                    bv = db.Bankverbindungen.Where(y => y.TechDaten.Geloescht == false && y.FirmaID == (int?)Id).FirstOrDefault();
                }
                else if ((Zahler as Mandanten) != null)
                {
                    Id = (Zahler as Mandanten)?.ID;
                    Anschrift = db.FirmenAdressen.Single(y => y.FirmaId == Id && y.TechDaten.Geloescht == false && y.IstKorrespondenzanschrift == true);
                    bv = db.Bankverbindungen.Where(y => y.TechDaten.Geloescht == false && y.FirmaID == (int?)Id).FirstOrDefault();
                }
                else
                {
                    Id = (Zahler as PersonenBase)?.ID;
                    Anschrift = db.PersonenAdressen.Single(y => y.PersonID == Id && y.TechDaten.Geloescht == false && y.IstKorrespondenzanschrift == true);
                    bv = db.Bankverbindungen.Where(y => y.TechDaten.Geloescht == false && y.PersonID == (int?)Id).FirstOrDefault();
                }

                //Wir brauchen auf Lastschrift eine Bankverbindung
                if (Mitgliedschaft.Zahlungsbedingung.Zahlungsweise == (int)Zahlarten.Lastschrift && bv == null)
                    throw new ArgumentException($"Bei der Mitgliedschaft Id {Mitgliedschaft.ID} ({msg}) wurde als Zahlungsbedingung Lastschrift angegeben, jedoch wurde kein Konto hinterlegt.");
                // Without a bank account an empty BankkontoType is used, so LsKonto is never null
                // and the SEPA check reads default values.
                var bk = bv != null ? bv.Konto : new BankkontoType();
                //SEPA-Daten müssen wir auch in Ordnung bringen: 
                if (Mitgliedschaft.Zahlungsbedingung.Zahlungsweise == (int)Zahlarten.Lastschrift && bk.SepaLastschriftmandat)
                {
                    string Fehlertext = null;
                    if (!bk.SepaLastschriftmandatDatum.HasValue)
                        Fehlertext = "Das Datum des SEPA-Mandats fehlt.";
                    else if (bk.SepaLastschriftmandatDatum.Value > DateTime.Now.Date.AddDays(1).AddMilliseconds(-1))
                        Fehlertext = $"Das SEPA-Mandant ist bereits am {bk.SepaLastschriftmandatDatum} abgelaufen.";
                    else if (bk.Ausführungsmodalität == null)
                        Fehlertext = "Es liegt ein SEPA-Mandant vor, jedoch fehlt die Ausführungsmodalität.";
                    else if (bk.Mandatsart == null)
                        Fehlertext = "Es liegt ein SEPA-Mandant vor, jedoch fehlt die Mandatsart.";
                    if (Fehlertext != null)
                        throw new ArgumentException(
                            $"Bei der Mitgliedschaft Id {Mitgliedschaft.ID} ({msg}) wurde als Zahlungsbedingung Lastschrift mit SEPA-Mandat angegeben. Es liegt jedoch folgender Fehler vor: {Fehlertext}"
                        );
                }

                //Der normale Mitgliedsbeitrag ist immer die Position 1
                var Beitragsart = db.Beiträge.Single(y => y.ID == Beitrag.BeitragsartID);
                var ReParams_Betreff = RechnungstextVorlage;
                // Running position number: 1 when the fee position comes first, 2 when a text
                // position precedes it.
                var Reparams_Rechnungsnummer = 1;
                // Firmenname and Personname fall back to empty values when the payer is not a firm
                // or a person; KontextId and KontextArt tie the invoice to the membership.
                var Rechnung = new Rechnungen
                {
                    Anschrift = Anschrift.Anschrift,
                    MandantID = IdentityManager.ClientId,
                    DatumRe = Rechnungsdatum,
                    Leistungszeitraum = Beitrag.Zeitraum,
                    Art = (int)RechnungArten.Rechnung,
                    LsKonto = bk,
                    DebitorNr = DebitorNr,
                    Firmenname = Name1 ?? new(),
                    KreditorAdresseID = IdVerwaltung,
                    Personname = Name2 ?? new NameType(),
                    PersonID = (Zahler as PersonenBase)?.ID,
                    FirmaID = (Zahler as FirmenBase)?.ID,
                    Rechnungstext = RechnungsFusstext, 
                    Status = (int)RechnungStatus.Progress,
                    Titel = ReParams_Betreff,
                    //Da die Bedingungen schon vor dem Speichern berechnet wurden, ist dies bereits gersetzt:
                    ZahlungsbedingungID = Mitgliedschaft.ZahlungsbedingungID.Value,
                    Fußtext = ReParams_optionalerText,
                    Versandart = (int)RechnungVersandarten.eMail, //E-Mail (PDF) per Vorgabe
                    KontextId = Mitgliedschaft.ID,
                    KontextArt = (int)RechnungKontext.Mitgliedschaft
                };
                // Only with a separate payer; the text position has no price and shifts the fee
                // position to number 2.
                if (zahlendeBesteht) //Der Rechnungskopf-Zusatz, vor den persönlichen Betreff
                {
                    var Position = new Rechnungspositionen
                    {
                        Art = (int)RechnungspositionArten.Textposition,
                        Bezeichnung = rechnungskopf_Personenzusatz
                    };
                    Rechnung.Positionen.Add(Position);
                    ++Reparams_Rechnungsnummer;

                }
                // Splits the remarks at the first platform newline: "Beitrag", newline, "Teil A",
                // newline, "Teil B" gives text1 "Beitrag" and text2 "Teil A", newline, "Teil B";
                // without a newline everything is text1.
                int at = Beitrag.Bemerkungen.IndexOf(Environment.NewLine, StringComparison.Ordinal);
                string text1 = at == -1 ? Beitrag.Bemerkungen : Beitrag.Bemerkungen.Substring(0, at);
                string text2 = at == -1 ? "" : Beitrag.Bemerkungen.Substring(at + Environment.NewLine.Length);
                // The single priced position: quantity 1, price equal to the fee amount, account
                // and booking key from the fee type, and the zero tax rate.
                Rechnungspositionen Position1 = //Beitragsberechnung wird pro Mitglied hier erstellt
                     new Rechnungspositionen
                     {
                         Anzahl = 1,
                         Art = (int)RechnungspositionArten.Manuell,
                         Bezeichnung = text1,
                         Einheit = "",
                         Einzelpreis = Beitrag.Betrag, //ggf. aliquot berechnet
                         Konto = Beitragsart.Konto, //Buchungskonto aus der Beitragsart
                         Buchungsschlüssel = Beitragsart.Buchungsschlüssel,
                         MwSt = Steuer.Satz,
                         Reihenfolge = Reparams_Rechnungsnummer,
                         PositionsNr = Reparams_Rechnungsnummer,
                         SteuerartID = Steuer.ID,
                         Positionstext = text2,
                         Preis = Beitrag.Betrag,  //ggf. aliquot berechnet
                         KontextId = Mitgliedschaft.ID,
                         KontextArt = (int)RechnungKontext.Mitgliedschaft
                     };
                Rechnung.Positionen.Add(Position1);

                ++Reparams_Rechnungsnummer;
                // Totals are recomputed from the positions; only Manuell and Zwischensumme
                // positions count, so the text position adds nothing.
                double Netto = 0; double Brutto = 0;     //Gesamtsumme der Rechnung
                foreach (var RechnungPosition in Rechnung.Positionen.Where(x => x.Art == (int)RechnungspositionArten.Manuell || x.Art == (int)RechnungspositionArten.Zwischensumme))
                {
                    double Anzahl = RechnungPosition.Anzahl == null ? 0 : (double)RechnungPosition.Anzahl;
                    double Rabatt = RechnungPosition.Rabatt == null ? 0 : (double)RechnungPosition.Rabatt;
                    double MwSt = RechnungPosition.MwSt == null ? 0 : (double)RechnungPosition.MwSt;
                    // Example: unit price 12.345 rounds away from zero to 12.35; with quantity 1
                    // and Rabatt 0, Preis is 12.35, and with MwSt 0 the gross is also 12.35.
                    // Rabatt and MwSt are fractions, not percentages.
                    decimal Einzelpreis = Math.Round(RechnungPosition.Einzelpreis == null ? 0 : (decimal)RechnungPosition.Einzelpreis, 2, MidpointRounding.AwayFromZero);
                    double Preis = Math.Round(Anzahl * (double)Einzelpreis * (1 - Rabatt), 2, MidpointRounding.AwayFromZero);
                    // Overwrites the position's Preis with the rounded value so it matches the
                    // totals.
                    RechnungPosition.Preis = (decimal)Preis;

                    Netto += Preis;
                    // Gross is rounded per position and then summed, so the total equals the sum
                    // of the rounded position amounts.
                    Brutto += Math.Round(Preis * (1 + MwSt), 2, MidpointRounding.AwayFromZero);  //Das ist der Nettobetrag der Rechnung mit allen MWSt-Anteilen rundungskorrekt addiert
                }
                Rechnung.GesamtbetragBrutto = (decimal)Brutto;  //Rundung bereits oben erfolgt
                Rechnung.GesamtbetragNetto = (decimal)Netto;
                // A fee with amount 0 gives gross 0: no invoice is added and result is not
                // increased, yet the caller still marks that fee as billed.
                if (Brutto != 0)
                {
                    result++;
                    db.Rechnungen.Add(Rechnung);
                }
            }
            Dispatcher.BeginInvoke(() => ViewModel.BusyContent = $"Rechnungen werden gespeichert...", System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            // One save for all invoices; if it throws, none is stored and the exception reaches
            // the caller's callback.
            db.SaveChanges();
        }
        return result;
    }

    private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Enabled as soon as the view model exists, independent of selection; DEL and FAKTURA
        // check the selection themselves.
        e.CanExecute = ViewModel != null;
    }

    private void ShowCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
    }

    private void ShowCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Disabled while the edit window is in edit mode.
        e.CanExecute = ViewModel != null && !EditWindow.InEditMode;
    }

    /// <summary>
    /// Each parameter string matches a case in EditCommandExecuted.
    /// </summary>
    protected override void ActivateActionMenu()
    {
        AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.Exit_25x25);
        AddMenuItem(EditCommand, "WORK", "Neue Beiträge ermitteln", Icons.Flow_25x25, true);
        AddMenuItem(EditCommand, "DEL", "Ausgewählte Beiträge löschen", Icons.Delete_25x25, false, IconColors.Red);
        AddMenuItem(EditCommand, "FAKTURA", "Beitragsrechnungen erstellen", Icons.Payment_25x25, true);
        AddMenuItem(EditCommand, "GOTO", "Beitragsstruktur konfigurieren", Icons.Connection_25x25, true, IconColors.Yellow);
    }

    /// <summary>
    /// Clears both lists before loading so rows from a previous period don't mix with the new ones.
    /// </summary>
    protected override bool LoadDataAsyncBegin(object? Argument)
    {
        ViewModel.SetBusy("Beiträge werden abgerufen...");
        ViewModel.Beiträge.Clear();
        ViewModel.Beitragsstruktur.Clear();
        return true;
    }

    /// <summary>
    /// Always returns null; all data reaches the UI through PartialdataLoaded. Every db access
    /// happens under dbLock because the same context is used by saving and by the calculation.
    /// </summary>
    protected override object? LoadDataAsync(System.ComponentModel.BackgroundWorker? worker, object? Argument, ref bool Close)
    {
        // Without a period, or when Close is already set, nothing is loaded.
        if (ViewModel.Period == null || Close) return null;

        RenewContext(worker);
        // Loading requires a client with club data; otherwise the error reaches
        // LoadDataAsyncComplete.
        if (MainModule.ActMandant.Vereinsdaten == null || !MainModule.ActMandant.Vereinsdaten.Any())
            throw new Exception("Der aktuelle Mandant ist kein Verein oder es wurden keine Vereinsdaten erfasst.");

        DateTime? Von = ViewModel.Period.Start;
        DateTime? Bis = ViewModel.Period.End;

        lock (dbLock)
        {
            var beiträgearten = db.Beiträge.Where(y => y.TechDaten.Geloescht == false).OrderBy(y => y.ID).ToArray();
            // Fee types go over as one array under key 1 and are handled in LoadDataAsyncPartial.
            this.PartialdataLoaded(beiträgearten, 1);
        }
        // Take doubles before each query: 200, 400, 800, then 1600 and stays there. With 300 fees
        // the first page returns 200 (equal to Take, so it continues, cin 200), the second returns
        // 100 of 400, and the loop stops.
        int Take = 100; int itemcount = 0; int cin = 0;
        List<int> BeitragsartenIDs = new List<int>();
        List<int> MitgliedschaftIDs = new List<int>();
        List<int> PersonenIDs = new List<int>();
        List<int> FirmenIDs = new List<int>();
        List<int> ZahlunsgbedingungIDs = new List<int>();
        IEnumerable<data.EntityClasses.Mitgliedsbeiträge> Beiträge;
        do
        {
            if (Take < 1000) Take *= 2;
            // Undeleted fees whose period start lies between Von and Bis, newest ID first,
            // skipping the cin rows already read.
            lock (dbLock)
                Beiträge = db.Mitgliedsbeiträge
                    .Where(y => y.TechDaten.Geloescht == false && y.Beitragszeitraum.Von.Value >= Von == true && y.Beitragszeitraum.Von.Value <= Bis == true)
                    .OrderByDescending(y => y.ID)
                    .Skip(cin).Take(Take).ToArray();
            foreach (var Beitrag in Beiträge)
            {
                // Cancellation is checked per fee; rows already passed on stay in the list.
                if (worker.CancellationPending) return null;
                // Each fee goes over singly under key 0.
                this.PartialdataLoaded(Beitrag, 0);
                // The ID lists are kept duplicate-free with Contains checks.
                if (!BeitragsartenIDs.Contains(Beitrag.BeitragsartID))
                    BeitragsartenIDs.Add(Beitrag.BeitragsartID);
                if (!MitgliedschaftIDs.Contains(Beitrag.MitgliedschaftID))
                    MitgliedschaftIDs.Add(Beitrag.MitgliedschaftID);
                if (Beitrag.SollstellungPersonID.HasValue)
                {
                    if (!PersonenIDs.Contains(Beitrag.SollstellungPersonID.Value))
                        PersonenIDs.Add(Beitrag.SollstellungPersonID.Value);
                }
                if (Beitrag.SollstellungFirmaID.HasValue)
                {
                    if (!FirmenIDs.Contains((int)Beitrag.SollstellungFirmaID.Value))
                        FirmenIDs.Add(Beitrag.SollstellungFirmaID.Value);
                }
            }
            itemcount = Beiträge.Count();
            // The loop ends on the first page shorter than Take, including an empty one.
            cin += itemcount;
        } while (itemcount == Take);

        lock(dbLock)
        {
            if(worker.CancellationPending) return null;

            // The memberships add member person and firm IDs and payment term IDs to the lists
            // collected from the fees.
            var Mitgliedschaften = db.Mitgliedschaften.Where(y => MitgliedschaftIDs.Contains(y.ID)).ToArray();
            foreach (var Mitgliedschaft in Mitgliedschaften)
            {
                if (Mitgliedschaft.MitgliedPersonID.HasValue)
                {
                    if (!PersonenIDs.Contains(Mitgliedschaft.MitgliedPersonID.Value))
                        PersonenIDs.Add(Mitgliedschaft.MitgliedPersonID.Value);
                }
                if (Mitgliedschaft.MitgliedFirmaID.HasValue)
                {
                    if (!FirmenIDs.Contains((int)Mitgliedschaft.MitgliedFirmaID.Value))
                        FirmenIDs.Add(Mitgliedschaft.MitgliedFirmaID.Value);
                }
                if (Mitgliedschaft.ZahlungsbedingungID.HasValue)
                {
                    if (!ZahlunsgbedingungIDs.Contains(Mitgliedschaft.ZahlungsbedingungID.Value))
                        ZahlunsgbedingungIDs.Add(Mitgliedschaft.ZahlungsbedingungID.Value);
                }
            }
        }
        // Each of the following lookups takes the lock separately and checks for cancellation
        // first.
        lock (dbLock)
        {
            if (worker.CancellationPending) return null;

            var Beitragsarten = db.Beiträge.Where(y => BeitragsartenIDs.Contains(y.ID)).ToArray();
        }
        lock (dbLock)
        {
            if (worker.CancellationPending) return null;

            var zahlungsbedingung = db.RechnungenZahlungsbedingungen.Where(y => ZahlunsgbedingungIDs.Contains(y.ID)).ToArray();
        }
        lock (dbLock)
        {
            if (worker.CancellationPending) return null;

            var Personenliste = db.PersonenBase.Where(y => PersonenIDs.Contains(y.ID)).ToArray();
        }
        lock (dbLock)
        {
            if (worker.CancellationPending) return null;

            var Firmenliste = db.FirmenBase.Where(y => FirmenIDs.Contains(y.ID)).ToArray();
        }

        return null;
    }

    /// <summary>
    /// PercentageLoaded serves as a key here: 0 carries one fee, 1 the fee-type array; any other
    /// value is ignored.
    /// </summary>
    protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker? worker, object? PartialLoadedData, int PercentageLoaded)
    {
        switch (PercentageLoaded)
        {
            case 0:
                var beitrag = (data.EntityClasses.Mitgliedsbeiträge)PartialLoadedData;
                ViewModel.Beiträge.Add(new MitgliedsbeitragViewModel(beitrag));
                break;
            case 1:
                var Beitragsarten = (data.EntityClasses.Beiträge[])PartialLoadedData;
                foreach (var beitrag1 in Beitragsarten)
                {
                    // No fee type starts selected; the OK handler refuses to calculate until at
                    // least one is chosen.
                    var vm = new BeitragsartViewModel(beitrag1) { IsSelected = false };
                    ViewModel.Beitragsstruktur.Add(vm);
                }
                break;
        }
    }

    /// <summary>
    /// On an error Cancel clears busy and returns true, while Retry returns false instead. A
    /// cancelled load leaves the busy state untouched; a successful one clears it and refreshes the
    /// lazily loaded fields.
    /// </summary>
    protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker? worker, object? Argument, object? LoadedData, Exception? Exception, bool Canceled)
    {
        if (Exception != null)
        {
            MsgResult msgResult = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.CancelRetry, MsgIcons.Warning, MsgResult.Cancel, Exception);
            switch (msgResult)
            {
                case MsgResult.Cancel: ViewModel.ClearBusy(); break;
                case MsgResult.Retry: return false;
            }
        }
        else if (!Canceled)
        {
            ViewModel.ClearBusy();
            ViewModel.RefreshLazyLoadedFiels();
        }
        return true;
    }

    /// <summary>
    /// Loops until a save succeeds or the user decides. With Cancel set, nothing is written and
    /// true is returned. After a failure Ignore returns true, Cancel returns false, and any other
    /// answer tries again.
    /// </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        while (true)
        {
            ViewModel.SetBusy(Strings.BusySaveData);
            try
            {
                if (!Cancel)
                {
                    // The save takes dbLock like every other access to the shared context.
                    lock (dbLock)
                        db.SaveChanges();
                }
                ViewModel.ClearBusy();
                return true;
            }
            catch (System.Exception ex)
            {
                ViewModel.ClearBusy();
                switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.Warning, MsgResult.Cancel, ex))
                {
                    case MsgResult.Ignore: return true;
                    case MsgResult.Cancel: return false;
                }
            }
        }
    }

    /// <summary>
    /// Prints the rows that pass the grid's current filter, plus a summary per fee type ordered by
    /// total amount.
    /// </summary>
    public override void Print(bool Preview, bool Design)
    {
        Dictionary<string, object> Dialogparameter = new Dictionary<string, object>();

        // Navigation paths the report provider can follow from the fee rows to fee details,
        // memberships and billed firm or person.
        var naviProps = new EntityDataProvider.NavigationProperties("Beiträge", "");
        naviProps.Add("Beitragsarten");
        var BeiträgeNavi = naviProps.Add("Beiträge").Add("DbEntryBeitrag", "Details");
        var MitgliedschaftNavi = BeiträgeNavi.Add("Mitgliedschaft");
        MitgliedschaftNavi.Add("MitgliedFirma");
        MitgliedschaftNavi.Add("MitgliedPerson");
        BeiträgeNavi.Add("SollstellungFirma");
        BeiträgeNavi.Add("SollstellungPerson");

        var data = new List<MitgliedsbeitragViewModel>();
        var Beitragsarten = new List<BeitragsartenViewModel>();
        foreach (MitgliedsbeitragViewModel Data in Grid.GetFilteredRows().ToArray())
        {
            data.Add(Data);
            // vor is a deferred query, so after the Add it finds the new entry and Single sees
            // exactly one. Example: rows A 10, A 15, B 5 give A with 2 and 25 and B with 1 and 5.
            var vor = Beitragsarten.Where(x => x.DbID == Data.DbEntryBeitrag.BeitragsartID);
            if (!vor.Any())
                Beitragsarten.Add(new BeitragsartenViewModel { DbID = Data.DbEntryBeitrag.BeitragsartID, Bezeichnung = Data.Beitragsart, Anzahl = 0, Summe = 0 });
            vor.Single().Anzahl += 1;
            vor.Single().Summe += Data.Betrag;
        }
        Beitragsarten = Beitragsarten.OrderByDescending(x => x.Summe).ToList();
        var printdata = new { PrintData = data, PrintArten = Beitragsarten };
        base.Print(PrintDocument.VereinMitgliedsbeiträge, printdata, naviProps, Dialogparameter, Preview, Design);
    }

    private void EditWindow_CloseButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
    {
        EditWindow.Close();
    }

    private void EditWindow_OkButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
    {
        // Only New mode, as set by the "WORK" action, leads to a calculation.
        if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.New)
        {
            // Von and Bis must have values; .Value throws otherwise.
            if (ViewModel.Abrechnungszeitraum.Von.Value > ViewModel.Abrechnungszeitraum.Bis.Value)
            {
                Msg.Show("Beitragsberechnung", "Falscher Zeitraum", "Das Enddatum des Abrechnungszeitraums liegt vor dem Beginndatum. Korrigieren Sie dies, bevor Sie fortfahren.", MsgButtons.OK, MsgIcons.Exclamation);
            }
            else if ((ViewModel.Abrechnungszeitraum.Von.Value.Day == MainModule.ActMandant.Vereinsdaten.First().Vereinsjahr.Von.Value.Day
                && ViewModel.Abrechnungszeitraum.Von.Value.Month == MainModule.ActMandant.Vereinsdaten.First().Vereinsjahr.Von.Value.Month
                && ViewModel.Abrechnungszeitraum.Bis.Value.Day == MainModule.ActMandant.Vereinsdaten.First().Vereinsjahr.Bis.Value.Day
                && ViewModel.Abrechnungszeitraum.Bis.Value.Month == MainModule.ActMandant.Vereinsdaten.First().Vereinsjahr.Bis.Value.Month)
                || Msg.Show("Beitragsberechnung", "Zeitraum korrekt?", $"Der gewählte Zeitraum entspricht nicht einem kompletten Vereinsjahr. Wenn Sie fortfahren, werden die Beiträge je nach Beitragsstruktur ggfs. anteilig berechnet. Auch wenn Mitglieder später eingetreten sind, sollte immer das ganze Vereinsjahr berechnet werden. Bei solchen Mitglieder wird automatisch anteilig berechnet. Wenn Sie diese Meldung ignorieren kann es sein, dass die Beiträge der Bestandsmitglieder flasch berechnet werden.", MsgButtons.OKCancel, MsgIcons.Exclamation, MsgResult.Cancel) != MsgResult.Cancel)
            {
                // At least one fee type must be selected in Beitragsstruktur.
                if (!ViewModel.Beitragsstruktur.Any(x => x.IsSelected))
                    Msg.Show("Beitragsberechnung", "Keine Beitragsart", "Sie müssen mindestens eine Beitragsart zur Berechnung auswählen, bevor Sie fortfahren.", MsgButtons.OK, MsgIcons.Exclamation);
                else
                {
                    ViewModel.SetBusy("Beiträge werden geladen...");
                    Mouse.OverrideCursor = Cursors.Wait;
                    EditWindow.Close();
                    //Immer mit Überprüfung starten
                    ViewModel.IsChecking = true;
                    // The calculation settings are saved before the period changes and the
                    // background run starts.
                    ViewModel.SaveCalcSettings();
                    // Whenever the view model reports this as a Period change,
                    // ViewModelPropertyChanged reloads the data.
                    ViewModel.Period = new DevExpress.XtraScheduler.TimeInterval(ViewModel.Abrechnungszeitraum.Von.Value, ViewModel.Abrechnungszeitraum.Bis.Value);
                    ViewModel.SetBusy("Beiträge werden überprüft...");
                    Mouse.OverrideCursor = Cursors.Wait;
                    // First pass, with IsChecking true; BeiträgeBerechnenEnded starts the second
                    // pass.
                    ThreadHelper.BeginAsyncThenDispatcher((Argument) => BeiträgeBerechnen(Argument), BeiträgeBerechnenEnded, ViewModel);
                }
            }
        }
    }

    /// <summary>
    /// Runs the view model's fee calculation on the page's context.
    /// </summary>
    private object BeiträgeBerechnen(object? Argument)
    {
        // Runs on the page's shared context, so it holds dbLock for the whole calculation;
        // Argument is the same ViewModel instance.
        lock (dbLock)
            return ((BeiträgeViewModel)Argument!).BeiträgeBerechnen(db);
    }

    /// <summary>
    /// Completion callback for both passes. Errors end the sequence with a message whose wording
    /// depends on the pass. A successful check pass clears IsChecking and starts the real pass,
    /// which calls back here again. After the real pass the result is summarised.
    /// </summary>
    private void BeiträgeBerechnenEnded(object? Result)
    {
        ViewModel.ClearBusy();
        Mouse.OverrideCursor = null;
        if (Result is Exception)
        {
            var Detailausgabe = "Die Fehleranalyse gibt evtl. Aufschluss über die Fehlerursache.";
            // Only these three exception types show their own message; any other shows the generic
            // hint and the exception is attached to the dialog.
            if (Result is ArgumentException) Detailausgabe = ((ArgumentException)Result).Message;
            else if (Result is NotImplementedException) Detailausgabe = ((NotImplementedException)Result).Message;
            else if (Result is NotSupportedException) Detailausgabe = ((NotSupportedException)Result).Message;

            if (ViewModel.IsChecking)
            {
                Msg.Show("Beitragsberechnung", "Fehler bei der Überprüfung", $"Es trat ein Fehler bei der Überprüfung der Berechnungsgrundlagen auf.<br/><br/>{Detailausgabe}<br/><br/>Es wurden keine Änderungen an den Daten vorgenommen.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.None, (Exception)Result);
            }
            else
            {
                Msg.Show("Beitragsberechnung", "Fehler bei der Berechnung", $"Es trat ein Fehler bei der Berechnung auf.<br/><br/>{Detailausgabe}<br/><br/>Es wurden ggfs. bereits neue Beiträge ermittelt. Überprüfen Sie die Tabelle und löschen Sie diese Beiträge, bevor Sie einen neuen Versuch starten.", MsgButtons.OK, MsgIcons.Warning, MsgResult.None, (Exception)Result);
            }
            return;
        }

        // A successful check starts the real calculation with the same view model.
        if (ViewModel.IsChecking)
        {
            ViewModel.SetBusy("Beiträge werden berechnet...");
            Mouse.OverrideCursor = Cursors.Wait;
            ViewModel.IsChecking = false;
            ThreadHelper.BeginAsyncThenDispatcher((Argument) => BeiträgeBerechnen(Argument), BeiträgeBerechnenEnded, ViewModel);
            return;
        }
        // The real pass must return a dictionary from fee entity to change kind; any other result
        // throws here.
        var res = (Dictionary<data.EntityClasses.Mitgliedsbeiträge, Änderungsarten>)Result;
        int Neu = res.Values.Where(y => y == Änderungsarten.Neu).Count();
        int Korrigiert = res.Values.Where(y => y == Änderungsarten.Korrigiert).Count();
        int Gelöscht = res.Values.Where(y => y == Änderungsarten.Gelöscht).Count();
        string Ergebnistext = "";
        // Example: 3 new, 0 corrected, 1 deleted gives the detailed text with 3, 0 and 1; when
        // both new and corrected are 0, the deleted count isn't shown.
        if (Neu == 0 && Korrigiert == 0)
            Ergebnistext = "Es wurden keine neuen und keine korrigierten Beiträge berechnet.";
        else
            Ergebnistext = "Die Beitragsänderungen wurden berechnet. Ergebnis:<br /><br />Neue Beiträge: {0}<br />Korrigierte Beiträge: {1}<br />Gelöschte Beiträge: {2}<br /><br />Prüfen Sie die Ergebnisse.";
        // Sets Period again from the billing period after the real pass.
        ViewModel.Period = new DevExpress.XtraScheduler.TimeInterval(ViewModel.Abrechnungszeitraum.Von.Value, ViewModel.Abrechnungszeitraum.Bis.Value);
        Msg.Show("Beitragsberechnung", "Berechnung beendet", string.Format(Ergebnistext, Neu, Korrigiert, Gelöscht), MsgButtons.OK, MsgIcons.Information, MsgResult.None);
    }

    private void BeiträgePage_Unloaded(object sender, RoutedEventArgs e)
    {
        ViewModel.PropertyChanged -= ViewModelPropertyChanged;
    }

    private void BeiträgePage_Loaded(object sender, RoutedEventArgs e)
    {
        ViewModel.PropertyChanged += ViewModelPropertyChanged;
    }

    private void ViewModelPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Only Period changes trigger a reload; other properties are ignored.
        if (e.PropertyName == "Period")
            RefreshData();
    }
}
