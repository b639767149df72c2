namespace Priletra.life
{
    /// <summary>
    /// Development view whose template still comes from its order-type resource file.
    /// </summary>
    public class EntwicklungThbViewModel : WeitereEntwicklungItemViewModel, IAuftragstypAbhängig
    {
    }
}
