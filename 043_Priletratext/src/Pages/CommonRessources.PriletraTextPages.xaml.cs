/*
 * A resource dictionary type whose constructor does nothing.
 */
namespace Priletra.text.Pages
{
    public class CommonRessources : System.Windows.ResourceDictionary
    {
        public CommonRessources()
        {
        }
    }
}
