/*
 * Subclass of TemplateViewModel with no own members; callers recognize groups by type checks.
 */
namespace Priletra.life.Content.Library.Templates;

public class TemplateGroupViewModel : TemplateViewModel
{
    public TemplateGroupViewModel()
    {
    }
}
