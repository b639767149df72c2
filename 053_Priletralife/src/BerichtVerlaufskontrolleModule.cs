/*
 * Report module for the progress and success control section, built the same way as the notes
 * module but on its own entry set and topic flag. GetData passes these entries to the inherited
 * query. LoadNewData rebuilds the topic choices of the filter with id 4, taking topics either from
 * this client's existing entries or from the topics table, depending on a client database setting.
 * One array of topics then serves as the count and list of the possible filter and as the
 * selection list of each matching active filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.Classes;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Reporting;


namespace Priletra.life
{
    public class BerichtVerlaufskontrolleModule : BerichtEintraegeModule
    {
        public override string ModulBezeichnung { get; set; } = "Verlaufs- und Erfolgskontrolle";
        public override string ModulBezeichnungIntern { get; set; } = "VerlaufsErfolgskontrolle";
        public BerichtVerlaufskontrolleModule(BerichtsmodulGruppe gruppe)
            : base(gruppe)
        {
        }

        // the section's entries, through the filters of BerichtEintraegeModule
        public override System.Collections.IEnumerable GetData(Priletra.life.data.QlDataContext db) => GetDataFromQuery(db.EintraegeVerlaufsErfolgskontrolle, db);

        public override void LoadNewData(QlDataContext db)
        {
            // The possible filter with id 4 receives the new topic count and list.
            var Kompetenzfilter = PossibleFilter.OfType< CountFilterDiscriptor > ().Where(f => f.FilterID == 4).FirstOrDefault();
            var ActMandantID = Identity.IdentityManager.ClientId;
            IEnumerable<string> items;
            // Automatic topics are read from the undeleted progress entries of the current
            // client's orders. For example, entries with topics "Ziel A", null and "Ziel A" yield
            // the single item "Ziel A". Blank checks trim the text, but the returned values are
            // untrimmed.
            if (App.ClientDbSettings.DokuUseAutoTopics)
            {
                items = db.EintraegeVerlaufsErfolgskontrolle.Where(z => z.TechDaten.Geloescht == false
                                                                        && z.Teilnahmeverlauf.Auftrag.MandantenID == ActMandantID
                                                                        && z.Thema != null
                                                                        && !string.IsNullOrEmpty(z.Thema.Trim()))

                                                            .OrderBy(z => z.Thema)
                                                            .Select(z => z.Thema)
                                                            .Distinct()
                                                            .ToArray();
            }
            else
            {
                // Otherwise the choices are the topics table rows flagged
                // IstVerlausErfolgskontrolle, either shared across clients or owned by the current
                // one.
                items = db.EinträgeThemen.Where(x => x.TechDaten.Geloescht == false 
                                                 && x.Thema != null 
                                                 && !string.IsNullOrEmpty(x.Thema.Trim()) 
                                                 && (x.MandantID.HasValue == false || x.MandantID.Value == ActMandantID) 
                                                 && x.IstVerlausErfolgskontrolle == true)
                                         .OrderBy(x => x.Thema)
                                         .Select(x => x.Thema)
                                         .Distinct()
                                         .ToArray();
            }
            // The array built by ToArray is counted in memory and reused for every filter below.
            Kompetenzfilter.Count = items.Count();
            Kompetenzfilter.TextAuswahlList = items;

            // Active text-selection filters with the same id get the list, followed by change
            // signals for the list and the selection, so both are read again.
            foreach (var textAuswahlFilter in Filter.OfType<BerichtsmodulTextAuswahlFilter>().Where(f => f.FilterID == Kompetenzfilter.FilterID).ToArray())
            {
                textAuswahlFilter.AuswahlList = items;
                textAuswahlFilter.Changed("AuswahlListe");
                textAuswahlFilter.Changed("Selected");
            }

        }
    }
}
