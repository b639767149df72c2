/*
 * Builds the list of recipient addresses in Targets along two paths. PrepareDefaultAddresses
 * collects the IDs of persons and companies linked to the current user, the client, the active
 * participant, the participant's registration and the active order. It loads those records and
 * their non-deleted addresses in a few batch queries, then appends one entry per usable address.
 * SelectedTargetCommand opens a selection dialog for one recipient kind and appends the addresses
 * of the picked records. Both paths add entries only through the AddResultAddress overloads. Those
 * overloads read Targets without a null check, so Targets must be assigned before either path
 * runs.
 */
namespace Priletra.life;

using data;
using data.EntityClasses;
using DevExpress.Mvvm.Native;
using Documents;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.Tokens;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

/// <summary>
/// Die Klasse TargetSelectViewModel
/// </summary>
public partial class TargetSelectViewModel : ViewModelBase
{
    /// <summary>
    /// Backing field for the collection that both AddResultAddress overloads append to. Replacing
    /// it through the setter calls Changed, while single additions are announced by the
    /// ObservableCollection itself.
    /// </summary>
    private ObservableCollection<RecipientSourceViewModel> _Targets;
    /// <summary>
    /// Dsa Property Targets
    /// </summary>
    public ObservableCollection<RecipientSourceViewModel> Targets
    {
        get => _Targets;
        set
        {
            _Targets = value;
            Changed();
        }
    }


    private ObservableCollection<RecipientSourceViewModel> _SelectedTargets;
    public ObservableCollection<RecipientSourceViewModel> SelectedTargets
    {
        get => _SelectedTargets;
        set
        {
            _SelectedTargets = value;
            Changed();
        }
    }


    /// <summary>
    /// One flag per recipient kind, each starting out true. Like the other properties here, each
    /// setter stores the value and calls Changed so bound views can update.
    /// </summary>
    private bool _CanAddTn = true;
    public bool CanAddTn
    {
        get => _CanAddTn;
        set
        {
            _CanAddTn = value;
            Changed();
        }
    }

    private bool _CanAddFälle = true;
    public bool CanAddFälle
    {
        get => _CanAddFälle;
        set
        {
            _CanAddFälle = value;
            Changed();
        }
    }

    private bool _CanAddKontakte = true;
    public bool CanAddKontakte
    {
        get => _CanAddKontakte;
        set
        {
            _CanAddKontakte = value;
            Changed();
        }
    }

    private bool _CanAddAnsprechpartner = true;
    public bool CanAddAnsprechpartner
    {
        get => _CanAddAnsprechpartner;
        set
        {
            _CanAddAnsprechpartner = value;
            Changed();
        }
    }

    private bool _CanAddMitarbeiter = true;
    public bool CanAddMitarbeiter
    {
        get => _CanAddMitarbeiter;
        set
        {
            _CanAddMitarbeiter = value;
            Changed();
        }
    }

    private bool _CanAddMitglieder = true;
    public bool CanAddMitglieder
    {
        get => _CanAddMitglieder;
        set
        {
            _CanAddMitglieder = value;
            Changed();
        }
    }


    /// <summary>
    /// Setzt den ausgewählen Empfänger.
    /// </summary>
    public RelayCommand<RecipientTypes> SelectedTargetCommand { get; set; }


    /// <summary>
    /// Overrides the base class switch, so this view model reports change tracking as off.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;


    /// <summary>
    /// Initializes a new instance of the <see cref="TargetSelectViewModel"/> class.
    /// </summary>
    public TargetSelectViewModel()
    {
        // The command parameter is the recipient kind chosen in the view, and it is passed
        // straight to ShowSelectionDialog.
        SelectedTargetCommand = new RelayCommand<RecipientTypes>((RecipientTypes Type) =>
        {
            ShowSelectionDialog(Type);
        });
    }


