/*
 * Plain data holder pairing a company id and an int-keyed map of address strings with a name value
 * and a display name.
 */
using System.Collections.Generic;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Seltania.Vorgänge.Cache
{
    public class CachedContractData
    {
        public int CompanyId { get; set; }
        public IDictionary<int,string> Addresses { get; set; }
        public NameType Name { get; set; }
        public string Displayname { get; set; }
    }
}
