/*
 * Holds two identifiers as strings, unlike the integer ID elsewhere.
 */
namespace Priletra.renvaren.AdapterModels
{
    public interface IAuftragID
    {
        string VERANSTALTUNG_ID { get; set; }

        string BEARBEITERGRUPPE_ID { get; set; }
    }
}
