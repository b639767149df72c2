/*
 * Holds a flat snapshot of an order for printing. The constructor copies nine scalar values from
 * the Auftraege entity. Product, site, responsibilities, interruptions, stages and reference
 * numbers stay null until the caller assigns them.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Auftrag.Stammdaten.Models;

public class AuftragPrintModel
{
    #region public properties
    public Produkte Produkt { get; set; }
    public FirmenAdressen Standort { get; set; }
    public List<AuftraegeZustaendigkeiten> Zustaendigkeiten { get; set; }
    public List<AuftraegeUnterbrechungen> Unterbrechungen { get; set; }
    public List<AuftraegeStufen> Stufen { get; set; }
    public List<Referenznummern> Referenznummern { get; set; }
    #endregion

    #region constructor
    /// <summary>
    /// A null auftrag throws NullReferenceException at the first read. Values are taken once here,
    /// so properties reassigned on the entity later are not reflected.
    /// </summary>
    public AuftragPrintModel(Auftraege auftrag)
    {
        Typ = auftrag.Typ;
        Leistungstitel = auftrag.Leistungstitel;
        Anzeigename = auftrag.Anzeigename;
        GesetzlicheGrundlage = auftrag.GesetzlicheGrundlage;
        Zeitraum = auftrag.Zeitraum;
        AnzahlTnMax = auftrag.AnzahlTnMax;
        AnzahlTnMin = auftrag.AnzahlTnMin;
        VerwendetStufen = auftrag.VerwendetStufen;
        Auftragsdatum = auftrag.Auftragsdatum;
    }
    #endregion

    #region properties
    public AuftraegeTypen Typ { get; set; }
    public string Leistungstitel { get; set; }
    public string Anzeigename { get; set; }
    public string GesetzlicheGrundlage { get; set; }
    public ZeitraumType Zeitraum { get; set; }
    /// <summary>
    /// Nullable, so a missing participant limit stays null instead of becoming zero.
    /// </summary>
    public double? AnzahlTnMin { get; set; }
    public double? AnzahlTnMax { get; set; }
    public bool VerwendetStufen { get; set; }
    public DateTime Auftragsdatum { get; set; }
    #endregion
}
