/*
 * Report module for the notes section. GetData hands the note entries to the shared query of
 * BerichtEintraegeModule, and LoadNewData refreshes the topic choices of the filter with id 4. A
 * client database setting decides whether those topics come from the notes already written for the
 * current client or from the topics table. The resulting array becomes both the count and the list
 * of the possible filter, and is then pushed to each active text-selection filter with the same
 * id, so their choices reflect the latest call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.Classes;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
    public class BerichtNotizenModule : BerichtEintraegeModule
    {
        public override string ModulBezeichnung { get; set; } = "Notizen";
        public override string ModulBezeichnungIntern { get; set; } = "Notizen";
        public BerichtNotizenModule(BerichtsmodulGruppe gruppe)
            : base(gruppe)
        {
        }

        // the section's entries, through the filters of BerichtEintraegeModule
        public override System.Collections.IEnumerable GetData(Priletra.life.data.QlDataContext db) => GetDataFromQuery(db.EintraegeNotizen, db);

        public override void LoadNewData(QlDataContext db)
        {
            // Filter id 4 is taken from the possible filters; its count and list are overwritten
            // below.
            var Kompetenzfilter = PossibleFilter.OfType<CountFilterDiscriptor>().Where(f => f.FilterID == 4).FirstOrDefault();
            var ActMandantID = Identity.IdentityManager.ClientId;

            IEnumerable<string> items;
            // With automatic topics, the choices are the distinct topics used in this client's
            // undeleted notes. For example, topics "Ziele", "Ziele", "  " and null give one item,
            // "Ziele". Values are kept untrimmed, so topics differing only in spaces stay separate
            // items.
            if (App.ClientDbSettings.DokuUseAutoTopics)
            {
                // ggf gibts Performanceprobleme wenn man alle Notizen laden muss weil das Thema komplett noch nie verwendet wurde :/
                items = db.EintraegeNotizen.Where(z => z.TechDaten.Geloescht == false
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
                // Otherwise the topics table supplies the choices: undeleted, non-blank rows
                // flagged for notes that belong to no client or to the current one.
                items = db.EinträgeThemen.Where(x => x.TechDaten.Geloescht == false
                                                 && x.Thema != null
                                                 && !string.IsNullOrEmpty(x.Thema.Trim())
                                                 && (x.MandantID.HasValue == false || x.MandantID.Value == ActMandantID)
                                                 && x.IstNotizen == true)
                                        .OrderBy(x => x.Thema)
                                        .Select(x => x.Thema)
                                        .Distinct()
                                        .ToArray();
            }
            // ToArray above ran the query once, so counting here and sharing the array below need
            // no further database access.
            Kompetenzfilter.Count = items.Count();
            Kompetenzfilter.TextAuswahlList = items;


            // Every active text-selection filter with this id receives the same list, followed by
            // change signals for both the list and the selection. The filters are copied to an
            // array before the loop.
            foreach (var textAuswahlFilter in Filter.OfType<BerichtsmodulTextAuswahlFilter>().Where(f => f.FilterID == Kompetenzfilter.FilterID).ToArray())
            {
                textAuswahlFilter.AuswahlList = items;
                textAuswahlFilter.Changed("AuswahlListe");
                textAuswahlFilter.Changed("Selected");
            }

        }

       
    }
}