    /// <summary>
    /// Lets the user pick recipients of one kind in its list page and adds their addresses to the
    /// targets: contacts are companies, all other kinds are persons. The picked records and their
    /// addresses are loaded in one go.
    /// </summary>
    private void ShowSelectionDialog(RecipientTypes Type)
    {
        // Each kind opens its own list page as a modal selection dialog, and ?. turns a cancelled
        // dialog into a null IDs array. The employee dialog is typed as object because it may
        // return either one item or a list; each shape is matched here, and any other result gives
        // null. The last arm handles Ansprechpartner and any other unlisted value. Example:
        // picking participants 7 and 9 gives IDs [7, 9].
        int[] IDs = (Type switch
        {
            RecipientTypes.Teilnehmer => Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(typeof(TeilnehmerPage), "Tn auswählen")?.Select(x => x.ID),
            RecipientTypes.Fälle => Dialog.ShowSelectDialog<IEnumerable<FällePage.SimpleFälle>>(typeof(FällePage), "Fälle auswählen")?.Select(x => x.ID),
            RecipientTypes.Mitglieder => Dialog.ShowSelectDialog<IEnumerable<MitgliederPage.MitgliederAnschrift>>(typeof(MitgliederPage), "Mitglieder auswählen")?.Select(x => x.ID),
            RecipientTypes.Mitarbeiter => Dialog.ShowSelectDialog<object>(typeof(MitarbeiterPage), "Mitarbeiter auswählen") switch
            {
                MitarbeiterPage.SimpleMitarbeiter E => new[] { E.ID },
                IEnumerable<MitarbeiterPage.SimpleMitarbeiter> L => L.Select(x => x.ID),
                _ => null
            },
            RecipientTypes.Kontakte => Dialog.ShowSelectDialog<IEnumerable<KontaktDataModel>>(typeof(KontaktePage), "Kontakt auswählen", KontaktePage.ModalModus.Kontakt, true)?.Select(x => x.ID),
            _ => Dialog.ShowSelectDialog<IEnumerable<AnsprechpartnerDataModel>>(typeof(KontaktePage), "Ansprechpartner auswählen", KontaktePage.ModalModus.Ansprechpartner, true)?.Select(x => x.ID)
        })?.ToArray();
        // A cancelled dialog or an empty pick returns before any data context is opened.
        if (IDs == null || IDs.Length == 0)
            return;

        // The using declaration disposes the context when the method returns, after every
        // AddResultAddress call below.
        using var DataContext = ConnectionManager.NewDataContext(nameof(ShowSelectionDialog), null);
        if (Type == RecipientTypes.Kontakte)
        {
            // Companies and their non-deleted addresses are fetched in two queries filtered on the
            // whole ID array. Each AddResultAddress call then filters those in-memory arrays for
            // one ID.
            var Firmen = DataContext.FirmenBase.Where(d => IDs.Contains(d.ID)).ToArray();
            var Adressen = DataContext.FirmenAdressen.Where(d => IDs.Contains(d.FirmaId) && d.TechDaten.Geloescht == false).ToArray();
            foreach (var ID in IDs)
                AddResultAddress(RecipientSourceTypes.Kontakte, ID, Firmen, Adressen);
        }
        else
        {
            // Maps the dialog kind to the label stored on each entry. Mitglieder maps to Mitglied,
            // and the default arm yields Ansprechpartner.
            var Source = Type switch
            {
                RecipientTypes.Teilnehmer => RecipientSourceTypes.Teilnehmer,
                RecipientTypes.Fälle => RecipientSourceTypes.Fälle,
                RecipientTypes.Mitarbeiter => RecipientSourceTypes.Mitarbeiter,
                RecipientTypes.Mitglieder => RecipientSourceTypes.Mitglied,
                _ => RecipientSourceTypes.Ansprechpartner
            };
            // Every kind except Kontakte is looked up in the person tables, so the IDs returned by
            // those dialogs are used as person IDs.
            var Personen = DataContext.PersonenBase.Where(d => IDs.Contains(d.ID)).ToArray();
            var Adressen = DataContext.PersonenAdressen.Where(d => IDs.Contains(d.PersonID) && d.TechDaten.Geloescht == false).ToArray();
            foreach (var ID in IDs)
                AddResultAddress(Source, ID, Personen, Adressen);
        }
    }

