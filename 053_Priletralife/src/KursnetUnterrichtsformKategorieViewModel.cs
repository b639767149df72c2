/*
 * Pairs a display name with one group of enum members, so Unterrichtsform values can be offered as
 * named categories.
 */
using Raldero.Components.Miscellaneous;
using System.Collections.Generic;

namespace Priletra.life
{
    public class KursnetUnterrichtsformKategorieViewModel
    {
        public KursnetUnterrichtsformKategorieViewModel(string DisplayName, IEnumerable<EnumMemberInfo> Items)
        {
            this.DisplayName = DisplayName;
            this.Items = Items;
        }

        public string DisplayName { get; set; }
        public IEnumerable<EnumMemberInfo> Items { get; set; }
    }
}
