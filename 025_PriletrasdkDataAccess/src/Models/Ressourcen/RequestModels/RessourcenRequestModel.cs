/*
 * Criteria for selecting resources by ID list, resource type name, resource name and feature list.
 * Only IDs is explicitly initialised, to null.
 */
using Priletra.sdk.DataAccess.Models.RequestModels;
using Priletra.sdk.DataAccess.Models.ValueTypes;
using System.Collections.Generic;

namespace Priletra.sdk.DataAccess.Models.Ressourcen.RequestModels
{
    public class RessourcenRequestModel : RequestModel
    {
        public IEnumerable<int> IDs { get; set; } = null;
        public string RessourcenArtBezeichnung { get; set; } 
        public string RessourcenBezeichnung { get; set; } 
        public IEnumerable<AllgemeinesMerkmalType> Merkmale { get; set; } 
    }
}
