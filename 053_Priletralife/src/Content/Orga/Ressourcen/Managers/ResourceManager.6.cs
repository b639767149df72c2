namespace Priletra.life.Content.Orga.Ressourcen.Managers
{
    public partial class ResourceManager
    {
    }
}
