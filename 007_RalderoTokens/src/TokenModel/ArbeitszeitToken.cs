/*
 * Exposes one working-time model record to the placeholder system, with each property wrapping a
 * field of that record in another token type. LoadData picks the kind of key from the generic
 * argument, queries non-deleted models for that key, and keeps only those valid on the Tokenizer's
 * reference date. If none match, it falls back from a participation to its order and then to that
 * order's MandantenID company, or from an order to its company. The first surviving record becomes
 * Current, which every property reads, so before loading or without a match they all wrap null.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel;

[DataType("Arbeitszeit", "Arbeitszeiten")]
[Description(@"Bietet Zugriff auf ein Arbeitszeitmodell.")]
public class ArbeitszeitToken<T> : TokenBase where T : CommonEntityBase
{
    /// <summary>
    /// Set only by LoadData; the properties use null propagation, so they return empty tokens while
    /// this is null.
    /// </summary>
    Arbeitszeiten Current;

    public ArbeitszeitToken(Tokenizer Tokenizer)
        : base(Tokenizer)
    { }

    [DontShowInReport]
    public override string PrimaryTokenname
    {
        get
        {
            return "Arbeitszeit";
        }
    }

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType
    {
        get
        {
            // The type patterns match only when T is exactly the named class, because generic
            // classes are not covariant. A subclass of FirmenBase as T therefore reaches the
            // default arm. For example, ArbeitszeitToken<Auftraege> yields Auftrag.
            return this switch
            {
                ArbeitszeitToken<FirmenBase> => ReferenceType.Kontakt,
                ArbeitszeitToken<Teilnahmeverlauf> => ReferenceType.Teilnahme,
                ArbeitszeitToken<Auftraege> => ReferenceType.Auftrag,
                _ => (Tokenizer.SuppressExceptions) ? ReferenceType.None : throw new InvalidOperationException($"Arbeitszeiten werden für den Typen '{typeof(T)}' nicht unterstützt."),
            };
        }
        // Assignments are ignored; the key type is always computed from T.
        set { }
    }

    [DontShowInReport]
    public override bool SupportsLoadData
    {
        get { return true; }
    }

    [DontShowInReport]
    public override bool IsRootToken
    {
        get { return false; }
    }

    [Description(@"Gibt an, um welche Arbeitszeitform es sich handelt, z.B. Vollzeit")]
    public EnumToken<Raldero.Enums.ArbeitszeitForm> Form
    {
        get
        {
            return new EnumToken<Raldero.Enums.ArbeitszeitForm>(Current?.ArbeitszeitForm);
        }
    }

    [Description(@"Gibt an, an wie vielen Tagen in der Woche gearbeitet wird.")]
    public EnumToken<Raldero.Types.Enums.ArbeitszeitVerteilung> Zeitverteilung
    {
        get
        {
            return new EnumToken<Raldero.Types.Enums.ArbeitszeitVerteilung>(Current?.Zeitverteilung);
        }
    }

    [Description(@"Gibt an, wie viele Stunden pro Woche zu leisten sind.")]
    public ZahlToken<double> Wochenstunden
    {
        get
        {
            return new ZahlToken<double>(Current?.Wochenstunden);
        }
    }

    [Description(@"Gibt an, in welchem Zeitraum das Arbeitszeitmodell gültig ist.")]
    public ZeitraumToken Gültigkeit
    {
        get
        {
            return new ZeitraumToken(this.Current?.Gültigkeitszeitraum, "d");
        }
    }

    [Description(@"Gibt an, ob das übergordnete Arbeitszeitmodell verwendet wird.")]
    public BoolToken HatRegelarbeitszeit
    {
        get
        {
            return new BoolToken(this.Current?.HatRegelarbeitszeit);
        }
    }

    [Description(@"Gibt an, dass die Uhrzeiten an jedem Wochentag dieselben sind.")]
    public BoolToken IstRegelmäßigeArbeitszeit
    {
        get
        {
            return new BoolToken(this.Current?.IstRegelmäßigeArbeitszeit);
        }
    }

    [Description(@"Gibt die Arbeitszeiten aus.")]
    public WochentagListToken<ArbeitszeitTagToken> Arbeitszeiten
    {
        get
        {
            // The Include in LoadData has already removed deleted days. Regular days are those
            // that are not exceptions, and Ausnahmen takes the complement. If Current is null, Res
            // is null and is passed on as is.
            WochentagToken[] Res = Current?.Tage
                .Where(x => !x.IstAusnahme)
                .Select(x => new ArbeitszeitTagToken(x))
                .ToArray();

            return new WochentagListToken<ArbeitszeitTagToken>(this.Tokenizer, Res);
        }
    }

    [Description(@"Gibt Ausnahmen in diesem Arbeitszeitmodell aus.")]
    public WochentagListToken<ArbeitszeitTagToken> Ausnahmen
    {
        get
        {
            WochentagToken[] Res = Current?.Tage
                .Where(x => x.IstAusnahme)
                .Select(x => new ArbeitszeitTagToken(x))
                .ToArray();

            return new WochentagListToken<ArbeitszeitTagToken>(this.Tokenizer, Res);
        }
    }

    [Description(@"Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
    [DirectoryVisibility(false, false)]
    public TechDatenToken DsInfo
    {
        get
        {
            return new TechDatenToken(this.Current?.TechDaten);
        }
    }

    public override async Task LoadData(object PrimaryKey)
    {
        // Stored before the switch, so the key is set even when an unsupported type returns early.
        this.PrimaryKey = PrimaryKey;

        DateTime ReferenceDate = this.Tokenizer.ReferenceDate;

        // All lookups and fallbacks share this context, and it is disposed when the method ends.
        await using var DB = Tokenizer.NewDataContext();

        // Deleted models are excluded, and the filtered Include loads only their non-deleted days.
        IQueryable<Arbeitszeiten> Basis = DB.Arbeitszeiten
            .OfType<Arbeitszeiten>()
            .Include(x => x.Tage.Where(t => !t.TechDaten.Geloescht))
            .Where(x => !x.TechDaten.Geloescht);

        IQueryable<Arbeitszeiten> Qry;
        switch (PrimaryKeyType)
        {
            case ReferenceType.Kontakt:
                Qry = Basis.Where(y => y.FirmaID.HasValue && y.FirmaID == (int?)PrimaryKeyInt);
                break;
            case ReferenceType.Teilnahme:
                // Models that use the parent's regular hours are skipped here. A participation
                // with only such models therefore falls through to its order's model.
                Qry = Basis.Where(y => y.TeilnahmeverlaufID.HasValue && y.TeilnahmeverlaufID == (int?)PrimaryKeyInt && !y.HatRegelarbeitszeit);
                break;
            case ReferenceType.Auftrag:
                Qry = Basis.Where(y => y.AuftragID.HasValue && y.AuftragID == (int?)PrimaryKeyInt && !y.HatRegelarbeitszeit);
                break;
            default:
                // This is reached when PrimaryKeyType returned None under suppression. Returning
                // leaves Current as it was.
                if (!(this.Tokenizer?.SuppressExceptions ?? false))
                    throw new InvalidOperationException($"Arbeitszeiten werden für den Typen '{this.PrimaryKeyType}' nicht unterstützt.");
                return;
        }

        // GültigeLaden captures the variable Qry, not its value. Each reassignment of Qry below
        // therefore changes what the next call loads.
        Arbeitszeiten[] Liste = await GültigeLaden();

        if (!Liste.Any())
        {
            int AuftragId = 0;
            switch (this.PrimaryKeyType)
            {
                case ReferenceType.Teilnahme:
                    // SingleAsync throws if the participation ID does not exist.
                    var tn = await DB.Teilnahmeverlauf
                        .AsNoTracking()
                        .SingleAsync(a => a.ID == (int)PrimaryKey);
                    // A participation without an order gives 0 here. The order filter then matches
                    // nothing, and the second fallback finds no order with ID 0, so the token
                    // stays empty.
                    AuftragId = tn.AuftragID ?? 0;
                    Qry = Basis.Where(y => y.AuftragID.HasValue && y.AuftragID == AuftragId && !y.HatRegelarbeitszeit);
                    break;
                case ReferenceType.Auftrag:
                    var au = await DB.Auftraege
                        .AsNoTracking()
                        .SingleAsync(a => a.ID == (int)PrimaryKey);
                    // The order's MandantenID serves as the company ID for the company-level
                    // model.
                    int FirmaId = au.MandantenID;
                    Qry = Basis.Where(y => y.FirmaID.HasValue && y.FirmaID == FirmaId);
                    break;
            }

            Liste = await GültigeLaden();

            if (!Liste.Any())
            {
                // Only participations get a second fallback: the company of their order. For an
                // order, the company was already tried in the first step.
                switch (this.PrimaryKeyType)
                {
                    case ReferenceType.Teilnahme:
                        // SingleOrDefaultAsync lets a missing order, such as ID 0, end the search
                        // without an exception.
                        var Au = await DB.Auftraege
                            .AsNoTracking()
                            .SingleOrDefaultAsync(a => a.ID == AuftragId);
                        if (Au == null)
                            break;
                        int FirmaId = Au.MandantenID;
                        Qry = Basis.Where(y => y.FirmaID.HasValue && y.FirmaID == FirmaId);
                        break;
                }

                Liste = await GültigeLaden();
            }
        }

        // If several models are valid, the first in array order wins; the query sets no ordering.
        this.Current = Liste.FirstOrDefault();

        async Task<Arbeitszeiten[]> GültigeLaden()
        {
            // The validity check runs in memory on all rows loaded for the current Qry.
            return (await Qry.ToArrayAsync())
                .Where(x => x.Gültigkeitszeitraum.Contains(ReferenceDate))
                .ToArray();
        }
    }

    /// <summary>
    /// A bare placeholder without a member is an error, so this throws, except in suppression mode,
    /// where it returns null.
    /// </summary>
    public override string? ToString()
    {
        if (this.Tokenizer?.SuppressExceptions ?? false) // Block for Editor, wir benötigen hier kein Objekt
            return null;

        throw new ArgumentException("Der Arbeitszeit-Platzhalter muss erweitert werden, z.B. mit .Arbeitszeiten");
    }
}
