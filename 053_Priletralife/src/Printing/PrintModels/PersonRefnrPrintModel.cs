/*
 * Holds one string per person reference number kind. PersonPrintModel fills these by reflection,
 * matching each property name to a kind's converted short name, so a renamed property no longer
 * gets filled.
 */
namespace Priletra.life.Printing.PrintModels;

public class PersonRefnrPrintModel : PrintModelBase
{
    public string BANr { get; set; }

    public string KundenNr { get; set; }

    public string BAMFAz { get; set; }

    public string Az { get; set; }

    public string DebNr { get; set; }

    public string KredNr { get; set; }

    public string PersNr { get; set; }

    public string ABHAz { get; set; }

    public string BVAAz { get; set; }

    public string TGSAz { get; set; }

    public string SteuerNr { get; set; }
}
