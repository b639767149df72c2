/*
 * Wraps one participant's travel-cost list entity for display. It exposes the entity's totals,
 * using 0 when no entity is set, and looks up the participant's name in a fresh data context on
 * each read. Absences are handled by two separate routines. CalcFehlzeiten loads the absence keys
 * for an order, caching them in a static dictionary, and reloads the entity's absence rows. It
 * then lets a page view model add generated absences or drop flagged ones. UpdateFehltage sorts
 * the rows in Fehlzeiten into five categories by key and appends one summary per category to
 * Fehltage, which the category-typed properties filter.
 */
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Framework.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Raldero.Types.Attributes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Priletra.life.Pages.Finanzen.Reisekosten;

public class ReisekostenTnPageItemViewModel : ViewModelBase
{
    /// <summary>
    /// Backing field; every derived property reads through it on each get, so they reflect the
    /// entity's current values.
    /// </summary>
    private data.EntityClasses.FahrkostenlistenTn _DbEntry;

    [DontShowInReport]
    public data.EntityClasses.FahrkostenlistenTn DbEntry
    {
        get => _DbEntry;
        set
        {
            _DbEntry = value;
            // Name depends on TeilnehmerID, which reads DbEntry, so both are announced together
            // with DbEntry.
            Changed(nameof(DbEntry));
            Changed(nameof(TeilnehmerID));
            Changed(nameof(Name));
        }
    }

    public ZeitraumType Zeitraum => DbEntry?.Zeitraum;

    /// <summary>
    /// Without an entity the totals read as 0 rather than null.
    /// </summary>
    public decimal GesamtFahrkosten => DbEntry?.GesamtFahrkosten ?? 0;

    public decimal GesamtVerpflegungsKosten => DbEntry?.GesamtVerpflKosten ?? 0;

    public decimal GesamtKosten => DbEntry?.Gesamtsumme ?? 0;

    public string? Bemerkungen => DbEntry?.Bemerkungen;
    [DontShowInReport]
    public int TeilnehmerID
    {
        // Reads 0 without an entity; in that case the setter below does nothing and raises no
        // notification.
        get => DbEntry?.PersonID ?? 0;
        set
        {
            if (DbEntry is not null)
            {
                DbEntry.PersonID = value;
                Changed(nameof(TeilnehmerID));
                Changed(nameof(Name));
            }
        }
    }

    public string? Name
    {
        get
        {
            // Each read opens its own context and queries the database, and AsNoTracking keeps the
            // lookup out of change tracking. SingleOrDefault gives null when no person matches and
            // throws if several rows share the ID.
            using var ctx = ConnectionManager.NewDataContext();
            return ctx.PersonenBase.AsNoTracking().Where(x => x.ID == TeilnehmerID).Select(x => x.Name).SingleOrDefault()?.ToString();
        }
    }

    public ReisekostenBearbeitenPageKostenViewModel[] Verpflegungskosten { get; set; }
    public ReisekostenBearbeitenPageKostenViewModel[] Fahrtkosten { get; set; }

    /// <summary>
    /// Lazy filters over Fehltage; each enumeration scans it again, so entries appended later by
    /// UpdateFehltage are included.
    /// </summary>
    public IEnumerable<FehlzeitUrlaubstageViewModel> Urlaubstage => Fehltage.OfType<FehlzeitUrlaubstageViewModel>();
    public IEnumerable<FehlzeitKrankViewModel> Krankheitstage => Fehltage.OfType<FehlzeitKrankViewModel>();
    public IEnumerable<FehlzeitEntschuldigtViewModel> EntschuldigteFehltage => Fehltage.OfType<FehlzeitEntschuldigtViewModel>();
    public IEnumerable<FehlzeitUnentschuldigtViewModel> UnentschuldigteFehltage => Fehltage.OfType<FehlzeitUnentschuldigtViewModel>();
    public IEnumerable<FehlzeitSonstigeViewModel> SonstigeFehltage => Fehltage.OfType<FehlzeitSonstigeViewModel>();

