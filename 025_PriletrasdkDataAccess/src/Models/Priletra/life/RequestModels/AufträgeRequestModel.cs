/*
 * Request filter by Bezeichnung with a [Flags] mask of fields to return; Standard and All both
 * equal ID | Name (value 3), which is also the default.
 */
using Priletra.sdk.DataAccess.Models.RequestModels;
using System;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.RequestModels
{
    public class AufträgeRequestModel : RequestModel
    {
        public string Bezeichnung { get; set; }


        public Fields RequestedFields { get; set; } = Fields.Standard;

        [Flags]
        public enum Fields
        {
            ID = 1,
            Name = 2,

            // Kombinationen
            Standard = ID | Name,
            All = Standard,
        }
    }
}
