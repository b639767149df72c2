// Stand-in (ODataService): the OData controllers of the entity sets the program calls, over QlDataContext.
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.OData.Deltas;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.AspNetCore.OData.Results;
using Microsoft.AspNetCore.OData.Routing.Controllers;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace ODataService;

public class TeilnehmerController(QlDataContext db) : ODataController
{
    [EnableQuery]
    public IQueryable<Teilnehmer> Get() => db.Teilnehmer;

    [EnableQuery]
    public SingleResult<Teilnehmer> Get(int key) => SingleResult.Create(db.Teilnehmer.Where(t => t.ID == key));

    public async Task<IActionResult> Patch(int key, Delta<Teilnehmer> delta)
    {
        var teilnehmer = await db.Teilnehmer.FindAsync(key);
        if (teilnehmer is null)
            return NotFound();
        delta.Patch(teilnehmer);
        await db.SaveChangesAsync();
        return Updated(teilnehmer);
    }
}

public class MandantenController(QlDataContext db) : ODataController
{
    [EnableQuery]
    public IQueryable<Mandanten> Get() => db.Mandanten;

    [EnableQuery]
    public SingleResult<Mandanten> Get(int key) => SingleResult.Create(db.Mandanten.Where(m => m.ID == key));
}

/// <summary>
/// An entity set of QlDataContext with the operations the program's data client calls on it: query, get by key,
/// add, change (PATCH) and delete, each saved at once.
/// </summary>
public abstract class EntitySetController<T>(QlDataContext db) : ODataController where T : class
{
    private string KeyName => db.Model.FindEntityType(typeof(T))!.FindPrimaryKey()!.Properties[0].Name;

    [EnableQuery]
    public IQueryable<T> Get() => db.Set<T>();

    [EnableQuery]
    public SingleResult<T> Get(int key) => SingleResult.Create(db.Set<T>().Where(e => EF.Property<int>(e, KeyName) == key));

    public async Task<IActionResult> Post([FromBody] T entity)
    {
        db.Add(entity);
        await db.SaveChangesAsync();
        return Created(entity);
    }

    public async Task<IActionResult> Patch(int key, Delta<T> delta)
    {
        var entity = await db.Set<T>().FindAsync(key);
        if (entity is null)
            return NotFound();
        delta.Patch(entity);
        await db.SaveChangesAsync();
        return Updated(entity);
    }

    public async Task<IActionResult> Delete(int key)
    {
        var entity = await db.Set<T>().FindAsync(key);
        if (entity is null)
            return NotFound();
        db.Remove(entity);
        await db.SaveChangesAsync();
        return NoContent();
    }
}

// the text modules and their categories (053's text module page)
public class TextbausteineController(QlDataContext db) : EntitySetController<Textbausteine>(db);

public class TextbausteinfilterController(QlDataContext db) : EntitySetController<Textbausteinfilter>(db);

public class TextbausteinfilterRegController(QlDataContext db) : EntitySetController<TextbausteinfilterReg>(db);

// the document library (071's eM@w file store)
public class DokumentkategorienController(QlDataContext db) : EntitySetController<Dokumentkategorien>(db);

public class DokumentPfadeController(QlDataContext db) : EntitySetController<DokumentPfade>(db);

public class DokumententypenController(QlDataContext db) : EntitySetController<Dokumententypen>(db);

public class DokumenteController(QlDataContext db) : EntitySetController<Dokumente>(db);

public class DokumenteMetaController(QlDataContext db) : EntitySetController<DokumenteMeta>(db);

public class DokumenteDatenController(QlDataContext db) : EntitySetController<DokumenteDaten>(db);