    public List<ReisekostenBearbeitenPageFehlzeitArtViewModel> FehlzeitArten { get; set; }
    public IEnumerable<ReisekostenBearbeitenPageFehlzeitViewModel> Fehlzeiten { get; set; }

    /// <summary>
    /// For each of five categories, this picks the absence rows whose key (Schlüssel) belongs to an
    /// absence type of that category. It then appends one summary to Fehltage: the span from the
    /// earliest to the latest Tag, and the number of rows. Example: Krank rows on the 3rd, 4th and
    /// 10th give Zeitraum 3rd–10th with Tage 3, because Tage counts rows, not calendar days.
    /// Entries are only added, so each call appends five more. A row whose key fits no category is
    /// not counted.
    /// </summary>
    public void UpdateFehltage()
    {
        // FehlzeitArten and Fehlzeiten must both be set before this runs; the inner key list is
        // rebuilt for every row checked.
        var Krankheitstage = Fehlzeiten
            .Where(x => FehlzeitArten.Where(y => y.Art == Fehlzeitenarten.Krank).Select(z => z.Schlüssel).Contains(x.DbEntry.Schlüssel))
            .ToArray();

        var Urlaubstage = Fehlzeiten
            .Where(x => FehlzeitArten.Where(y => y.Art == Fehlzeitenarten.UrlaubFerien).Select(z => z.Schlüssel).Contains(x.DbEntry.Schlüssel))
            .ToArray();

        var entschuldigt = Fehlzeiten
            .Where(x => FehlzeitArten.Where(y => y.Art == Fehlzeitenarten.Entschuldigt).Select(z => z.Schlüssel).Contains(x.DbEntry.Schlüssel))
            .ToArray();

        var dlg = Fehlzeiten
            .Where(x => FehlzeitArten.Where(y => y.Art == Fehlzeitenarten.Unentschuldigt).Select(z => z.Schlüssel).Contains(x.DbEntry.Schlüssel))
            .ToArray();

        var dfz = Fehlzeiten
            .Where(x => FehlzeitArten.Where(y => y.Art == Fehlzeitenarten.Sonstige).Select(z => z.Schlüssel).Contains(x.DbEntry.Schlüssel))
            .ToArray();

        // An empty category still gets an entry, with null Zeitraum and Tage. So each call adds
        // exactly one entry per category, in the fixed order Krank, Urlaub, Entschuldigt,
        // Unentschuldigt, Sonstige.
        if (Krankheitstage.Any())
        {
            Fehltage.Add(new FehlzeitKrankViewModel
            {
                Zeitraum = new ZeitraumType(Krankheitstage.Min(x => x.DbEntry.Tag), Krankheitstage.Max(x => x.DbEntry.Tag)),
                Grund = "",
                Tage = Krankheitstage.Length
            });
        }
        else
        {
            Fehltage.Add(new FehlzeitKrankViewModel
            {
                Zeitraum = null,
                Grund = "",
                Tage = null
            });
        }
        if (Urlaubstage.Any())
        {
            Fehltage.Add(new FehlzeitUrlaubstageViewModel
            {
                Zeitraum = new ZeitraumType(Urlaubstage.Min(x => x.DbEntry.Tag), Urlaubstage.Max(x => x.DbEntry.Tag)),
                Grund = "",
                Tage = Urlaubstage.Length
            });
        }
        else
        {
            Fehltage.Add(new FehlzeitUrlaubstageViewModel
            {
                Zeitraum = null,
                Grund = "",
                Tage = null
            });
        }

        if (entschuldigt.Any())
        {
            Fehltage.Add(new FehlzeitEntschuldigtViewModel
            {
                Zeitraum = new ZeitraumType(entschuldigt.Min(x => x.DbEntry.Tag), entschuldigt.Max(x => x.DbEntry.Tag)),
                Grund = "",
                Tage = entschuldigt.Length
            });
        }
        else
        {
            Fehltage.Add(new FehlzeitEntschuldigtViewModel
            {
                Zeitraum = null,
                Grund = "",
                Tage = null
            });
        }

        if (dlg.Any())
        {
            Fehltage.Add(new FehlzeitUnentschuldigtViewModel
            {
                Zeitraum = new ZeitraumType(dlg.Min(x => x.DbEntry.Tag), dlg.Max(x => x.DbEntry.Tag)),
                Grund = "",
                Tage = dlg.Length
            });
        }
        else
        {
            Fehltage.Add(new FehlzeitUnentschuldigtViewModel
            {
                Zeitraum = null,
                Grund = "",
                Tage = null
            });
        }
        if (dfz.Any())
        {
            Fehltage.Add(new FehlzeitSonstigeViewModel
            {
                Zeitraum = new ZeitraumType(dfz.Min(x => x.DbEntry.Tag), dfz.Max(x => x.DbEntry.Tag)),
                Grund = "",
                Tage = dfz.Length
            });
        }
        else
        {
            Fehltage.Add(new FehlzeitSonstigeViewModel
            {
                Zeitraum = null,
                Grund = "",
                Tage = null
            });
        }

    }