    /// <summary>
    /// Appends to the given collection only when ID has a value. In that case Person must be
    /// non-null, since its name is read for the entry.
    /// </summary>
    private void AddResultRecipient(ReferenceType RecipientReferenceType, ref ObservableCollection<RecipientSourceViewModel> Result, RecipientSourceTypes Source, int? ID, PersonenBase Person, PersonenAdressen Adresse, string NameOverride = null)
    {
        if (ID.HasValue)
        {
            Result.Add(new RecipientSourceViewModel(RecipientReferenceType, Person.ToName(), Source, Adresse, ID.Value, NameOverride));
        }
    }


    /// <summary>
    /// Same as the overload above, except that the caller supplies the display name directly and
    /// any AdressenBase can be passed as the address.
    /// </summary>
    private void AddResultRecipient(ReferenceType RecipientReferenceType, ref ObservableCollection<RecipientSourceViewModel> Result, RecipientSourceTypes Source, int? ID, string PersonName, AdressenBase Adresse, string NameOverride = null)
    {
        if (ID.HasValue)
        {
            Result.Add(new RecipientSourceViewModel(RecipientReferenceType, PersonName, Source, Adresse, ID.Value, NameOverride));
        }
    }


    /// <summary>
    /// Bereitet das Default-Target vor.
    /// </summary>
    public async Task<bool> PrepareDefaultAddresses()
    {
        // await using disposes the context asynchronously once the method completes.
        await using var DataContext = ConnectionManager.NewDataContext("PrepareDefaultAddresses", null);

        // These address queries are only composed here. They run further down, with the
        // deleted-flag filter applied in the database.
        var FirmenAdressen = DataContext.FirmenAdressen.Where(d => d.TechDaten.Geloescht == false);
        var PersonenBase = DataContext.PersonenBase;
        var PersonenAdressen = DataContext.PersonenAdressen.Where(d => d.TechDaten.Geloescht == false);

        // Active participant, active order and active registration. Each may be null, and every
        // later block depending on one of them is skipped when it is.
        int? PersonId = MainModule.TeilnehmerOperations.Active?.ID;
        int? AuftragId = AuftragContainer.HasAuftrag ? AuftragContainer.AktivAuftragID : null;
        int? TnvID = MainModule.TeilnehmerOperations.GetActiveRegistration()?.ID;

        // IDs accumulate here from every source, duplicates included. They are de-duplicated only
        // in the batch queries further down.
        var FirmenIDs = new List<int>();
        var PersonenIDs = new List<int>();

        // Internship companies are kept apart as well, so they can later be labelled Vermittlung
        // rather than by another source.
        var holdFirmenIDs = new List<int>();


        // The current user and the client are added unconditionally, so both lists are never
        // empty.
        PersonenIDs.Add(MainModule.ActUser.UserId);
        FirmenIDs.Add(Priletra.life.Identity.IdentityManager.ClientId);

        if (PersonId.HasValue)
        {
            PersonenIDs.Add(PersonId.Value);
        }

        // Kosten- und Maßnahmeträger
        var ProgrammTeilnehmer = TnvID.HasValue
                ? await DataContext.Teilnahmeverlauf.Where(d => d.ID == TnvID.Value)
                                                    .Select(d => new { KostenträgerID = d.Debitor != null ? d.Debitor.DebitorID : (int?)null, KostenträgerApID = d.DebitorAnsprechpartnerID, BetreuungKontaktID = d.BetreuungKontaktID, BetreuungKontaktAnsprechpartnerID = d.BetreuungKontaktAnsprechpartnerID }).SingleOrDefaultAsync()
                : null;

        // The registration projection yields nullable IDs for the cost bearer, its contact person,
        // the support contact and that contact's contact person. A null projection means there is
        // no registration or no matching row.
        if (ProgrammTeilnehmer != null)
        {
            // Collects the companies of non-deleted internships under this registration; rows
            // without a company are excluded in the query.
            holdFirmenIDs = await DataContext.Praktika.Where(x => x.TeilnahmeverlaufID == TnvID.Value && x.BetriebID != null && x.TechDaten.Geloescht == false).Select(d => d.BetriebID.Value).ToListAsync();
            FirmenIDs.AddRange(holdFirmenIDs);
            // Null IDs are dropped. Company-side IDs go to FirmenIDs and the contact-person IDs go
            // to PersonenIDs.
            FirmenIDs.AddRange(new int?[] { ProgrammTeilnehmer.BetreuungKontaktID, ProgrammTeilnehmer.KostenträgerID }.Where(e => e.HasValue).Select(x => x.Value));
            PersonenIDs.AddRange(new int?[] { ProgrammTeilnehmer.BetreuungKontaktAnsprechpartnerID, ProgrammTeilnehmer.KostenträgerApID }.Where(e => e.HasValue).Select(x => x.Value));
        }


        // Schulen und Ausbildungsbetriebe
        SchuldatenAllgemein Schuldaten = null;
        // The four current school and training records stay null when there is no active
        // participant, and the later ?. accesses rely on that.
        SchuldatenAkademisch SchuldatenAkademisch = null;
        SchuldatenBeruflich SchuldatenBeruflich = null;
        BerufsdatenAusbildungen SchuldatenBerufsausbildung = null;

        if (PersonId.HasValue)
        {
            // SingleOrDefaultAsync returns null when no current, non-deleted record exists. It
            // throws when more than one exists for the participant.
            Schuldaten = await DataContext.SchuldatenAllgemein.Where(y => y.SchuldatenTeilnehmerID == PersonId.Value && y.IstAktuell == true && y.TechDaten.Geloescht == false).SingleOrDefaultAsync();

            SchuldatenAkademisch = await DataContext.SchuldatenAkademisch.Where(y => y.SchuldatenTeilnehmerID == PersonId.Value && y.IstAktuell == true && y.TechDaten.Geloescht == false).SingleOrDefaultAsync();

            SchuldatenBeruflich = await DataContext.SchuldatenBeruflich.Where(y => y.SchuldatenTeilnehmerID == PersonId.Value && y.IstAktuell == true && y.TechDaten.Geloescht == false).SingleOrDefaultAsync();

            SchuldatenBerufsausbildung = await DataContext.BerufsdatenAusbildungen.Where(y => y.BerufsdatenTeilnehmerID == PersonId.Value && y.IstAktuell == true && y.TechDaten.Geloescht == false).SingleOrDefaultAsync();


            // Only institutes actually set on the three school records are added. The training
            // company is handled separately because it brings an optional contact person.
            FirmenIDs.AddRange(new Priletra.life.data.EntityClasses.SchuldatenBase[] { Schuldaten, SchuldatenAkademisch, SchuldatenBeruflich }
                    .Where(x => x != null && x.InstitutID.HasValue)
                    .Select(x => x.InstitutID!.Value));

            // The company's contact person is only considered when a training company is set.
            if (SchuldatenBerufsausbildung?.AusbildungsbetriebID != null)
            {
                FirmenIDs.Add(SchuldatenBerufsausbildung.AusbildungsbetriebID.Value);
                if (SchuldatenBerufsausbildung.AnsprechpartnerBetriebID != null)
                {
                    PersonenIDs.Add(SchuldatenBerufsausbildung.AnsprechpartnerBetriebID.Value);
                }
            }
        }

        // Rente, Krankenkasse, Anstellung
        var versBeh = new { KrankenkasseID = (int?)null, RentenanstaltID = (int?)null, VersorgungsamtID = (int?)null };
        // These all-null placeholders declare the same property names, types and order as the
        // projections below, so the awaited results can be assigned to the same variables. A
        // missing row yields null, which is why the later calls use ?.
        var TNInfos = new { AmtsgerichtID = (int?)null, BezugspersonID = (int?)null, KostenträgerWerkstattID = (int?)null, KostenträgerWohnheimID = (int?)null, SorgerechtID = (int?)null, UnterbringungEinrichtungID = (int?)null, ZivilrechtlicherBetreuerID = (int?)null };

        if (PersonId != null)
        {
            // Health insurer, pension authority and pension office are all company IDs.
            versBeh = await DataContext.PersonenInfos.Where(d => d.PersonID == PersonId.Value)
                                                     .Select(d => new { d.KrankenkasseID, d.RentenanstaltID, d.VersorgungsamtID }).SingleOrDefaultAsync();

            if (versBeh != null)
            {
                FirmenIDs.AddRange(new int?[] { versBeh.KrankenkasseID, versBeh.RentenanstaltID, versBeh.VersorgungsamtID }.Where(e => e.HasValue).Select(x => x.Value));
            }


            // Andere Maßnahmenbezogene Fremdeinrichtungen
            TNInfos = await DataContext.TeilnehmerInfos.Where(d => d.TeilnehmerID == PersonId).Select(d => new { d.AmtsgerichtID, d.BezugspersonID, d.KostenträgerWerkstattID, d.KostenträgerWohnheimID, d.SorgerechtID, d.UnterbringungEinrichtungID, d.ZivilrechtlicherBetreuerID }).SingleOrDefaultAsync();

            if (TNInfos != null)
            {
                // All seven participant-info IDs are treated as company IDs, including reference
                // person and legal guardian, and are later resolved among Kontakte.
                FirmenIDs.AddRange(new int?[] { TNInfos.AmtsgerichtID, TNInfos.BezugspersonID, TNInfos.KostenträgerWerkstattID, TNInfos.KostenträgerWohnheimID, TNInfos.SorgerechtID, TNInfos.UnterbringungEinrichtungID, TNInfos.ZivilrechtlicherBetreuerID }.Where(e => e.HasValue).Select(x => x.Value));
            }
        }



        // Zuständigkeiten Teilnehmer
        var ZustaendigkeitenTeilnehmer = TnvID.HasValue
                ? await DataContext.TeilnehmerZustaendigkeiten.Include("Zustaendigkeit")
                                .Where(d => d.TeilnahmeverlaufID == TnvID.Value && d.TechDaten.Geloescht == false && d.MitarbeiterID.HasValue).ToArrayAsync()
                : null;

        // This query already keeps only responsibilities that name an employee; Include loads the
        // linked Zustaendigkeit for the label fallback used later.
        if (ZustaendigkeitenTeilnehmer != null)
        {
            // Employees are collected as persons and contacts as companies.
            PersonenIDs.AddRange(ZustaendigkeitenTeilnehmer.Where(x => x.MitarbeiterID.HasValue).Select(x => x.MitarbeiterID.Value));
            FirmenIDs.AddRange(ZustaendigkeitenTeilnehmer.Where(x => x.KontaktID.HasValue).Select(x => x.KontaktID.Value));
        }


        // Zuständigkeiten Maßnahme
        var MaßnahmeZuständigkeiten = PersonId.HasValue
             ? await DataContext.MedDatZuständigkeiten.Include("Zustaendigkeit")
                             .Where(Zuständigkeit => Zuständigkeit.TechDaten.Geloescht == false && Zuständigkeit.PersonID == PersonId.Value).ToArrayAsync()
             : null;

        // Responsibilities recorded directly on the participant, independent of any registration.
        if (MaßnahmeZuständigkeiten != null)
        {
            PersonenIDs.AddRange(MaßnahmeZuständigkeiten.Where(x => x.MitarbeiterID.HasValue).Select(x => x.MitarbeiterID.Value));
            FirmenIDs.AddRange(MaßnahmeZuständigkeiten.Where(x => x.KontaktID.HasValue).Select(x => x.KontaktID.Value));
        }




        // Responsibilities of the active order, loaded only when an order is active.
        var AuftragZuständigkeiten = AuftragId.HasValue
            ? await DataContext.AuftraegeZustaendigkeiten.Include("Zustaendigkeit")
                            .Where(d => d.TechDaten.Geloescht == false && d.AuftragID == AuftragId.Value).ToArrayAsync()
            : null;

        if (AuftragZuständigkeiten != null)
        {
            PersonenIDs.AddRange(AuftragZuständigkeiten.Where(x => x.MitarbeiterID.HasValue).Select(x => x.MitarbeiterID.Value));
            FirmenIDs.AddRange(AuftragZuständigkeiten.Where(x => x.KontaktID.HasValue).Select(x => x.KontaktID.Value));
        }



        // Non-deleted debtors of the active order, projected to the debtor and an optional contact
        // person.
        var AuftragDebitoren = AuftragId.HasValue
            ? await DataContext.AuftraegeDebitoren.Where(d => d.TechDaten.Geloescht == false && d.AuftragID == AuftragId.Value).Select(d => new { d.DebitorID, d.DebitorAnsprechpartnerID }).ToArrayAsync()
            : null;

        if (AuftragDebitoren != null)
        {
            PersonenIDs.AddRange(AuftragDebitoren.Where(x => x.DebitorAnsprechpartnerID.HasValue).Select(x => x.DebitorAnsprechpartnerID!.Value));
            // DebitorID is added without a HasValue check, so every debtor row contributes a
            // company ID.
            FirmenIDs.AddRange(AuftragDebitoren.Select(x => x.DebitorID));
        }


        // Four batch queries replace per-ID lookups, with Distinct inside each filter. Example:
        // FirmenIDs [5, 12, 5] loads contacts 5 and 12, together with their non-deleted addresses.
        var Kontakte = await DataContext.Kontakte.Where(d => FirmenIDs.Distinct().Contains(d.ID)).ToArrayAsync();
        var Personen = await PersonenBase.Where(d => PersonenIDs.Distinct().Contains(d.ID)).ToArrayAsync();
        var FirmenAnschriften = await FirmenAdressen.Where(d => FirmenIDs.Distinct().Contains(d.FirmaId)).ToArrayAsync();
        var PersonenAnschriften = await PersonenAdressen.Where(d => PersonenIDs.Distinct().Contains(d.PersonID)).ToArrayAsync();

        // The client is loaded from its own table and is passed below as a one-element array to
        // the company overload.
        var Mandant = await DataContext.Mandanten.SingleOrDefaultAsync(d => d.ID == Priletra.life.Identity.IdentityManager.ClientId);

        if (PersonId.HasValue)
        {
            // The order of the calls below sets both the order in Targets and which label wins,
            // because an ID already present as the same address kind is skipped. Example: if the
            // current user is also a responsible employee, their addresses appear once, labelled
            // AdresseMitarbeiter and not Zuständigkeit.
            AddResultAddress(RecipientSourceTypes.AdresseTeilnehmer, PersonId, Personen, PersonenAnschriften);
        }

        AddResultAddress(RecipientSourceTypes.AdresseMitarbeiter, MainModule.ActUser.UserId, Personen, PersonenAnschriften);
        AddResultAddress(RecipientSourceTypes.AdresseMandanten, Priletra.life.Identity.IdentityManager.ClientId, new[] { Mandant }, FirmenAnschriften);

        // Einrichtungen
        if (ProgrammTeilnehmer != null)
        {
            // Each internship company is labelled Vermittlung.
            foreach (var FirmaId in holdFirmenIDs)
            {
                AddResultAddress(RecipientSourceTypes.Vermittlung, FirmaId, Kontakte, FirmenAnschriften);
            }

            // Null IDs are skipped inside AddResultAddress, so missing cost bearers or support
            // contacts need no check here.
            AddResultAddress(RecipientSourceTypes.Kostenträger, ProgrammTeilnehmer.KostenträgerID, Kontakte, FirmenAnschriften);
            AddResultAddress(RecipientSourceTypes.Kostenträger, ProgrammTeilnehmer.KostenträgerApID, Personen, PersonenAnschriften);
            AddResultAddress(RecipientSourceTypes.Maßnahmebetreuung, ProgrammTeilnehmer.BetreuungKontaktID, Kontakte, FirmenAnschriften);
            AddResultAddress(RecipientSourceTypes.Maßnahmebetreuung, ProgrammTeilnehmer.BetreuungKontaktAnsprechpartnerID, Personen, PersonenAnschriften);
        }

        if (PersonId.HasValue)
        {
            // Schuldaten
            AddResultAddress(RecipientSourceTypes.Schule, Schuldaten?.InstitutID, Kontakte, FirmenAnschriften);
            // An institute shared by two school records is added only once, under the first call
            // that reaches it.
            AddResultAddress(RecipientSourceTypes.Schule, SchuldatenAkademisch?.InstitutID, Kontakte, FirmenAnschriften);
            AddResultAddress(RecipientSourceTypes.Schule, SchuldatenBeruflich?.InstitutID, Kontakte, FirmenAnschriften);
            AddResultAddress(RecipientSourceTypes.Ausbildung, SchuldatenBerufsausbildung?.AusbildungsbetriebID, Kontakte, FirmenAnschriften);
            AddResultAddress(RecipientSourceTypes.Ausbildung, SchuldatenBerufsausbildung?.AnsprechpartnerBetriebID, Personen, PersonenAnschriften);

            // Versicherungen, Anstellung
            AddResultAddress(RecipientSourceTypes.Krankenversicherung, versBeh?.KrankenkasseID, Kontakte, FirmenAnschriften);
            // versBeh is null when the participant has no person-info row, and ?. then passes null
            // IDs that are ignored.
            AddResultAddress(RecipientSourceTypes.Rentenanstalt, versBeh?.RentenanstaltID, Kontakte, FirmenAnschriften);
            AddResultAddress(RecipientSourceTypes.Versorgungsamt, versBeh?.VersorgungsamtID, Kontakte, FirmenAnschriften);

            // Fremdeinrichtungen
            AddResultAddress(RecipientSourceTypes.Amtsgericht, TNInfos?.AmtsgerichtID, Kontakte, FirmenAnschriften);
            // TNInfos is null when no participant-info row exists, and the same null passing
            // applies.
            AddResultAddress(RecipientSourceTypes.UnterbringungEinrichtung, TNInfos?.UnterbringungEinrichtungID, Kontakte, FirmenAnschriften);
            AddResultAddress(RecipientSourceTypes.Werkstatt, TNInfos?.KostenträgerWerkstattID, Kontakte, FirmenAnschriften);
            AddResultAddress(RecipientSourceTypes.Wohnheim, TNInfos?.KostenträgerWohnheimID, Kontakte, FirmenAnschriften);
            AddResultAddress(RecipientSourceTypes.Bezugsperson, TNInfos?.BezugspersonID, Kontakte, FirmenAnschriften);
            AddResultAddress(RecipientSourceTypes.Sorgerecht, TNInfos?.SorgerechtID, Kontakte, FirmenAnschriften);
            AddResultAddress(RecipientSourceTypes.ZivilrechtlicherBetreuer, TNInfos?.ZivilrechtlicherBetreuerID, Kontakte, FirmenAnschriften);
        }


        // Zuständigkeiten
        if (ZustaendigkeitenTeilnehmer != null)
        {
            // Each responsibility is labelled with its own Bezeichnung, falling back to the name
            // of the linked Zustaendigkeit when that is empty. An employee takes precedence over a
            // contact on the same row.
            foreach (var Zustaendigkeit in ZustaendigkeitenTeilnehmer)
            {
                var Bezeichnung = !string.IsNullOrEmpty(Zustaendigkeit.Bezeichnung) ? Zustaendigkeit.Bezeichnung : Zustaendigkeit.Zustaendigkeit.Bezeichnung;

                if (Zustaendigkeit.MitarbeiterID.HasValue)
                {
                    AddResultAddress(RecipientSourceTypes.Zuständigkeit, Zustaendigkeit.MitarbeiterID, Personen, PersonenAnschriften, Bezeichnung);
                }
                else if (Zustaendigkeit.KontaktID.HasValue)
                {
                    AddResultAddress(RecipientSourceTypes.Zuständigkeit, Zustaendigkeit.KontaktID, Kontakte, FirmenAnschriften, Bezeichnung);
                }
            }
        }



        if (MaßnahmeZuständigkeiten != null)
        {
            // Same handling as above, but entries carry the MedZuständigkeit label.
            foreach (var Zustaendigkeit in MaßnahmeZuständigkeiten)
            {
                var Bezeichnung = !string.IsNullOrEmpty(Zustaendigkeit.Bezeichnung) ? Zustaendigkeit.Bezeichnung : Zustaendigkeit.Zustaendigkeit.Bezeichnung;

                if (Zustaendigkeit.MitarbeiterID.HasValue)
                {
                    AddResultAddress(RecipientSourceTypes.MedZuständigkeit, Zustaendigkeit.MitarbeiterID, Personen, PersonenAnschriften, Bezeichnung);
                }
                else if (Zustaendigkeit.KontaktID.HasValue)
                {
                    AddResultAddress(RecipientSourceTypes.MedZuständigkeit, Zustaendigkeit.KontaktID, Kontakte, FirmenAnschriften, Bezeichnung);
                }
            }
        }



        if (AuftragZuständigkeiten != null)
        {
            // Order responsibilities share the Zuständigkeit label with the registration
            // responsibilities, so IDs already added there are skipped.
            foreach (var Zustaendigkeit in AuftragZuständigkeiten)
            {
                var Bezeichnung = !string.IsNullOrEmpty(Zustaendigkeit.Bezeichnung) ? Zustaendigkeit.Bezeichnung : Zustaendigkeit.Zustaendigkeit.Bezeichnung;

                if (Zustaendigkeit.MitarbeiterID.HasValue)
                {
                    AddResultAddress(RecipientSourceTypes.Zuständigkeit, Zustaendigkeit.MitarbeiterID, Personen, PersonenAnschriften, Bezeichnung);
                }
                else if (Zustaendigkeit.KontaktID.HasValue)
                {
                    AddResultAddress(RecipientSourceTypes.Zuständigkeit, Zustaendigkeit.KontaktID, Kontakte, FirmenAnschriften, Bezeichnung);
                }
            }
        }


        if (AuftragDebitoren != null)
        {

            // Each debtor adds its company and, when set, its contact person; a debtor repeated
            // across rows is added only once.
            foreach (var Debitor in AuftragDebitoren)
            {
                AddResultAddress(RecipientSourceTypes.Debitoren, Debitor.DebitorID, Kontakte, FirmenAnschriften);
                AddResultAddress(RecipientSourceTypes.Debitoren, Debitor.DebitorAnsprechpartnerID, Personen, PersonenAnschriften);
            }
        }


        // Runs the context's change detection; nothing is saved before the context is disposed.
        DataContext.DetectChanges();

        // Returns true whenever the method runs to the end; exceptions from the queries propagate
        // to the caller.
        return true;
    }

