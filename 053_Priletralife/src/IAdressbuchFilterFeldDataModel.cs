/*
 * Two contracts for address book data: a filter-field entry keyed by object and field ID, and a
 * row model filled in one SetData call.
 */
namespace Priletra.life
{
    public interface IAdressbuchFilterFeldDataModel
    {
        int ObjectID { get; set; }
        int FilterFeldID { get; set; }
        string Eintrag { get; set; }

        void SetEintragDisplayText(string DisplayText);
    }

    public interface IAdressbuchDataModel<T>
    {
        int ID { get; set; }

        /// <summary>
        /// T is unconstrained; the dictionary maps an int key to whatever entry type the
        /// implementer picks.
        /// </summary>
        void SetData(
            AdressbuchViewModel Adressbuch,
            System.Collections.Generic.Dictionary<int, T> Filterfelder,
            System.Collections.Generic.IEnumerable<Priletra.life.data.EntityClasses.Referenznummern> ReferenceNumbers);
    }
}
