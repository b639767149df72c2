namespace Priletra.life.Managers.Data;

/// <summary>
/// One participation listed under a person in the change log.
/// </summary>
public class TnProtocolEntryModel
{
    public TnProtocolEntryModel(int ID, string Auftragname)
    {
        TnvIdentifier = ID;
        this.Auftragname = Auftragname;
    }

    /// <summary>
    /// Id aus Teilnahmeverlauf
    /// </summary>
    public int TnvIdentifier{ get; set; }
    
    /// <summary>
    /// Anzeigebezeichnung des Auftrags
    /// </summary>
    public string Auftragname { get; set; }

}
