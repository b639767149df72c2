/*
 * Template entry for a course that exposes the teacher name, or an empty string when there is
 * none.
 */
using System;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
    public class TnUnterrichteKursVorlageViewModel : TnUnterrichtVorlageViewModelBase
    {
        public Unterrichte DbEntry { get; set; }
        public String Lernziel { get; set; }
        public override String Lehrkraft
        {
            get
            {
                if (LehrkraftName is null)
                {
                    return String.Empty;
                }
                return $"{LehrkraftName}";
            }
        }
        /// <summary>
        /// This joins Lehrkraft with DbEntry.Zeitraum using ", ", so DbEntry must be set before it
        /// is read.
        /// </summary>
        public override String Details => Lehrkraft.ConcatString(DbEntry.Zeitraum.ToString(), ", ");
    }
}