    /// <summary>
    /// Receives the summaries appended by UpdateFehltage; starts empty.
    /// </summary>
    public ObservableCollection<FehlzeitViewModelBase> Fehltage { get; set; } = [];

    public ReisekostenTnPageItemViewModel()
    {
    }

    protected override bool ChangeTrackingEnabled => false;
    
    /// <summary>
    /// Selects which key set CalcFehlzeiten loads and caches; null switches to the client-wide
    /// keys, cached under 0.
    /// </summary>
    internal int? AuftragID;
    internal int? MandantID;

    /// <summary>
    /// Loads and caches the absence keys for this order and reloads this entry's non-deleted
    /// absence rows into the shared cache entry. Through a page view model bound to the same
    /// entity, it then adds generated absences when Add is true and removes those flagged
    /// NotInAwList when Remove is true. DbEntry must be set, since its ID filters the rows.
    /// </summary>
    public void CalcFehlzeiten(bool Add, bool Remove)
    {
        var vm = new ReisekostenBearbeitenPageViewModel();
        
        FehlzeitenData FehlzeitartenData;

        // The lock guards the shared static cache, so the lookup and insert of a key happen as one
        // step. It stays held while the absence rows are reloaded and the absences generated
        // below, because those rows and the attendance days are written into the shared
        // FehlzeitenData.
        lock (FehlzeitartenDict)
        {
            // Key 0 stands for no AuftragID, so after the first load every such call reuses that
            // one cached key set.
            if (FehlzeitartenDict.ContainsKey(AuftragID ?? 0))
            {
                FehlzeitartenData = FehlzeitartenDict[AuftragID ?? 0];
            }
            else
            {
                List<ReisekostenBearbeitenPageFehlzeitArtViewModel> list = [];
                Anwesenheitsschluessel[] Fehlzeitarten;
                using (var ctx = ConnectionManager.NewDataContext())
                {
                    if (AuftragID.HasValue)
                    {
                        // Only keys flagged for at least one travel-cost absence category are
                        // loaded, ordered by Bezeichnung.
                        Fehlzeitarten = ctx.AnwesenheitsschluesselMassnahmen.Where(x => x.AuftragID == AuftragID.Value &&
                        (
                            x.IstFkUrlaub ||
                            x.IstFkEntschuldigt ||
                            x.IstFkKrank ||
                            x.IstFkSonstige ||
                            x.IstFkUnentschuldigt
                        )).OrderBy(x => x.Bezeichnung).ToArray();
                    }
                    else
                    {
                        // Client keys are filtered by the current identity's ClientId, not by the
                        // MandantID field.
                        Fehlzeitarten = ctx.AnwesenheitsschluesselMandanten.Where(x => x.MandantID == Identity.IdentityManager.ClientId as int? &&
                        (
                            x.IstFkUrlaub ||
                            x.IstFkEntschuldigt ||
                            x.IstFkKrank ||
                            x.IstFkSonstige ||
                            x.IstFkUnentschuldigt
                        )).OrderBy(x => x.Bezeichnung).ToArray();
                    }

                    foreach (var item in Fehlzeitarten)
                    {
                        // The flags are checked in sequence and a later match overwrites an
                        // earlier one, so precedence runs Sonstige, Urlaub, Unentschuldigt,
                        // Entschuldigt, Krank. Example: a key with both IstFkKrank and IstFkUrlaub
                        // becomes UrlaubFerien. NichtUnterstützt would remain only if no flag were
                        // set, which the query above excludes.
                        var cat = Fehlzeitenarten.NichtUnterstützt;

                        if (item.IstFkKrank)
                            cat = Fehlzeitenarten.Krank;
                        if (item.IstFkEntschuldigt)
                            cat = Fehlzeitenarten.Entschuldigt;
                        if (item.IstFkUnentschuldigt)
                            cat = Fehlzeitenarten.Unentschuldigt;
                        if (item.IstFkUrlaub)
                            cat = Fehlzeitenarten.UrlaubFerien;
                        if (item.IstFkSonstige)
                            cat = Fehlzeitenarten.Sonstige;

                        list.Add(new ReisekostenBearbeitenPageFehlzeitArtViewModel()
                        {
                            Bezeichnung = item.Bezeichnung,
                            Schlüssel = item.ID,
                            Art = cat
                        });

                    }

                    FehlzeitartenData = new()
                    {
                        Arten = [.. list.ToArray()]
                    };
                    // Inserted while the lock is held, so two concurrent first calls for the same
                    // key cannot both insert and hit a duplicate-key exception.
                    FehlzeitartenDict.Add(AuftragID ?? 0, FehlzeitartenData);
                }
            }


            using (var ctx = ConnectionManager.NewDataContext())
            {
                // Replaces the rows on the shared cache entry on every call, so the entry holds
                // the rows of whichever list was processed last.
                FehlzeitartenData.Fehlzeiten = [.. ctx.FahrkostenlistenTnFehlzeiten
                    .Where(x => x.FahrkostenlistenTnID == DbEntry.ID && x.TechDaten.Geloescht == false)
                    .OrderBy(x => x.Tag)
                    .Select(x => new ReisekostenBearbeitenPageFehlzeitViewModel
                    {
                        DbEntry = x
                    })
                    .ToArray()];
            }

            // Binds the page view model to this same entity, so its generation and checks work on
            // this list.
            vm.DbEntry = DbEntry;
            if (Add)
            {
                foreach (var item in vm.GenerateFehlzeitenSyncron(FehlzeitartenData))
                {
                    // Generated rows go into the entity's own Fehlzeiten collection; nothing is
                    // saved to the database here.
                    DbEntry.Fehlzeiten.Add(item.DbEntry);
                }
            }
            if (Remove)
            {
                // Takes the items in vm.Fehlzeiten whose check result is NotInAwList and removes
                // their entities from this entity's collection.
                foreach (var item in vm.Fehlzeiten.Where(x => x.CheckResult.HasValue && x.CheckResult.Value == FehlzeitenCheckResult.NotInAwList))
                {
                    DbEntry.Fehlzeiten.Remove(item.DbEntry);
                }
            }
        }
    }

    /// <summary>
    /// Static, process-wide cache keyed by AuftragID, or 0 when it is absent; nothing here removes
    /// entries.
    /// </summary>
    internal static Dictionary<int, FehlzeitenData> FehlzeitartenDict = [];

    /// <summary>
    /// Pairs a cached key set (Arten) with the absence rows most recently loaded into it
    /// (Fehlzeiten).
    /// </summary>
    public class FehlzeitenData
    {
        public ObservableCollection<ReisekostenBearbeitenPageFehlzeitArtViewModel> Arten;
        public ObservableCollection<ReisekostenBearbeitenPageFehlzeitViewModel> Fehlzeiten;
    }
}
