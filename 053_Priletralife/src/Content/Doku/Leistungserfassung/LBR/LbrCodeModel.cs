/*
 * An empty class that serves as the element type of the code arrays in LbrEditViewModel.
 */
namespace Priletra.life.Content.Doku.Leistungserfassung.LBR
{
    public class LbrCodeModel
    {
    }
}
