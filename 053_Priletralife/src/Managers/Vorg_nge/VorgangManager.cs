/*
 * Loads Vorgänge records through a fluent chain: the Mit* and Where calls only record flags and
 * filter expressions, and one of the four load methods then opens a fresh data context, runs the
 * filtered query and fills the private _entities list. That list is the input of the private
 * loaders, which fetch customers, addresses, contact persons, responsible staff, status, filter
 * fields and work steps with one batched query each and attach the results in memory. The parallel
 * variants give each loader its own context and run them together. The plain variants reuse the
 * main context one loader after another, which must finish before that context is disposed. Static
 * helpers check whether a record exists and insert a new record with default values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Security;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Assistants;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Setups;
using Priletra.life.Types;
using Priletra.life.Windows;

namespace Priletra.life.Managers.Vorgänge;
using Vorgänge = Priletra.life.data.EntityClasses.Vorgänge;

/// <summary>
/// An instance holds the state of one query: _whereClauses and _entities are never cleared, so a
/// second load call on the same instance adds the deleted filter again and also returns the earlier
/// records.
/// </summary>
public class VorgangManager
{
    private QlDataContext context;
    /// <summary>
    /// Receives the main query's results and is the only input of every loader; the list load
    /// methods return this list itself.
    /// </summary>
    private List<Vorgänge> _entities = new();
    private readonly List<Expression<Func<Vorgänge, bool>>> _whereClauses = new();
    /// <summary>
    /// Only the main Vorgänge query follows MitTracking; every loader query stays AsNoTracking.
    /// </summary>
    private bool _asNoTracking = true;
    private bool _kunde;
    private bool _refNr;
    private bool _zustaendigkeiten;
    private bool _arbeitsschritte;
    private bool _status;
    private bool _merkmale;
    private bool _deleted;

    /// <summary>
    /// Each access builds a new manager, so every chain starts with no filters and all flags off.
    /// </summary>
    public static VorgangManager Instance => new();

    public VorgangManager MitGelöschtenEinträgen()
    {
        _deleted = true;
        return this;
    }

    public VorgangManager Where(Expression<Func<Vorgänge, bool>> where)
    {
        _whereClauses.Add(where);
        return this;
    }

    /// <summary>
    /// Each expression later becomes its own Where, so all recorded clauses must hold together.
    /// </summary>
    public VorgangManager Where(IEnumerable<Expression<Func<Vorgänge, bool>>> wheres)
    {
        _whereClauses.AddRange(wheres);
        return this;
    }

    public VorgangManager MitKunde()
    {
        _kunde = true;
        return this;
    }

    public VorgangManager MitTracking()
    {
        _asNoTracking = false;
        return this;
    }

    /// <summary>
    /// Only takes effect when the customer loader runs, where it adds the Referenznummern include
    /// to the Kontakte query.
    /// </summary>
    public VorgangManager MitReferenzNummern()
    {
        _refNr = true;
        return this;
    }

    public VorgangManager MitZuständigkeiten()
    {
        _zustaendigkeiten = true;
        return this;
    }

    public VorgangManager MitArbeitsschritte()
    {
        _arbeitsschritte = true;
        return this;
    }

    public VorgangManager MitStatus()
    {
        _status = true;
        return this;
    }

    public VorgangManager MitMerkmalen()
    {
        _merkmale = true;
        return this;
    }

    public async Task<Vorgänge?> FirstOrDefaultAsync(Expression<Func<Vorgänge, bool>>? expression = null)
    {
        // Stored in the field because the sequential loaders read it; it is disposed only after
        // they finish.
        context = ConnectionManager.NewDataContext();
        if (!_deleted)
        {
            // Added to the shared clause list, not to a local query, so it stays in _whereClauses
            // after this call.
            _whereClauses.Add(x=>x.TechDaten.Geloescht == false);
        }
        IQueryable<Vorgänge> query = _asNoTracking ? context.Vorgänge.AsNoTracking() : context.Vorgänge;
        if (_whereClauses.Any())
            query = _whereClauses.Aggregate(query, (Current, where) => Current.Where(where));
        // Only the single-record loads include VorgangsfilterReg; the list loads return records
        // without it.
        query = query.Include(x=>x.VorgangsfilterReg);
        // The optional expression is one more filter on top of the recorded clauses; with null the
        // first record of the filtered query is returned.
        var _vorgang = expression != null 
            ? await query.FirstOrDefaultAsync(expression)
            : await query.FirstOrDefaultAsync();
        if (_vorgang != null)
            _entities.AddRange(_vorgang);
        // The sequential path runs all five loaders whatever the Mit* flags say; only _refNr still
        // changes what it loads.
        await LadeZusatzdatenAsync();
        await context.DisposeAsync();
        return _vorgang;
    }

    public async Task<Vorgänge?> FirstOrDefaultParallelAsync(Expression<Func<Vorgänge, bool>>? expression = null)
    {
        context = ConnectionManager.NewDataContext();
        if (!_deleted)
        {
            _whereClauses.Add(x=>x.TechDaten.Geloescht == false);
        }
        IQueryable<Vorgänge> query = _asNoTracking ? context.Vorgänge.AsNoTracking() : context.Vorgänge;
        if (_whereClauses.Any())
            query = _whereClauses.Aggregate(query, (Current, where) => Current.Where(where));
        query = query.Include(x=>x.VorgangsfilterReg);
        var _vorgang = expression != null  
            ? await query.FirstOrDefaultAsync(expression)
            : await query.FirstOrDefaultAsync();
        if (_vorgang != null)
            _entities.AddRange(_vorgang);
        // Unlike the sequential path, only the loaders whose flags were set run here.
        await LadeZusatzdatenParallelAsync();
        await context.DisposeAsync();
        return _vorgang;
    }

    public async Task<IEnumerable<Vorgänge>> LadeVorgängeAsync()
    {
        context = ConnectionManager.NewDataContext();
        if (!_deleted)
        {
            _whereClauses.Add(x=>x.TechDaten.Geloescht == false);
        }
        IQueryable<Vorgänge> query = _asNoTracking ? context.Vorgänge.AsNoTracking() : context.Vorgänge;
        if (_whereClauses.Any())
            query = _whereClauses.Aggregate(query, (Current, where) => Current.Where(where));
        // With no Take, every matching record is read into memory before the loaders run.
        Vorgänge[] vorgaenge =  await query.ToArrayAsync();
        _entities.AddRange(vorgaenge);
        await LadeZusatzdatenAsync();
        await context.DisposeAsync();
        return _entities;
    }

    public async Task<IEnumerable<Vorgänge>> LadeVorgängeParallelAsync()
    {
        context = ConnectionManager.NewDataContext();
        if (!_deleted)
        {
            _whereClauses.Add(x=>x.TechDaten.Geloescht == false);
        }
        IQueryable<Vorgänge> query = _asNoTracking ? context.Vorgänge.AsNoTracking() : context.Vorgänge;
        if (_whereClauses.Any())
            query = _whereClauses.Aggregate(query, (Current, where) => Current.Where(where));
        Vorgänge[] vorgaenge =  await query.ToArrayAsync();
        _entities.AddRange(vorgaenge);
        await LadeZusatzdatenParallelAsync();
        await context.DisposeAsync();
        return _entities;
    }

    private async Task LadeZusatzdatenParallelAsync()
    {
        // Each loader gets its own context, since an EF Core DbContext does not allow concurrent
        // operations; the loaders write different properties of the same entities, so their
        // assignment loops never set the same field.
        List<Task> tasks = [];
        if (_kunde)
        {
            tasks.Add(LoadKundeAsync(true));
        }
        if (_arbeitsschritte)
        {
            tasks.Add(LoadArbeitsschritteAsync(true));
        }
        if (_merkmale)
        {
            tasks.Add(LoadMerkmaleAsync(true));
        }
        if (_status)
        {
            tasks.Add(LoadStatusAsync(true));
        }
        if (_zustaendigkeiten)
        {
            tasks.Add(LoadZustaendigkeitenAsync(true));
        }

        await Task.WhenAll(tasks);
    }
    private async Task LadeZusatzdatenAsync()
    {
        await LoadKundeAsync();
        await LoadArbeitsschritteAsync();
        await LoadMerkmaleAsync();
        await LoadStatusAsync();
        await LoadZustaendigkeitenAsync();
    }
    private async Task LoadKundeAsync(bool parallel = false)
    {
        // With parallel the loader owns a new context and disposes it at the end; otherwise it
        // borrows the field context, which the caller disposes.
        var db = parallel ? ConnectionManager.NewDataContext() : context;

        // Alle zu lösenden IDs sammeln (alle auf einmal)
        var kundenIds = _entities.Where(x => x.KundeID != 0).Select(x => x.KundeID).Distinct().ToHashSet();
        // The three ID sets use different tests: KundeID skips 0, KundenadresseID only needs a
        // value, KundeAnsprechpartnerID must be above 0; EF turns each Contains below into an IN
        // list.
        var standortIds = _entities.Where(x => x.KundenadresseID.HasValue).Select(x => x.KundenadresseID).Distinct().ToHashSet();
        var ansprechpartnerIds = _entities.Where(x => x.KundeAnsprechpartnerID > 0).Select(x => x.KundeAnsprechpartnerID).Distinct().ToHashSet();

        // Alle Kunden in einem Batch laden
        Dictionary<int, Kontakte> kundenDict = new();
        if (kundenIds.Any())
        {
            var q =  db.Kontakte.AsNoTracking().Where(x => kundenIds.Contains(x.ID));
            if (_refNr)
            {
                q = q.Include(x=>x.Referenznummern);
            }
            // Keyed by contact ID so the matching loop finds each customer by lookup; a Vorgang
            // whose customer was not returned keeps its current Kunde.
            kundenDict = await q.ToDictionaryAsync(x=>x.ID,x=>x);
        }
        
        // Standorte batchweise
        Dictionary<int, FirmenAdressen> standortDict = new();
        if (standortIds.Any())
        {
            standortDict = await db.FirmenAdressen.AsNoTracking()
                .Where(x => standortIds.Contains(x.ID))
                .ToDictionaryAsync(x => x.ID);
        }

        // Ansprechpartner batchweise
        Dictionary<int, KontakteAnsprechpartner> apDict = new();
        if (ansprechpartnerIds.Any())
        {
            apDict = await db.KontakteAnsprechpartner.AsNoTracking()
                .Where(x => ansprechpartnerIds.Contains(x.ID))
                .ToDictionaryAsync(x => x.ID);
        }

        // Im Memory zuordnen
        foreach (var vorgang in _entities)
        {
            if (vorgang.KundeID != 0 && kundenDict.TryGetValue(vorgang.KundeID, out var kunde))
                vorgang.Kunde = kunde;

            // KundenadresseID > 0 is false for null, so .Value is only read when a value exists.
            if (vorgang.KundenadresseID > 0 && standortDict.TryGetValue(vorgang.KundenadresseID.Value, out var k))
                vorgang.Kundenadresse = k;

            if (vorgang.KundeAnsprechpartnerID > 0 && apDict.TryGetValue(vorgang.KundeAnsprechpartnerID.Value, out var a))
                vorgang.KundeAnsprechpartner = a;
        }

        if (parallel)
            await db.DisposeAsync();
    }

    private async Task LoadZustaendigkeitenAsync(bool parallel = false)
    {
        var db = parallel ? ConnectionManager.NewDataContext() : context;
        // Unlike the customer IDs, 0 is not filtered out here; an ID with no Mitarbeiter row
        // leaves Zuständigkeit unchanged.
        var zustaendigkeitenIds = _entities.Select(x => x.ZuständigkeitID).Distinct().ToHashSet();
        if (!zustaendigkeitenIds.Any())
            return;
        var dict = await db.Mitarbeiter.AsNoTracking()
            .Where(x => zustaendigkeitenIds.Contains(x.ID))
            .ToDictionaryAsync(x => x.ID);
        foreach (var vorgang in _entities)
        {
            if (dict.TryGetValue(vorgang.ZuständigkeitID, out var zustaendig))
            {
                vorgang.Zuständigkeit = zustaendig;
            }
        }
        if (parallel)
            await db.DisposeAsync();
    }
    private async Task LoadStatusAsync(bool parallel = false)
    {
        var db = parallel ? ConnectionManager.NewDataContext() : context;
        var statusIds = _entities.Select(x=>x.StatusID).Distinct().ToHashSet();
        if (!statusIds.Any())
            return;

        var dict = await db.VorgängeStatus.AsNoTracking()
            .Where(x => statusIds.Contains(x.ID))
            .ToDictionaryAsync(x => x.ID, x => x);

        foreach (var vorgang in _entities)
        {
            // The indexer needs every StatusID to exist in VorgängeStatus; a missing row throws
            // KeyNotFoundException and stops the whole load.
            vorgang.Status = dict[vorgang.StatusID];
        }
        if (parallel)
            await db.DisposeAsync();
    }
    private async Task LoadMerkmaleAsync(bool parallel = false)
    {
        var db = parallel ? ConnectionManager.NewDataContext() : context;
        var vorgangIds = _entities.Select(x=>x.ID).Distinct().ToHashSet();
        if (!vorgangIds.Any())
            return;

        // GroupBy before ToDictionaryAsync yields one list per Vorgang: for IDs 5 and 7 with rows
        // only for 5, Vorgang 5 gets its list and 7 keeps the collection it already had.
        var dict = await db.FilterfelderVorgänge
            .AsNoTracking()
            .Where(x=>vorgangIds.Contains(x.VorgangID))
            .GroupBy(x=>x.VorgangID)    
            .ToDictionaryAsync(
                x => x.Key,
                x => x.ToList()
            );

        foreach (var vorgang in _entities)
        {
            if (dict.TryGetValue(vorgang.ID, out var merkmale))
            {
                vorgang.FilterfelderVorgänge = merkmale;
            }
        }
        if (parallel)
            await db.DisposeAsync();
    }
    private async Task LoadArbeitsschritteAsync(bool parallel = false)
    {
        var db = parallel ? ConnectionManager.NewDataContext() : context;
        var vorgangIds = _entities.Select(x=>x.ID).Distinct().ToHashSet();
        if (!vorgangIds.Any())
            return;

        // Same grouping as the filter fields: a Vorgang without work steps keeps its existing
        // Arbeitsschritte.
        var dict = await db.VorgängeArbeitsschritte
            .AsNoTracking()
            .Where(x=>vorgangIds.Contains(x.VorgangID))
            .GroupBy(x=>x.VorgangID)    
            .ToDictionaryAsync(
                x => x.Key,
                x => x.ToList()
            );

        foreach (var vorgang in _entities)
        {
            if (dict.TryGetValue(vorgang.ID, out var arbeitsschritte))
            {
                vorgang.Arbeitsschritte = arbeitsschritte;
            }
        }
        if (parallel)
            await db.DisposeAsync();
    }
    /// <summary>
    /// Opens and disposes its own context, so it needs no manager instance; by default
    /// WhereNotDeleted removes deleted records before func is tested.
    /// </summary>
    public static async Task<bool> AnyAsync(Expression<Func<Vorgänge, bool>> func, bool includeDeleted = false)
    {
        var db = ConnectionManager.NewDataContext();
        try
        {
            if (!includeDeleted)
                return await db.Vorgänge.WhereNotDeleted().AnyAsync(func);
            return await db.Vorgänge.AnyAsync(func);
        }
        finally
        {
            await db.DisposeAsync();
        }
    }

    public static int? CreateNewVorgang(int category)
    {
        // Repeats the insert until it succeeds or the user answers anything but Yes in the error
        // dialog.
        while (true)
        {
            try
            {
                // A fresh entity is built on each attempt. KontaktartID takes the first contact
                // type whose Bezeichnung contains "telefon" in any case, StatuswechselgrundID the
                // first change reason from status 0 to 1; FirstOrDefault yields 0 when nothing
                // matches.
                Vorgänge newVorgang = new()
                {
                    Titel = "Neuer Vorgang",
                    Priorität = 1,
                    StatusID = 1,
                    ZuständigkeitID = MainModule.ActUser.UserId,
                    FilterfelderVorgänge = [],
                    VorgangsfilterReg = [
                        new VorgangsfilterReg
                        {
                            // category becomes the single VorgangsfilterID the new record is
                            // registered under.
                            VorgangsfilterID = category
                        }
                    ],
                    KontaktartID = Priletra.life.Enumerations.Listings.VorgängeKontaktarten.Where(x=>x.Bezeichnung.ToLower().Contains("telefon")).Select(x=>x.ID).FirstOrDefault(),
                    StatuswechselgrundID = Priletra.life.Enumerations.Listings.VorgängeStatusWechselGründe.Where(x=>x is {NeuerStatus:1, AlterStatus:0}).Select(x=>x.ID).FirstOrDefault(),
                    Arbeitsschritte =
                    [
                        new VorgängeArbeitsschritte()
                        {
                            // The initial work step starts now with an open end and is assigned to
                            // the current user, like the Vorgang itself.
                            StatusID = 2,
                            Titel = "Aufnahme des Vorgangs",
                            ZuständigkeitID = MainModule.ActUser.UserId,
                            Bearbeitungszeitraum = new ZeitraumType(DateTime.Now,null)
                        }
                    ]
                };

                // SaveChanges inserts the whole graph, filter registration and work step included;
                // afterwards EF has set newVorgang.ID to the generated key.
                using var dbContext = ConnectionManager.NewDataContext();
                dbContext.Vorgänge.Add(newVorgang);
                dbContext.SaveChanges();
                return newVorgang.ID;
            }
            catch (Exception e)
            {
                // The exception is passed to the dialog for its extended details, and Yes is the
                // preselected answer.
                Raldero.Components.Dialogs.MsgResult result = Raldero.Components.Dialogs.Msg.Show("Vorgang anlegen", "Speicherfehler", "Beim Anlegen des neuen Vorgangs kam es zu einem Speicherfehler, nähere Informationen entnehmen Sie bitte den erweiterten Details.<br/><br/>Möchten Sie den Vorgang wiederholen?", Raldero.Components.Dialogs.MsgButtons.Yes_No, Raldero.Components.Dialogs.MsgIcons.Question, Raldero.Components.Dialogs.MsgResult.Yes, e);
                if (result != Raldero.Components.Dialogs.MsgResult.Yes)
                    break;
            }
        }
        // Reached only after the user declines a retry.
        return null;
    }
}
