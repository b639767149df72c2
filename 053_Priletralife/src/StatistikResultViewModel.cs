/*
 * One row of a statistics result: a person, the order and its type, and outcome values read
 * through `Ergebnis`. The two reason properties look up their display objects in `Listings` by ID
 * on every read.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Options;

namespace Priletra.life;

public class StatistikResultViewModel
{
    public int ID { get; set; }
    public NameType Name { get; set; }
    /// <summary>
    /// Throws when `Name` is null, so `Name` must be set before this is read.
    /// </summary>
    public string PersonName => Name.ToString(NameType.NameFormat.VornameNachname);
    public string Auftrag { get; set; }
    public int AuftragID { get; set; }
    public int? PersonID { get; set; }
    public string AuftragTyp { get; set; }
    public int AuftragTypID { get; set; }
    /// <summary>
    /// Null whenever `Ergebnis` is null, as are the other values read through it.
    /// </summary>
    public int? VerbleibID => Ergebnis?.VerbleibsgrundID;
    public VerbleibsgrundDisplayViewModel Verbleibsgrund
    {
        get
        {
            if (VerbleibID != null)
                return Listings.Verbleibsgründe.Where(x => x.ID == VerbleibID.Value).SingleOrDefault();
            else
                return null;
        }
    }
    public int? BeendigungsgrundID => Ergebnis?.BeendigungsgrundID;
    public BeendigungsgrundDisplayViewModel Beendigungsgrund
    {
        get
        {
            if (BeendigungsgrundID != null)
                return Listings.Beendigungsgründe.Where(x => x.ID == BeendigungsgrundID.Value).SingleOrDefault();
            else
                return null;
        }
    }
    public int? VermittlungsArt => Ergebnis?.Vermittlungsart;
    public bool? MassnahmzielErreicht => Ergebnis?.MassnahmzielErreicht;

    public int Status { get; set; }
    public bool WarAktiv { get; set; }
    public Massnahmeergebnisse Ergebnis { get; set; }
    public TeilnahmeverlaufsStufen AktAbschnitt { get; set; }
}
