/*
 * Request body extending RequestModel that narrows a membership query by the selected ID, a
 * Zeitraum and a set of features; any of the three may be left null.
 */
using Priletra.sdk.DataAccess.Models.ValueTypes;
using System.Collections.Generic;
using RequestModel = Priletra.sdk.DataAccess.Models.RequestModels.RequestModel;

namespace Priletra.sdk.DataAccess.Models.Club.RequestModels
{
    public class MitgliedschaftRequestModel : RequestModel
    {
        /// <summary>
        /// ID der aktuell ausgewählten Mitgliedschaft
        /// </summary>
        public int? ID { get; set; }

        public Zeitraum Zeitraum { get; set; }

        public IEnumerable<AllgemeinesMerkmalType> Merkmale { get; set; }
    }
}
