/*
 * Holds a start date Von and an optional end date Bis, both set together by the constructor.
 */
using System;

namespace Priletra.life
{
    /// <summary>
    /// Defintion eines Zeitraums...
    /// </summary>
    internal struct KundenStatistikZeitraumDataModel
    {
        public DateTime Von;
        public DateTime? Bis;

        public KundenStatistikZeitraumDataModel(DateTime Von, DateTime? Bis)
        { this.Von = Von; this.Bis = Bis; }
    }
}
