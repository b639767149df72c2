namespace Raldero.Types
{
    /// <summary>
    /// A row of the participant list (implemented by TnListDaten in Priletra.life); ITnListeProperty.SetValue writes into it.
    /// </summary>
    public interface ITnListDaten
    {
    }
}
