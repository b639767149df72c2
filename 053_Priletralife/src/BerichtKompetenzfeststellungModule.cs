/*
 * Builds a report section listing, for the newest non-deleted goal agreement of the report's
 * participation, one row per competence with text in up to two columns. LoadNewData fills the
 * selection filter with ID 1 from the database and resets selections that no longer exist. GetData
 * then uses those selections to narrow the rows. The column kinds LeftChoose and RightChoose are
 * persisted as a short string through SerializePropertys and DeSerializePropertys, and labels and
 * order come from the Auftrag type code and the goal agreement's LuVTyp.
 */
using DevExpress.Data.Filtering;
using Raldero.Infrastructure;
using Priletra.life.data;
using Priletra.life.Ziele;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Priletra.life
{
    public class BerichtKompetenzfeststellungModule : Berichtsmodul 
    {
        public override string ModulBezeichnung { get; set; } = "Kompetenzfeststellung";
        public override string ModulBezeichnungIntern { get; set; } = "Kompetenzfeststellung";

        /// <summary>
        /// Filter 1 holds a single placeholder entry until LoadNewData replaces its list, and
        /// filter 2 is marked as a singleton.
        /// </summary>
        protected override IEnumerable<FilterDescriptor> PossibleFilter { get; set; } =new FilterDescriptor[] {
              new CountFilterDiscriptor(1) { Bezeichnung = "Basiskompetenz", Filtertype = typeof(BerichtsmodulAuswahlFilter),Singelton=false,
                  AuswahlList =new WritableTuple<int,string>[] { new WritableTuple<int,string>(0, "keine Kompetenzen geladen") }, Count =1,ModulAbhängig=true
              },             
               new FilterDescriptor(2) { Bezeichnung = "Anzeige-Tags", Filtertype = typeof(BerichtsmodulAnzeigefilter), Singelton=true },

        };

        public BerichtKompetenzfeststellungModule(BerichtsmodulGruppe gruppe) : base(gruppe)
        { 
        }

        public override void LoadNewData(QlDataContext db)
        {

            // Relies on the CountFilterDiscriptor with ID 1 declared in PossibleFilter; without it
            // myFilter is null and the assignment below throws.
            var myFilter = PossibleFilter.OfType<CountFilterDiscriptor>().Where(f => f.FilterID == 1).FirstOrDefault();

            // Keeps competences with Art 0 that are not deleted and either have no client or
            // belong to the current client. Ordering by ID after Reihenfolge keeps entries with
            // equal Reihenfolge in a fixed order.
            var kompetenzen = db.Kompetenzen.Where(z => (z.MandantID == null || z.MandantID == Identity.IdentityManager.ClientId) && z.Art == 0 && z.TechDaten.Geloescht == false)
                       .OrderBy(z => z.Reihenfolge).ThenBy(z => z.ID).Select(z => new WritableTuple<int, string>() { Item1 = z.ID, Item2 = z.Bezeichnung }).ToArray();

            myFilter.Count = kompetenzen.Length;
            myFilter.AuswahlList = kompetenzen;

            var allFilters = Filter.OfType<BerichtsmodulAuswahlFilter>().Where(f => f.FilterID == 1);
            foreach (var Fil in allFilters.ToArray())
            {
                Fil.AuswahlList = kompetenzen;

                // A selection missing from the new list is reset to 0, and GetData ignores filters
                // with Selected 0, so such a filter no longer restricts the rows.
                if (!kompetenzen.Where(k => k.Item1 == Fil.Selected).Any())
                {
                    Fil.Selected = 0;
                    
                }
                // Both notifications are raised for every filter, even when its selection was
                // kept.
                Fil.Changed("AuswahlListe");
                Fil.Changed(nameof(Fil.Selected));
            }
        }

        public  int LeftChoose { get; set; }
        public  int? RightChoose { get; set; }

        protected override void DeSerializePropertys(string modul)
        {
            // Format: the first character is the left kind's digit, and the second is the right
            // kind's digit or '_' for none. For example "31" gives Left 3 and Right 1, while "2_"
            // and "2" both give Left 2 and Right null. Each kind must be a single digit, and an
            // empty string throws at modul[0].
            this.LeftChoose = int.Parse(modul[0].ToString());
            if (modul.Length > 1)
            {
                this.RightChoose = modul[1] == '_' ? (int?)null : (int?)int.Parse(modul[1].ToString());
            }
            else
                this.RightChoose = null;
        }

        protected override string SerializePropertys()
        {
            // Mirrors DeSerializePropertys: LeftChoose 3 with RightChoose null gives "3_".
            return LeftChoose.ToString() + (RightChoose.HasValue ? RightChoose.ToString() :"_");
        }

        public override Type GetDataType => typeof(DataClass);

        /// <summary>
        /// One row per competence of the participation's current goal agreement (the newest) with a text of the left
        /// or right column's kind (LeftChoose, RightChoose: the assessment, need for support or final assessment),
        /// restricted to the basic competences chosen, named and ordered by the programme type and report kind.
        /// </summary>
        public override System.Collections.IEnumerable GetData(QlDataContext db)
        {
            var tvId = Report.TvID;
            // The highest ID counts as the current agreement. If none exists, no rows are
            // returned.
            var zv = db.Zielvereinbarungen.Where(z => z.TeilnahmeverlaufID == tvId && z.TechDaten.Geloescht == false)
                .OrderByDescending(z => z.ID)
                .Select(z => new { z.ID, z.LuVTyp, TypKürzel = z.Teilnahmeverlauf.Auftrag.Typ.Kuerzel })
                .FirstOrDefault();
            if (zv == null)
                return Array.Empty<DataClass>();

            // Without a right column, rechts equals links, so only one content type is fetched.
            int links = LeftChoose, rechts = RightChoose ?? LeftChoose;
            var query = db.ZielvereinbarungenFoerderbedarf.Where(f => f.ZielvereinbarungID == zv.ID && (f.Inhaltstyp == links || f.Inhaltstyp == rechts));
            // The cast to int? lets Contains compare against the nullable BasiskompetenzID. If no
            // filter has a selection, no restriction is applied.
            var kompetenzen = Filter.OfType<BerichtsmodulAuswahlFilter>().Where(f => f.FilterID == 1 && f.Selected != 0).Select(f => (int?)f.Selected).ToArray();
            if (kompetenzen.Any()) query = query.Where(f => kompetenzen.Contains(f.BasiskompetenzID));

            // Left marks rows of the left kind, so every row is Left when both kinds are equal.
            // Reihenfolge uses the competence's EnumID, or AlternativeID when there is no
            // BasiskompetenzID.
            var inhalte = query.Select(f => new TempDataClass
            {
                ID = f.BasiskompetenzID,
                AlternativID = f.AlternativeID,
                Kompetenz = f.Basiskompetenz.Bezeichnung,
                Inhalt = f.Inhalt,
                LuVTyp = zv.LuVTyp,
                Left = f.Inhaltstyp == links,
                TypKürzel = zv.TypKürzel,
                Reihenfolge = f.BasiskompetenzID != null ? f.Basiskompetenz.EnumID : f.AlternativeID
            }).ToArray();

            // Grouping by (ID, AlternativID) merges the left and right texts of one competence
            // into a single row. If several texts of the same kind exist, the first one wins.
            return inhalte.GroupBy(i => (i.ID, i.AlternativID))
                .Select(g =>
                {
                    var i = g.First();
                    // When both kinds are equal, the links == rechts test makes the right column
                    // repeat the left text. With RightChoose null, the right column stays empty
                    // and Show_RechteSpalte is false.
                    return new DataClass
                    {
                        Kompetenz = GetKompetenzBezeichnung(i.Kompetenz, i.LuVTyp, i.TypKürzel, i.Reihenfolge),
                        LinkeSpalteHeader = LeftChoose,
                        LinkeSpalte = g.Where(x => x.Left).Select(x => x.Inhalt).FirstOrDefault(),
                        RechteSpalteHeader = RightChoose,
                        RechteSpalte = RightChoose == null ? null : g.Where(x => !x.Left || links == rechts).Select(x => x.Inhalt).FirstOrDefault(),
                        Show_RechteSpalte = RightChoose != null,
                        Reihenfolge = i.Reihenfolge ?? 0,
                        TypKürzel = i.TypKürzel,
                        LuvTyp = i.LuVTyp
                    };
                })
                .OrderBy(Sort)
                .ToArray();
        }


        public class DataClass
        {            
            public string Kompetenz { get; set; }
            public int? LinkeSpalteHeader { get; set; }
            public string LinkeSpalte { get; set; }
            public int? RechteSpalteHeader { get; set; }
            public string RechteSpalte { get; set; }
            public bool Show_RechteSpalte { get; set; }

            /// <summary>
            /// These public fields carry the inputs that Sort needs after the row is built.
            /// </summary>
            public int Reihenfolge;
            public string TypKürzel;
            public int? LuvTyp;
        }


        /// <summary>
        /// Holds one projected content row before grouping, with Left telling which column its
        /// Inhalt belongs to.
        /// </summary>
        class TempDataClass
        {
            public int? ID;
            public int? AlternativID;
            public string Kompetenz;
            public string Inhalt;
            public int? LuVTyp;
            public bool Left;
            public string TypKürzel;
            public int? Reihenfolge;
        }


        private static string GetKompetenzBezeichnung(string KompetenzBezeichnung, int? LuvTyp, string AuftragTypKürzel, int? EnumID)
        {
            // Falls back to the stored name unless the type code, LuvTyp and EnumID are all
            // present.
            if (!string.IsNullOrWhiteSpace(AuftragTypKürzel) && LuvTyp.HasValue && EnumID.HasValue)
            {
                return Zielvereinbarung.GetKompetenzBezeichnung(ZieleKompetenzenPage.GetAuftragTyp(AuftragTypKürzel), (Raldero.Types.Enums.LuvTypen)LuvTyp.Value, KompetenzBezeichnung, (Raldero.Types.Enums.Basiskompetenz)EnumID.Value);
            }
            return KompetenzBezeichnung;
        }

        /// <summary>
        /// Without a type code, rows sort by Reihenfolge. Otherwise the key is the position of
        /// Reihenfolge in the sorted list for that type, using LuvTypen.bildung when LuvTyp is
        /// missing. For example, with the list [5, 2, 9], Reihenfolge 9 sorts as 2, and values not
        /// in the list get -1 and come first.
        /// </summary>
        private Int32 Sort(DataClass data)
        {
            var AuftragTypKürzel = data.TypKürzel;

            if (string.IsNullOrWhiteSpace(AuftragTypKürzel))
                return data.Reihenfolge;

            var _sortiertes = Zielvereinbarung.GetSortedKompetenzen(ZieleKompetenzenPage.GetAuftragTyp(AuftragTypKürzel), data.LuvTyp.HasValue ? (Raldero.Types.Enums.LuvTypen)data.LuvTyp.Value : Raldero.Types.Enums.LuvTypen.bildung).ToList();

            if (_sortiertes.Contains(data.Reihenfolge))
                return _sortiertes.IndexOf(data.Reihenfolge);
            return -1;
        }
    }
}
