/*
 * Reduced person view combining name with the contact fields Telefon and EMail.
 */
namespace Priletra.renvaren.AdapterModels
{
    public interface IPersonSmall
    {
        string Anrede { get; set; }          // Anrede
        string Nachname { get; set; }        // Nachname
        string Telefon { get; set; }
        string EMail { get; set; }
    }
}
