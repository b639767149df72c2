/*
 * Event type description with fixed name, kind and type strings; TnEreignis decides in
 * PossibleEreignis.Clone whether the participant reference is copied.
 */
namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper.DynFieldModels;

public class DynEreignisTyp
{
    public DynEreignisTyp(string Bezeichnung, string EreignisArt, string EreignisType)
    {
        this.EreignisType = EreignisType;
        this.EreignisArt = EreignisArt;
        this.Bezeichnung = Bezeichnung;
    }

    public bool BezugsEreignis { get; set; }

    public bool TnEreignis { get; set; }

    public string EreignisType { get; }

    public string Bezeichnung { get; }

    public string EreignisArt { get; }
}
