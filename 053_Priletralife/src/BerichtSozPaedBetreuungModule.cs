/*
 * Builds a report section over social-pedagogical care entries and fills its topic filter for the
 * current client. `LoadNewData` reads either the topics used in care entries or the catalog topics
 * flagged for care, depending on a client setting. The sorted, distinct list then goes to the
 * count descriptor and to every filter already placed with its ID. Unlike the
 * training-documentation module, no extra state is serialized.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Global;
using Priletra.life.Infrastructure;
using Priletra.life.Identity;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life
{
    public class BerichtSozPaedBetreuungModule : BerichtEintraegeModule
    {
        public override string ModulBezeichnung { get; set; } = "Sozialpädagogische Betreuung";
        public override string ModulBezeichnungIntern { get; set; } = "SozialpädagogischeBetreuung";

        #region Constructor
        public BerichtSozPaedBetreuungModule(BerichtsmodulGruppe gruppe) : base(gruppe)
        {
        }

        #endregion

        #region Vorbelegung der Filter

        // the section's entries, through the filters of BerichtEintraegeModule
        public override System.Collections.IEnumerable GetData(Priletra.life.data.QlDataContext db) => GetDataFromQuery(db.EintraegeSozpaedBetreuung, db);

        /// <summary>
        /// Die Prüfmatrix der Kompetenzen
        /// </summary>
        public override void LoadNewData(QlDataContext db)
        {
            // The lookup uses the training-documentation competence filter ID here too, and the
            // descriptor must exist because of the later `!`.
            Berichtsmodul.CountFilterDiscriptor? Kompetenzfilter = PossibleFilter.OfType<Berichtsmodul.CountFilterDiscriptor>().Where(f => f.FilterID == (int)Berichtsmodul.BerichtFilterEnum.Ausbildungsdoku_Kompetenz).FirstOrDefault();
            int ActMandantID = IdentityManager.ClientId;
            IEnumerable<string> Items;
            if (App.ClientDbSettings.DokuUseAutoTopics == true)
            {
                // Takes distinct non-blank topics from undeleted care entries whose order belongs
                // to the current client.
                Items = db.EintraegeSozpaedBetreuung.Where(z => z.TechDaten.Geloescht == false && z.Teilnahmeverlauf.Auftrag.MandantenID == ActMandantID && z.Thema != null && !string.IsNullOrEmpty(z.Thema.Trim())).OrderBy(z => z.Thema).Select(z => z.Thema).Distinct().ToArray()!;
            }
            else
            {
                // Accepts catalog topics that are global or owned by the current client and
                // flagged for social-pedagogical care.
                Items = db.EinträgeThemen
                .Where(x => x.TechDaten.Geloescht == false && x.Thema != null && !string.IsNullOrEmpty(x.Thema.Trim()) && (x.MandantID == null || x.MandantID.Value == ActMandantID) && x.IstSozPädBetreuung == true)
                .OrderBy(x => x.Thema)
                .Select(x => x.Thema)
                .Distinct()!
                .ToArray();
            }

            // The descriptor's count equals the number of distinct topics found.
            Kompetenzfilter!.Count = Items.Count();
            Kompetenzfilter.TextAuswahlList = Items;

            //In alle BerichtsmodulTextAuswahlFilter, die aktuell im Filter vorhanden sind, die AuswahlList setzen
            foreach (var tempFilter in Filter.OfType<BerichtsmodulTextAuswahlFilter>().Where(f => f.FilterID==Kompetenzfilter.FilterID).ToArray())
            {
                // Each existing filter with this ID gets the new list, followed by change
                // notifications for list and selection.
                tempFilter.AuswahlList = Items;
                tempFilter.Changed(nameof(tempFilter.AuswahlListe));
                tempFilter.Changed(nameof(tempFilter.Selected));
            }
        }
        #endregion

    }
}
