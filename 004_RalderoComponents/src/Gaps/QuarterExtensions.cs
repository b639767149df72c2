namespace Raldero.Infrastructure.Extensions
{
    // Written from its callers (TimeSpanComboEdit and Priletra.life's statistics pages), which take
    // it from this namespace: no part holds it. The quarter itself is Raldero.Infrastructure's.
    public static class QuarterExtensions
    {
        /// <summary>
        /// The calendar quarter the date lies in.
        /// </summary>
        public static Raldero.Infrastructure.Calendar.Quarter Quarter(this DateTime date) => new(date);
    }
}
