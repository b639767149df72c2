// Stand-in (ODataService): the OData controllers of the entity sets Teilnehmer and Mandanten over QlDataContext.
using Microsoft.AspNetCore.Mvc;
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
