/*
 * Defines the report module for psychological care entries. It passes rows of MedDatPBetreuung
 * through the shared filtering of BerichtEintraegeModule. It also fills the Kompetenzen topic
 * filter with the topics available to the current client. Its settings string puts two visibility
 * flags, one for evaluation and one for period, ahead of a unit-separator character, followed by
 * the base settings. Rows are reported as DataClassExt, which extends the base row.
 */
using Priletra.life.Types;

using System;
using System.Data;
using System.Linq;
using Priletra.life.data.EntityClasses;
using DevExpress.Data.Filtering;

namespace Priletra.life
{
    public class BerichtPsychologischeEintraegeModule : BerichtEintraegeModule
    {
        public override string ModulBezeichnung { get; set; } = "Psychologische Betreuung";
        public override string ModulBezeichnungIntern { get; set; } = "PsychologischeBetreuung";

        public BerichtPsychologischeEintraegeModule(BerichtsmodulGruppe gruppe) : base(gruppe) { }

        // the section's entries, through the filters of BerichtEintraegeModule
        public override System.Collections.IEnumerable GetData(Priletra.life.data.QlDataContext db) => GetDataFromQuery(db.MedDatPBetreuung, db);

        /// <summary>
        /// Builds the topic list in one of two ways. With automatic topics on, it takes the
        /// distinct, non-blank topics of the current client's undeleted care entries. Otherwise it
        /// takes undeleted catalogue topics flagged IstPBetreuung that belong to this client or to
        /// no client.
        /// </summary>
        public override void LoadNewData(data.QlDataContext db)
        {
            var kompfilter = PossibleFilter.OfType<CountFilterDiscriptor>().Where(f => f.FilterID == (int)EnumBerichtsmodulTextfilterFilterID.Kompetenzen).FirstOrDefault();
            int actMandantID = Identity.IdentityManager.ClientId;
            string[] themen;
            if (App.ClientDbSettings.DokuUseAutoTopics)
            {
                themen = db.MedDatPBetreuung.Where(x =>
                 x.TechDaten.Geloescht == false && x.Teilnahmeverlauf.Auftrag.MandantenID == actMandantID
                 && x.Thema != null && !string.IsNullOrEmpty(x.Thema.Trim())
                 ).OrderBy(x => x.Thema).Select(x => x.Thema).Distinct().ToArray();
            }
            else
            {
                themen = db.EinträgeThemen.Where(x => x.TechDaten.Geloescht == false && x.Thema != null && !string.IsNullOrEmpty(x.Thema.Trim())
                && (x.MandantID.HasValue == false || x.MandantID.Value == actMandantID)
                && x.IstPBetreuung == true
                ).OrderBy(x => x.Thema).Select(x => x.Thema).Distinct().ToArray();
            }
            // The same array becomes the descriptor's list and count and each active selection
            // filter's list. Each of those filters then raises change notices for both its list
            // and its selection.
            kompfilter.Count = themen.Count();
            kompfilter.TextAuswahlList = themen;
            foreach (var f in Filter.OfType<BerichtsmodulTextAuswahlFilter>().Where(f => f.FilterID == kompfilter.FilterID).ToArray())
            {
                f.AuswahlList = themen;
                f.Changed("AuswahlListe");
                f.Changed("Selected");
            }
        }


        public bool IsAuswertungSichtbar { get; set; }
        public bool IsZeitraumSichtbar { get; set; }


        /// <summary>
        /// Reads the format written by SerializePropertys, so the string needs at least two
        /// characters. The first character is the evaluation flag and the second the period flag.
        /// For example, "10" followed by the separator makes evaluation visible and period hidden.
        /// </summary>
        protected override void DeSerializePropertys(string modul)
        {
            IsAuswertungSichtbar = (modul[0] == '1');
            IsZeitraumSichtbar = (modul[1] == '1');

            var index = modul.IndexOf('\u001F');
            // Without a separator, the base settings are taken to start right after the two flag
            // characters. Otherwise they start after the first separator.
            if (index == -1)
            {
                base.DeSerializePropertys(modul.Substring(2));
            }
            else
            {
                base.DeSerializePropertys(modul.Substring(index + 1));
            }
        }

        protected override string SerializePropertys()
        {
            // The separator marks where the base settings begin, which DeSerializePropertys relies
            // on.
            return (this.IsAuswertungSichtbar ? "1" : "0") + (this.IsZeitraumSichtbar ? "1" : "0") + "\u001F" + base.SerializePropertys();
        }

        public override Type GetDataType
        {
            get
            {
                return typeof(DataClassExt);
            }
        }
        /// <summary>
        /// Row type reported by GetDataType; it adds evaluation and period text, each with its own
        /// show flag.
        /// </summary>
        public class DataClassExt : BerichtEintraegeModule.DataClass
        {
            public bool Show_Auswertung { get; set; }
            public string Auswertung { get; set; }
            public bool Show_Zeitraum { get; set; }
            public string Zeitraum { get; set; }
        }

    }
}
