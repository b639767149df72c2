/*
 * Single or multiple selection, numbered 0 and 1 by position.
 */
namespace Priletra.life
{
    public enum SelectionModes
    {
        SingleSelection,
        MultiSelection
    }
}
