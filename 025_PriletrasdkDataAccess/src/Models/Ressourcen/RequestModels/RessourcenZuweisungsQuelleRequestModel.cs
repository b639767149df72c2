/*
 * Query for assignment sources, each identified by an ID paired with its source kind, plus
 * optional features.
 */
using Priletra.sdk.DataAccess.Models.RequestModels;
using Priletra.sdk.DataAccess.Models.ValueTypes;
using System;
using System.Collections.Generic;

namespace Priletra.sdk.DataAccess.Models.Ressourcen.RequestModels
{
    public class RessourcenZuweisungsQuelleRequestModel : RequestModel
    {
        /// <summary>
        /// Defaults to the local time at which the instance was created.
        /// </summary>
        public DateTime? Datum { get; set; } = DateTime.Now;
        public IEnumerable<Tuple<int, RessourcenZuweisungQuelleArten>> IDs { get; set; } 
        public IEnumerable<AllgemeinesMerkmalType> Merkmale { get; set; }

    }
}
