using Raldero.Types.Enums;

namespace Priletra.life
{
    /// <summary>
    /// Written from the exam checks of KursmeldungenPageViewModel (no part holds it): picks the
    /// wording that fits a person's gender.
    /// </summary>
    public static class GeschlechtTextExtensions
    {
        /// <summary>
        /// Männlich gives the first text, Weiblich the second; Divers, Unbekannt and no gender give
        /// the third.
        /// </summary>
        public static string GetGeschlechtText(this Geschlecht? geschlecht, string männlich, string weiblich, string sonst) => geschlecht switch
        {
            Geschlecht.Männlich => männlich,
            Geschlecht.Weiblich => weiblich,
            _ => sonst
        };
    }
}
