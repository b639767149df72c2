/*
 * Filter criteria for querying resource assignments: assignment IDs, resource IDs, features,
 * names, resource type name, period, statuses and series data.
 */
using Priletra.sdk.DataAccess.Models.RequestModels;
using Priletra.sdk.DataAccess.Models.ValueTypes;
using System.Collections.Generic;

namespace Priletra.sdk.DataAccess.Models.Ressourcen.RequestModels
{
    public class RessourceZuweisungenRequestModel : RequestModel
    {
        /// <summary>
        /// Every property starts null, so a request carries only what the caller sets, and IstSerie
        /// as bool? can also be left undecided.
        /// </summary>
        public IEnumerable<int> IDs { get; set; } = null;
        public IEnumerable<int> RessourcenIDs { get; set; } = null;
        public IEnumerable<AllgemeinesMerkmalType> RessourcenMerkmale { get; set; } = null;
        public IEnumerable<string> RessourcenBezeichnungen { get; set; } = null;
        public string RessourcenArtBezeichnung { get; set; } = null;
        public Zeitraum Zeitraum { get; set; } = null;
        public IEnumerable<RessourcenZuweisungStatus> Status { get; set; } = null;
        public string WiederholungsInfo { get; set; } = null;
        public bool? IstSerie { get; set; } = null;
    }
}
