/*
 * Two label-plus-level shapes: ITätigkeit stores Auspraegung as text, ISprache as nullable int.
 */
namespace Priletra.renvaren.AdapterModels
{
    public interface ITätigkeit
    {
        string Bezeichnung { get; set; }

        string Auspraegung { get; set; }
    }

    public interface ISprache
    {
        string Bezeichnung { get; set; }

        int? Ausprägung { get; set; }
    }

}
