/*
 * Request options for a membership list, adding an optional Datum to the RequestModel base.
 */
using Priletra.sdk.DataAccess.Models.RequestModels;
using System;

namespace Priletra.sdk.DataAccess.Models.Ressourcen.RequestModels
{
    public class MitgliedschaftenListeRequestModel: RequestModel
    {
        public DateTime? Datum { get; set; }
    }
}
