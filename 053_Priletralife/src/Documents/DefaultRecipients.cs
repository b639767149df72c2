/*
 * Builds the list of recipients a document can be addressed to, in a fixed order. The order is the
 * reference's own addresses, then placements, cost bearer and care, schools and training,
 * insurers, court and other bodies, responsibilities, debtors, and last the client. LoadAsync
 * works in two phases. First it collects the contact IDs and person IDs from the participation,
 * the person and the order. Then it loads all of those contacts, persons and addresses in four
 * batched queries and emits entries from the in-memory arrays. The AddResultRecipient overloads
 * all append to the one list that LoadAsync returns, so the order of their calls is the order a
 * user sees.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Tokens;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Documents;

/// <summary>
/// The recipients the document creator offers for a reference: the addresses of its own person
/// or contact, and of those its participation, person and order name (placements, cost bearer,
/// care, school and training, insurers, guardians and other bodies, responsibilities, debtors)
/// and of the client. Deleted addresses are left out; a holder other than the reference itself
/// comes with one address (its correspondence address, else its main address, else its first).
/// </summary>
internal class DefaultRecipients
{
    /// <summary>
    /// Context for every query. The class keeps no other state, so one instance can serve several
    /// LoadAsync calls in turn.
    /// </summary>
    private readonly QlDataContext db;

    internal DefaultRecipients(QlDataContext db)
    {
        this.db = db;
    }

    /// <summary>
    /// All reference IDs are optional and only ClientId is required. With every optional ID null,
    /// only the client's own address can come back. TätigkeitID only narrows the placements of the
    /// participation to one placement.
    /// </summary>
    internal async Task<List<RecipientSourceViewModel>> LoadAsync(int? TnvID, int? PersonID, int? KontaktID, int? AuftragID, long? TätigkeitID, int ClientId)
    {
        // Result is the list that is returned. Entries is the same list object, typed as IList so
        // it can be passed by ref to the two overloads that take an IList.
        List<RecipientSourceViewModel> Result = [];
        IList<RecipientSourceViewModel> Entries = Result;
        // Collected IDs of companies and contacts, and of persons and staff. Their addresses are
        // loaded in one batch further down.
        var FirmenIDs = new List<int>();
        var PersonenIDs = new List<int>();

        // Kosten- und Maßnahmeträger of the participation; its participant is the reference's person.
        var Tnv = TnvID.HasValue
            ? await db.Teilnahmeverlauf.Where(d => d.ID == TnvID.Value)
                .Select(d => new { d.TeilnehmerID, KostenträgerID = d.Debitor != null ? d.Debitor.DebitorID : (int?)null, KostenträgerApID = d.DebitorAnsprechpartnerID, d.BetreuungKontaktID, d.BetreuungKontaktAnsprechpartnerID }).SingleOrDefaultAsync()
            : null;
        // With a TnvID the person comes from the participation's participant and a passed PersonID
        // is not used. If no participation row matches, PersonId is null and every person-based
        // source is skipped.
        var PersonId = TnvID.HasValue ? Tnv?.TeilnehmerID : PersonID;
        var PraktikaBetriebe = new List<int>();
        if (Tnv != null)
        {
            // Only non-deleted placements with a company count. TnvID.Value is safe here because
            // Tnv is only non-null when TnvID has a value.
            PraktikaBetriebe = await db.Praktika.Where(x => x.TeilnahmeverlaufID == TnvID.Value && x.BetriebID != null && x.TechDaten.Geloescht == false && (TätigkeitID == null || x.ID == TätigkeitID))
                .Select(x => x.BetriebID.Value).ToListAsync();
            FirmenIDs.AddRange(PraktikaBetriebe);
            // Nullable IDs are put into an array and filtered, so a participation without a cost
            // bearer or care contact adds nothing.
            FirmenIDs.AddRange(new[] { Tnv.KostenträgerID, Tnv.BetreuungKontaktID }.Where(e => e.HasValue).Select(e => e.Value));
            PersonenIDs.AddRange(new[] { Tnv.KostenträgerApID, Tnv.BetreuungKontaktAnsprechpartnerID }.Where(e => e.HasValue).Select(e => e.Value));
        }

        // Schulen und Ausbildungsbetriebe, Versicherungen, Fremdeinrichtungen of the person.
        int[] Schulen = [];
        // Stays null without a person, so the two Ausbildung calls further down pass null IDs and
        // add no entries.
        BerufsdatenAusbildungen Ausbildung = null;
        // All-null defaults of the same anonymous shape as the query projection. This lets the
        // query result be assigned to the variable, and it keeps the later AddResultRecipient
        // calls valid when there is no person or no row.
        var versBeh = new { KrankenkasseID = (int?)null, RentenanstaltID = (int?)null, VersorgungsamtID = (int?)null };
        var TNInfos = new { AmtsgerichtID = (int?)null, BezugspersonID = (int?)null, KostenträgerWerkstattID = (int?)null, KostenträgerWohnheimID = (int?)null, SorgerechtID = (int?)null, UnterbringungEinrichtungID = (int?)null, ZivilrechtlicherBetreuerID = (int?)null };
        // Schulen holds at most three IDs, one per school record kind, because each query takes
        // only its first current record.
        if (PersonId.HasValue)
        {
            // The school records' institutes only: EF reads no deletion flag of the school record
            // kinds (their TechDaten lies on a base mapped to three tables).
            Schulen =
            [
                .. await db.SchuldatenAllgemein.Where(y => y.SchuldatenTeilnehmerID == PersonId.Value && y.IstAktuell == true && y.InstitutID != null).Select(y => y.InstitutID.Value).Take(1).ToArrayAsync(),
                .. await db.SchuldatenAkademisch.Where(y => y.SchuldatenTeilnehmerID == PersonId.Value && y.IstAktuell == true && y.InstitutID != null).Select(y => y.InstitutID.Value).Take(1).ToArrayAsync(),
                .. await db.SchuldatenBeruflich.Where(y => y.SchuldatenTeilnehmerID == PersonId.Value && y.IstAktuell == true && y.InstitutID != null).Select(y => y.InstitutID.Value).Take(1).ToArrayAsync(),
            ];
            FirmenIDs.AddRange(Schulen);
            // Only one current, non-deleted training record is used. If there are several,
            // FirstOrDefault takes whichever one the database returns first.
            Ausbildung = await db.BerufsdatenAusbildungen.Where(y => y.BerufsdatenTeilnehmerID == PersonId.Value && y.IstAktuell == true && y.TechDaten.Geloescht == false).FirstOrDefaultAsync();
            FirmenIDs.AddRange(new[] { Ausbildung?.AusbildungsbetriebID }.Where(e => e.HasValue).Select(e => e.Value));
            PersonenIDs.AddRange(new[] { Ausbildung?.AnsprechpartnerBetriebID }.Where(e => e.HasValue).Select(e => e.Value));

            // If the person has no PersonenInfos row, the ?? keeps the all-null defaults.
            versBeh = await db.PersonenInfos.Where(d => d.PersonID == PersonId.Value).Select(d => new { d.KrankenkasseID, d.RentenanstaltID, d.VersorgungsamtID }).FirstOrDefaultAsync() ?? versBeh;
            FirmenIDs.AddRange(new[] { versBeh.KrankenkasseID, versBeh.RentenanstaltID, versBeh.VersorgungsamtID }.Where(e => e.HasValue).Select(e => e.Value));

            // The same fallback applies to a missing TeilnehmerInfos row. All seven IDs are
            // treated as contacts, including BezugspersonID.
            TNInfos = await db.TeilnehmerInfos.Where(d => d.TeilnehmerID == PersonId.Value).Select(d => new { d.AmtsgerichtID, d.BezugspersonID, d.KostenträgerWerkstattID, d.KostenträgerWohnheimID, d.SorgerechtID, d.UnterbringungEinrichtungID, d.ZivilrechtlicherBetreuerID }).FirstOrDefaultAsync() ?? TNInfos;
            FirmenIDs.AddRange(new[] { TNInfos.AmtsgerichtID, TNInfos.BezugspersonID, TNInfos.KostenträgerWerkstattID, TNInfos.KostenträgerWohnheimID, TNInfos.SorgerechtID, TNInfos.UnterbringungEinrichtungID, TNInfos.ZivilrechtlicherBetreuerID }.Where(e => e.HasValue).Select(e => e.Value));
        }

        // Zuständigkeiten of the participation, the person (medical) and the order: a staff member, else a contact.
        var Zuständigkeiten = new List<(RecipientSourceTypes Source, string Bezeichnung, int? MitarbeiterID, int? KontaktID)>();
        if (TnvID.HasValue)
        {
            // The label is the responsibility's own Bezeichnung, else the name of its linked
            // Zustaendigkeit. The include is loaded so that this fallback can be read in memory
            // after ToArrayAsync.
            Zuständigkeiten.AddRange((await db.TeilnehmerZustaendigkeiten.Include("Zustaendigkeit").Where(d => d.TeilnahmeverlaufID == TnvID.Value && d.TechDaten.Geloescht == false).ToArrayAsync())
                .Select(d => (RecipientSourceTypes.Zuständigkeit, !string.IsNullOrEmpty(d.Bezeichnung) ? d.Bezeichnung : d.Zustaendigkeit?.Bezeichnung, d.MitarbeiterID, d.KontaktID)));
        }
        if (PersonId.HasValue)
        {
            // Medical responsibilities of the person are tagged MedZuständigkeit so they stay
            // apart from the participation's responsibilities.
            Zuständigkeiten.AddRange((await db.MedDatZuständigkeiten.Include("Zustaendigkeit").Where(d => d.PersonID == PersonId.Value && d.TechDaten.Geloescht == false).ToArrayAsync())
                .Select(d => (RecipientSourceTypes.MedZuständigkeit, !string.IsNullOrEmpty(d.Bezeichnung) ? d.Bezeichnung : d.Zustaendigkeit?.Bezeichnung, d.MitarbeiterID, d.KontaktID)));
        }
        if (AuftragID.HasValue)
        {
            Zuständigkeiten.AddRange((await db.AuftraegeZustaendigkeiten.Include("Zustaendigkeit").Where(d => d.AuftragID == AuftragID.Value && d.TechDaten.Geloescht == false).ToArrayAsync())
                .Select(d => (RecipientSourceTypes.Zuständigkeit, !string.IsNullOrEmpty(d.Bezeichnung) ? d.Bezeichnung : d.Zustaendigkeit?.Bezeichnung, d.MitarbeiterID, d.KontaktID)));
        }
        // A staff member takes precedence: its person ID is collected, and the row's KontaktID is
        // then not collected at all.
        PersonenIDs.AddRange(Zuständigkeiten.Where(x => x.MitarbeiterID.HasValue).Select(x => x.MitarbeiterID.Value));
        // A contact is collected only for rows without a staff member. Example: a row with
        // MitarbeiterID 4 and KontaktID 9 adds only person 4.
        FirmenIDs.AddRange(Zuständigkeiten.Where(x => !x.MitarbeiterID.HasValue && x.KontaktID.HasValue).Select(x => x.KontaktID.Value));

        // Debitoren / Bedarfsträger of the order.
        var Debitoren = AuftragID.HasValue
            ? await db.AuftraegeDebitoren.Where(d => d.TechDaten.Geloescht == false && d.AuftragID == AuftragID.Value).Select(d => new { d.DebitorID, d.DebitorAnsprechpartnerID }).ToArrayAsync()
            : [];
        // DebitorID is non-nullable here, so every debtor row adds its contact. Only the contact
        // person is optional.
        FirmenIDs.AddRange(Debitoren.Select(x => x.DebitorID));
        PersonenIDs.AddRange(Debitoren.Where(x => x.DebitorAnsprechpartnerID.HasValue).Select(x => x.DebitorAnsprechpartnerID.Value));

        // Duplicates are removed before the IDs become the Contains lists of the batch queries. A
        // holder named by several sources is loaded once.
        FirmenIDs = FirmenIDs.Distinct().ToList();
        PersonenIDs = PersonenIDs.Distinct().ToList();
        var Kontakte = await db.Kontakte.AsNoTracking().Where(d => FirmenIDs.Contains(d.ID)).ToArrayAsync();
        var Personen = await db.PersonenBase.AsNoTracking().Where(d => PersonenIDs.Contains(d.ID)).ToArrayAsync();
        // OneEach reduces the addresses to one per holder. This is what lets AddResultRecipient
        // use Single on the address list.
        var FirmenAnschriften = OneEach(await db.FirmenAdressen.AsNoTracking().Where(d => d.TechDaten.Geloescht == false && FirmenIDs.Contains(d.FirmaId)).ToArrayAsync(), d => d.FirmaId);
        var PersonenAnschriften = OneEach(await db.PersonenAdressen.AsNoTracking().Where(d => d.TechDaten.Geloescht == false && PersonenIDs.Contains(d.PersonID)).ToArrayAsync(), d => d.PersonID);

        // Stammdaten: every address of the reference's own person or contact.
        if (PersonId.HasValue)
        {
            // The reference's own person gets one entry per non-deleted address, not reduced by
            // OneEach. A person ID that finds no person row adds nothing.
            AddMultipleResultRecipient(ReferenceType.Person, ref Result, RecipientSourceTypes.Adresse, await db.PersonenBase.AsNoTracking().SingleOrDefaultAsync(d => d.ID == PersonId),
                await db.PersonenAdressen.AsNoTracking().Where(d => d.PersonID == PersonId && d.TechDaten.Geloescht == false).ToArrayAsync());
        }
        if (KontaktID.HasValue)
        {
            // Kontakte resolves to the FirmenBase overload of AddMultipleResultRecipient, so every
            // non-deleted address of the contact becomes an entry.
            AddMultipleResultRecipient(ReferenceType.Kontakt, ref Result, RecipientSourceTypes.Adresse, await db.Kontakte.AsNoTracking().SingleOrDefaultAsync(d => d.ID == KontaktID),
                await db.FirmenAdressen.AsNoTracking().Where(d => d.FirmaId == KontaktID && d.TechDaten.Geloescht == false).ToArrayAsync());
        }

        if (Tnv != null)
        {
            // Distinct is needed here because PraktikaBetriebe was not deduplicated. A company
            // with two placements gives one Vermittlung entry.
            foreach (var FirmaId in PraktikaBetriebe.Distinct())
            {
                AddResultRecipient(ReferenceType.Kontakt, ref Result, RecipientSourceTypes.Vermittlung, FirmaId, Kontakte, FirmenAnschriften);
            }
            AddResultRecipient(ReferenceType.Kontakt, ref Result, RecipientSourceTypes.Kostenträger, Tnv.KostenträgerID, Kontakte, FirmenAnschriften);
            AddResultRecipient(ReferenceType.Person, ref Result, RecipientSourceTypes.Kostenträger, Tnv.KostenträgerApID, Personen, PersonenAnschriften);
            AddResultRecipient(ReferenceType.Kontakt, ref Result, RecipientSourceTypes.Maßnahmebetreuung, Tnv.BetreuungKontaktID, Kontakte, FirmenAnschriften);
            AddResultRecipient(ReferenceType.Person, ref Result, RecipientSourceTypes.Maßnahmebetreuung, Tnv.BetreuungKontaktAnsprechpartnerID, Personen, PersonenAnschriften);
        }

        // Schulen is empty without a person, so this loop then adds nothing.
        foreach (var Schule in Schulen)
        {
            AddResultRecipient(ReferenceType.Kontakt, ref Result, RecipientSourceTypes.Schule, Schule, Kontakte, FirmenAnschriften);
        }
        // A null Ausbildung gives a null ID, which AddResultRecipient skips.
        AddResultRecipient(ReferenceType.Kontakt, ref Result, RecipientSourceTypes.Ausbildung, Ausbildung?.AusbildungsbetriebID, Kontakte, FirmenAnschriften);
        AddResultRecipient(ReferenceType.Person, ref Result, RecipientSourceTypes.Ausbildung, Ausbildung?.AnsprechpartnerBetriebID, Personen, PersonenAnschriften);

        AddResultRecipient(ReferenceType.Kontakt, ref Result, RecipientSourceTypes.Krankenversicherung, versBeh.KrankenkasseID, Kontakte, FirmenAnschriften);
        AddResultRecipient(ReferenceType.Kontakt, ref Result, RecipientSourceTypes.Rentenanstalt, versBeh.RentenanstaltID, Kontakte, FirmenAnschriften);
        AddResultRecipient(ReferenceType.Kontakt, ref Result, RecipientSourceTypes.Versorgungsamt, versBeh.VersorgungsamtID, Kontakte, FirmenAnschriften);

        // A null ID from the all-null defaults, or a contact without a non-deleted address, adds
        // no entry.
        AddResultRecipient(ReferenceType.Kontakt, ref Result, RecipientSourceTypes.Amtsgericht, TNInfos.AmtsgerichtID, Kontakte, FirmenAnschriften);
        AddResultRecipient(ReferenceType.Kontakt, ref Result, RecipientSourceTypes.UnterbringungEinrichtung, TNInfos.UnterbringungEinrichtungID, Kontakte, FirmenAnschriften);
        AddResultRecipient(ReferenceType.Kontakt, ref Result, RecipientSourceTypes.Werkstatt, TNInfos.KostenträgerWerkstattID, Kontakte, FirmenAnschriften);
        AddResultRecipient(ReferenceType.Kontakt, ref Result, RecipientSourceTypes.Wohnheim, TNInfos.KostenträgerWohnheimID, Kontakte, FirmenAnschriften);
        AddResultRecipient(ReferenceType.Kontakt, ref Result, RecipientSourceTypes.Bezugsperson, TNInfos.BezugspersonID, Kontakte, FirmenAnschriften);
        AddResultRecipient(ReferenceType.Kontakt, ref Result, RecipientSourceTypes.Sorgerecht, TNInfos.SorgerechtID, Kontakte, FirmenAnschriften);
        AddResultRecipient(ReferenceType.Kontakt, ref Result, RecipientSourceTypes.ZivilrechtlicherBetreuer, TNInfos.ZivilrechtlicherBetreuerID, Kontakte, FirmenAnschriften);

        // A responsibility is shown under its own label.
        foreach (var Zuständigkeit in Zuständigkeiten)
        {
            // A row without a staff member never matches, because a null MitarbeiterID equals no
            // ID.
            var Mitarbeiter = Personen.FirstOrDefault(d => d.ID == Zuständigkeit.MitarbeiterID);
            var Anschrift = PersonenAnschriften.FirstOrDefault(d => d.PersonID == Zuständigkeit.MitarbeiterID);
            // A staff member missing from Personen, or without an address, yields no entry. The
            // row's contact is not tried instead, because its KontaktID was never loaded.
            if (Mitarbeiter != null && Anschrift != null)
            {
                // The staff member's label comes through NameOverride, so the entry shows the
                // responsibility and not only the person's name.
                AddResultRecipient(ReferenceType.Person, ref Entries, Zuständigkeit.Source, Zuständigkeit.MitarbeiterID, Mitarbeiter, Anschrift, Zuständigkeit.Bezeichnung);
            }
            else if (!Zuständigkeit.MitarbeiterID.HasValue)
            {
                // A row with neither a staff member nor a contact passes a null ID and is skipped.
                AddResultRecipient(ReferenceType.Kontakt, ref Result, Zuständigkeit.Source, Zuständigkeit.KontaktID, Kontakte, FirmenAnschriften, Zuständigkeit.Bezeichnung);
            }
        }

        // Each order debtor row gives its own entries. A debtor listed on two rows appears twice.
        foreach (var Debitor in Debitoren)
        {
            AddResultRecipient(ReferenceType.Kontakt, ref Result, RecipientSourceTypes.Debitoren, Debitor.DebitorID, Kontakte, FirmenAnschriften);
            AddResultRecipient(ReferenceType.Person, ref Result, RecipientSourceTypes.Debitoren, Debitor.DebitorAnsprechpartnerID, Personen, PersonenAnschriften);
        }

        // Mandant: the client's own address.
        var Mandant = await db.Mandanten.AsNoTracking().SingleOrDefaultAsync(d => d.ID == ClientId);
        // OneEach on a single holder yields at most one address. FirstOrDefault gives null when
        // the client has no non-deleted address, and then no client entry is added.
        var MandantAnschrift = OneEach(await db.FirmenAdressen.AsNoTracking().Where(d => d.FirmaId == ClientId && d.TechDaten.Geloescht == false).ToArrayAsync(), d => d.FirmaId).FirstOrDefault();
        if (Mandant != null && MandantAnschrift != null)
        {
            // The client entry is appended last and has the name already formatted.
            AddResultRecipient(ReferenceType.Mandant, ref Entries, RecipientSourceTypes.Mandant, ClientId, Mandant.ToName(NameType.NameFormat.NachnameVornameTitel), MandantAnschrift);
        }

        return Result;
    }

    /// <summary>One address per holder: its correspondence address, else its main address, else its first.</summary>
    private static T[] OneEach<T>(IEnumerable<T> Adressen, System.Func<T, int> Holder) where T : AdressenBase =>
        Adressen.GroupBy(Holder).Select(g => g.OrderByDescending(d => d.IstKorrespondenzanschrift).ThenByDescending(d => d.IstHauptanschrift).ThenBy(d => d.ID).First()).ToArray();

    /// <summary>
    /// A company is added only if it has an address; Single then expects exactly one address and
    /// one company with that ID.
    /// </summary>
    private void AddResultRecipient(ReferenceType RecipientReferenceType, ref List<RecipientSourceViewModel> Result, RecipientSourceTypes Source, int? ID, IEnumerable<Kontakte> Firmen, IEnumerable<FirmenAdressen> Adressen, string NameOverride = null)
    {
        // Any runs before Single, so a holder without an address is skipped instead of throwing in
        // Adressen.Single.
        if (ID.HasValue && Adressen.Any(d => d.FirmaId == ID.Value))
        {
            Result.Add(new RecipientSourceViewModel(RecipientReferenceType, Firmen.Single(d => d.ID == ID.Value).ToName(NameType.NameFormat.NachnameVornameTitel), Source, Adressen.Single(d => d.FirmaId == ID.Value), ID.Value, NameOverride));
        }
    }

    /// <summary>
    /// Person variant of the check above. It relies on OneEach having left at most one address per
    /// person.
    /// </summary>
    private void AddResultRecipient(ReferenceType RecipientReferenceType, ref List<RecipientSourceViewModel> Result, RecipientSourceTypes Source, int? ID, IEnumerable<PersonenBase> Personen, IEnumerable<PersonenAdressen> Adressen, string NameOverride = null)
    {
        if (ID.HasValue && Adressen.Any(d => d.PersonID == ID.Value))
        {
            Result.Add(new RecipientSourceViewModel(RecipientReferenceType, Personen.Single(d => d.ID == ID.Value).ToName(NameType.NameFormat.NachnameVornameTitel), Source, Adressen.Single(d => d.PersonID == ID.Value), ID.Value, NameOverride));
        }
    }

    /// <summary>
    /// The caller supplies a person and an address it has already found, so only the ID is checked
    /// here.
    /// </summary>
    private void AddResultRecipient(ReferenceType RecipientReferenceType, ref IList<RecipientSourceViewModel> Result, RecipientSourceTypes Source, int? ID, PersonenBase Person, PersonenAdressen Adresse, string NameOverride = null)
    {
        if (ID.HasValue)
        {
            Result.Add(new RecipientSourceViewModel(RecipientReferenceType, Person.ToName(NameType.NameFormat.NachnameVornameTitel), Source, Adresse, ID.Value, NameOverride));
        }
    }

    /// <summary>
    /// The name arrives preformatted, which allows a holder such as the client that is neither a
    /// PersonenBase nor a Kontakte.
    /// </summary>
    private void AddResultRecipient(ReferenceType RecipientReferenceType, ref IList<RecipientSourceViewModel> Result, RecipientSourceTypes Source, int? ID, string PersonName, AdressenBase Adresse, string NameOverride = null)
    {
        if (ID.HasValue)
        {
            Result.Add(new RecipientSourceViewModel(RecipientReferenceType, PersonName, Source, Adresse, ID.Value, NameOverride));
        }
    }

    /// <summary>
    /// Adds one recipient entry per address of the same person.
    /// </summary>
    private void AddMultipleResultRecipient(ReferenceType RecipientReferenceType, ref List<RecipientSourceViewModel> Result, RecipientSourceTypes Source, PersonenBase Person, IEnumerable<PersonenAdressen> Adressen)
    {
        // A missing person or an empty address list adds nothing. Each entry carries Person.ID as
        // its ID.
        if (Person != null)
        {
            foreach (var item in Adressen)
            {
                Result.Add(new RecipientSourceViewModel(RecipientReferenceType, Person.ToName(NameType.NameFormat.NachnameVornameTitel), Source, item, Person.ID));
            }
        }
    }

    /// <summary>
    /// Contact variant: one entry per address of the contact, all with Firma.ID.
    /// </summary>
    private void AddMultipleResultRecipient(ReferenceType RecipientReferenceType, ref List<RecipientSourceViewModel> Result, RecipientSourceTypes Source, FirmenBase Firma, IEnumerable<FirmenAdressen> Adressen)
    {
        if (Firma != null)
        {
            foreach (var item in Adressen)
            {
                Result.Add(new RecipientSourceViewModel(RecipientReferenceType, Firma.ToName(NameType.NameFormat.NachnameVornameTitel), Source, item, Firma.ID));
            }
        }
    }
}
