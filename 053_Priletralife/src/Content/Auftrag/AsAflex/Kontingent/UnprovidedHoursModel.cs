/*
 * An immutable pair of hours and a reason, set only by the constructor.
 */
namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class UnprovidedHoursModel
    {
        public UnprovidedHoursModel(decimal hours, string reason)
        {
            Hours = hours;
            Reason = reason;
        }
        public decimal Hours { get; }

        public string Reason { get; }
    }
}
