/*
 * Defines the therapeutic care report module as a variant of the psychological one. It reads
 * MedDatTBetreuung and builds its topic list from that table or from catalogue topics flagged
 * IstTBetreuung. The visibility flags, their settings format and the DataClassExt row type are
 * inherited from the parent unchanged.
 */
using Priletra.life.Types;

using System;
using System.Data;
using System.Linq;
using Priletra.life.data.EntityClasses;
using DevExpress.Data.Filtering;

namespace Priletra.life
{
    public class BerichtTherapeutischeEintraegeModule : BerichtPsychologischeEintraegeModule
    {
        public override string ModulBezeichnung { get; set; } = "Therapeutische Betreuung";
        public override string ModulBezeichnungIntern { get; set; } = "TherapeutischeBetreuung";

        public BerichtTherapeutischeEintraegeModule(BerichtsmodulGruppe gruppe) : base(gruppe) { }

        // the section's entries, through the filters of BerichtEintraegeModule
        public override System.Collections.IEnumerable GetData(Priletra.life.data.QlDataContext db) => GetDataFromQuery(db.MedDatTBetreuung, db);

        /// <summary>
        /// Follows the same steps as the parent's LoadNewData, but with this care type's table and
        /// catalogue flag. The current client's topic array is set as the count and list on the
        /// Kompetenzen descriptor. It is also handed to each active selection filter with that ID,
        /// which then signals changes to its list and selection.
        /// </summary>
        public override void LoadNewData(data.QlDataContext db)
        {
            var kompfilter = PossibleFilter.OfType<CountFilterDiscriptor>().Where(f => f.FilterID == (int)EnumBerichtsmodulTextfilterFilterID.Kompetenzen).FirstOrDefault();
            int actMandantID = Identity.IdentityManager.ClientId;
            string[] themen;
            if (App.ClientDbSettings.DokuUseAutoTopics)
            {
                themen = db.MedDatTBetreuung.Where(x =>
                 x.TechDaten.Geloescht == false && x.Teilnahmeverlauf.Auftrag.MandantenID == actMandantID
                 && x.Thema != null && !string.IsNullOrEmpty(x.Thema.Trim())
                 ).OrderBy(x => x.Thema).Select(x => x.Thema).Distinct().ToArray();
            }
            else
            {
                themen = db.EinträgeThemen.Where(x => x.TechDaten.Geloescht == false && x.Thema != null && !string.IsNullOrEmpty(x.Thema.Trim())
                && (x.MandantID.HasValue == false || x.MandantID.Value == actMandantID)
                && x.IstTBetreuung == true
                ).OrderBy(x => x.Thema).Select(x => x.Thema).Distinct().ToArray();
            }
            kompfilter.Count = themen.Count();
            kompfilter.TextAuswahlList = themen;
            foreach (var f in Filter.OfType<BerichtsmodulTextAuswahlFilter>().Where(f => f.FilterID == kompfilter.FilterID).ToArray())
            {
                f.AuswahlList = themen;
                f.Changed("AuswahlListe");
                f.Changed("Selected");
            }
        }
        /// <summary>
        /// Resolves to the parent's nested DataClassExt, so rows here carry the same evaluation and
        /// period fields.
        /// </summary>
        public override Type GetDataType
        {
            get
            {
                return typeof(DataClassExt);
            }
        }
    }
}