    /// <summary>
    /// Skips a null ID or a person already in Targets as a person address. Otherwise it adds one
    /// entry per address with non-empty Plz and Ort, invoking the additions synchronously on the
    /// application's UI dispatcher. Example: person 42 with three addresses, one lacking Ort, adds
    /// two entries. Single requires exactly one matching person in Personen whenever such an
    /// address exists.
    /// </summary>
    private void AddResultAddress(RecipientSourceTypes Source, int? ID, IEnumerable<PersonenBase> Personen, IEnumerable<PersonenAdressen> Adressen, string NameOverride = null)
    {
        if (ID.HasValue && !Targets.Any(d => d.PrimaryId == ID.Value && d.IsPersonAddress))
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                (Adressen.Where(d => d.PersonID == ID.Value && !string.IsNullOrEmpty(d.Anschrift.Plz) && !string.IsNullOrEmpty(d.Anschrift.Ort))).ForEach(x =>
                {
                    Targets.Add(new RecipientSourceViewModel(ReferenceType.Adresse, Personen.Single(d => d.ID == ID.Value).ToName(), Source, x, PrimaryId: ID.Value, NameOverride: NameOverride));
                });
            });
        }
    }


    /// <summary>
    /// Company counterpart of the overload above. The duplicate check looks only at company
    /// addresses, so the same numeric ID can appear once as a person address and once as a company
    /// address.
    /// </summary>
    private void AddResultAddress(RecipientSourceTypes Source, int? ID, IEnumerable<FirmenBase> Firmen, IEnumerable<FirmenAdressen> Adressen, string NameOverride = null)
    {
        if (ID.HasValue && !Targets.Any(d => d.PrimaryId == ID.Value && d.IsCompanyAddress))
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                (Adressen.Where(d => d.FirmaId == ID.Value && !string.IsNullOrEmpty(d.Anschrift.Plz) && !string.IsNullOrEmpty(d.Anschrift.Ort))).ForEach(x =>
                {
                    Targets.Add(new RecipientSourceViewModel(ReferenceType.Adresse, Firmen.Single(d => d.ID == ID.Value).ToName(), Source, x, PrimaryId: ID.Value, NameOverride: NameOverride));
                });
            });
        }
    }
}
