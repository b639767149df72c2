/*
 * Specialises the entry section for the conversation-note set. GetData feeds
 * db.EintraegeGespraechsnotizen through the inherited filters, and LoadNewData fills the topic
 * filter with the topics available to the current client. Two extra switches are stored in front
 * of the inherited settings string, split from it by a separator character.
 */
using Priletra.life.data;
using Priletra.life.Identity;
using Priletra.life.Resources;

namespace Priletra.life;

public class BerichtGespraechsnotizenModule : BerichtEintraegeModule
{
    public override string ModulBezeichnung { get; set; } = "Gesprächsnotizen";
    public override string ModulBezeichnungIntern { get; set; } = "Gesprächsnotizen";

    public BerichtGespraechsnotizenModule(BerichtsmodulGruppe gruppe)
        : base(gruppe)
    {

    }

    // the section's entries, through the filters of BerichtEintraegeModule
    public override System.Collections.IEnumerable GetData(Priletra.life.data.QlDataContext db) => GetDataFromQuery(db.EintraegeGespraechsnotizen, db);

    public override void LoadNewData(QlDataContext db)
    {
        // The descriptor with ID 4 is the topic filter, and its list and count are replaced below.
        var kompetenzfilter = PossibleFilter.OfType<Berichtsmodul.CountFilterDiscriptor>().Where(f => f.FilterID == 4).FirstOrDefault();

        var actMandantID = IdentityManager.ClientId;

        // With automatic topics, the choices are the distinct non-blank topics of the current
        // client's notes. Otherwise they come from the topic table, limited to rows for this
        // client or for no client and marked for conversation notes.
        var data = App.ClientDbSettings.DokuUseAutoTopics ?
            db.EintraegeGespraechsnotizen.Where(z => z.TechDaten.Geloescht == false && z.Teilnahmeverlauf.Auftrag.MandantenID == actMandantID && (z.Thema != null && z.Thema.Trim() != "")).OrderBy(z => z.Thema).Select(z => z.Thema).Distinct().ToArray() :
            db.EinträgeThemen.Where(x => x.TechDaten.Geloescht == false && x.Thema != null && x.Thema.Trim() != "" && (x.MandantID == null || x.MandantID.Value == actMandantID) && x.IstGesprächsnotizen == true).OrderBy(x => x.Thema).Select(x => x.Thema).Distinct().ToArray();

        kompetenzfilter.Count = data.Count();
        kompetenzfilter.TextAuswahlList = data;

        // Filters already placed on the section get the new list and raise change notices for both
        // the list and the selection.
        foreach (var f in Filter.OfType<BerichtsmodulTextAuswahlFilter>().Where(f => f.FilterID == kompetenzfilter.FilterID).ToArray())
        {
            f.AuswahlList = data;
            f.Changed("AuswahlListe");
            f.Changed("Selected");
        }
    }

    public bool IsGespraechspartnerSichtbar { get; set; }
    public bool IsDauerSichtbar { get; set; }

    protected override void DeSerializePropertys(string modul)
    {
        this.IsGespraechspartnerSichtbar = modul[0] == '1';
        this.IsDauerSichtbar = modul[1] == '1';

        // The separator divides the two own flags from the base string. When it is absent, the
        // base part starts right after the two flags.
        int s = modul.IndexOf('\u001F');
        if (s == -1)
        {
            base.DeSerializePropertys(modul.Substring(2));
            return;
        }

        base.DeSerializePropertys(modul.Substring(s + 1));
    }

    protected override string SerializePropertys()
    {
        // Example: partner on, duration off and base "21001" give "10", the separator, then
        // "21001".
        return (this.IsGespraechspartnerSichtbar ? "1" : "0") +
               (this.IsDauerSichtbar ? "1" : "0") +
               "\u001F" +
               base.SerializePropertys();
    }

    public override Type GetDataType => typeof(DataClassExt);

    public class DataClassExt : DataClass
    {
        public bool Show_Partner { get; set; }
        public string Partner_Eigen { get; set; }
        public string Partner_Fremd { get; set; }

        public bool Show_Dauer { get; set; }
        public string Dauer { get; set; }
    }
}
