namespace Priletra.life.Content.Finanzen
{
    /// <summary>
    /// Values start at 1. A default of 0 matches no view.
    /// </summary>
    public enum BookingViewType
    {
        /// <summary>
        /// entspricht "Primanota"
        /// </summary>
        Primanota = 1,
        /// <summary>
        /// enspricht "Buchungskonto"
        /// </summary>
        Buchungskonto = 2,
        /// <summary>
        /// entspricht "OPOS"
        /// </summary>
        Opos = 3
    }
}
