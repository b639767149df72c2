/*
 * Builds a report section over training-documentation entries and fills its topic filter with the
 * topics the current client can choose from. `LoadNewData` picks one topic source by a client
 * setting. It hands the sorted list to the filter descriptor and to every filter instance already
 * placed with that ID. The remark-visibility flag travels with the saved module state:
 * `SerializePropertys` writes it first, and `DeSerializePropertys` strips it before the base class
 * reads the rest.
 */
#nullable enable
using Priletra.life.Global;
using Priletra.life.Infrastructure;
using Priletra.life.Identity;
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    public class BerichtAusbildungsdokuModule : BerichtEintraegeModule
    {
        public override string ModulBezeichnung { get; set; } = "Ausbildungsdokumentation";
        public override string ModulBezeichnungIntern { get; set; } = "Ausbildungsdokumentation";

        #region Constructor
        public BerichtAusbildungsdokuModule(BerichtsmodulGruppe gruppe) : base(gruppe)
        {
        }

        #endregion

        #region Vorbelegung der Filter

        // the section's entries, through the filters of BerichtEintraegeModule
        public override System.Collections.IEnumerable GetData(Priletra.life.data.QlDataContext db) => GetDataFromQuery(db.EintraegeAusbildungsdoku, db);

        /// <summary>
        /// Die Prüfmatrix der Kompetenzen
        /// </summary>
        public override void LoadNewData(QlDataContext db)
        {
            // Assumes `PossibleFilter` contains the competence count descriptor, because it is
            // dereferenced with `!` further down.
            Berichtsmodul.CountFilterDiscriptor? Kompetenzfilter = PossibleFilter.OfType<Berichtsmodul.CountFilterDiscriptor>().Where(f => f.FilterID == (int)Berichtsmodul.BerichtFilterEnum.Ausbildungsdoku_Kompetenz).FirstOrDefault();
            int ActMandantID = IdentityManager.ClientId;
            IEnumerable<string> Items;
            // With auto topics on, choices come from topics already used in entries; otherwise
            // they come from the maintained topic catalog.
            if (App.ClientDbSettings.DokuUseAutoTopics == true)
            {
                // Keeps distinct topics of undeleted entries whose order belongs to the current
                // client, so blank and whitespace-only topics are dropped.
                Items = db.EintraegeAusbildungsdoku.Where(z => z.TechDaten.Geloescht == false && z.Teilnahmeverlauf.Auftrag.MandantenID == ActMandantID && z.Thema != null && !string.IsNullOrEmpty(z.Thema.Trim())).OrderBy(z => z.Thema).Select(z => z.Thema).Distinct().ToArray()!;
            }
            else
            {
                // Catalog topics count when they are global (no client) or belong to the current
                // client, and are flagged for training documentation.
                Items = db.EinträgeThemen
                .Where(x => x.TechDaten.Geloescht == false && x.Thema != null && !string.IsNullOrEmpty(x.Thema.Trim()) && (x.MandantID == null || x.MandantID.Value == ActMandantID) && x.IstAusbildungsdoku == true)
                .OrderBy(x => x.Thema)
                .Select(x => x.Thema)
                .Distinct()!
                .ToArray();
            }

            // `Count` is the number of distinct topics, since both queries end in `Distinct` and
            // `ToArray`.
            Kompetenzfilter!.Count = Items.Count();
            Kompetenzfilter.TextAuswahlList = Items;

            //In alle BerichtsmodulTextAuswahlFilter, die aktuell im Filter vorhanden sind, die AuswahlList setzen
            foreach (var tempFilter in Filter.OfType<BerichtsmodulTextAuswahlFilter>().Where(f => f.FilterID == Kompetenzfilter.FilterID).ToArray())
            {
                // Filters already added with this ID get the same list, and change notifications
                // for list and selection follow each assignment.
                tempFilter.AuswahlList = Items;
                tempFilter.Changed(nameof(tempFilter.AuswahlListe));
                tempFilter.Changed(nameof(tempFilter.Selected));
            }
        }
        #endregion

        #region Properties

        public bool IsBemerkungSichtbar { get; set; }

        #endregion

        /// <summary>
        /// Rows are typed as `DataClassExt` so the remark columns are available alongside the base
        /// fields.
        /// </summary>
        public override Type GetDataType => typeof(DataClassExt);

        public class DataClassExt : DataClass
        {
            public bool Show_Bemerkung { get; set; }
            public string? Bemerkung { get; set; }
        }

        protected override void DeSerializePropertys(string modul)
        {
            // The first character carries the remark flag: "1" means visible, and anything else
            // means hidden.
            IsBemerkungSichtbar = modul.StartsWith("1");

            //For downwards compatibility reasons we keep the logic to accept also the old format. In the future or - in the case of a breaking change - this should be removed:
            var i = modul.IndexOf('\x1F');
            // Without the separator, the old layout of one flag character plus base data is
            // assumed, so "1abc" passes "abc". With it, "0\x1Fabc" gives i = 1 and also passes
            // "abc". A later `\x1F` stays inside the base data.
            if (i == -1)
            {
                base.DeSerializePropertys(modul.Substring(1));
            }
            else
            {
                base.DeSerializePropertys(modul.Substring(i + 1));
            }
        }

        protected override string SerializePropertys()
        {
            // The layout is flag, separator, then base state, which is the form
            // `DeSerializePropertys` reads back.
            return (IsBemerkungSichtbar == true ? "1" : "0") + "\x1F" + base.SerializePropertys();
        }
    }
}
