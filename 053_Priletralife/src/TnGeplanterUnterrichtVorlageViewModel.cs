/*
 * Template entry for a planned lesson that exposes a display teacher text and a details line built
 * from it.
 */
using System;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    public class TnGeplanterUnterrichtVorlageViewModel : TnUnterrichtVorlageViewModelBase
    {
        public Unterrichtsplanung DbEntry { get; set; }
        public String LehrkraftQL5 { get; set; }
        /// <summary>
        /// The order of precedence is: the name formatted as Nachname, Vorname; otherwise
        /// LehrkraftQL5; otherwise an empty string.
        /// </summary>
        public override String Lehrkraft
        {
            get
            {
                if (LehrkraftName is null)
                {
                    if (!String.IsNullOrEmpty(LehrkraftQL5))
                    {
                        return LehrkraftQL5;
                    }
                    return "";
                }
                return LehrkraftName.ToString(NameType.NameFormat.NachnameVorname);
            }
        }
        /// <summary>
        /// This joins Lehrkraft and DbEntry.Zeitraum with ", ", so DbEntry must be set.
        /// </summary>
        public override String Details => Lehrkraft.ConcatString(DbEntry.Zeitraum.ToString(), ", ");
    }
}
