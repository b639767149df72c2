/*
 * Describes one possible assignment source for display: a name plus the kind and ID pair that
 * RessourceZuweisungsModel stores as QuelleArt and QuelleID, with the source's field/value
 * features.
 */
using Priletra.sdk.DataAccess.Models.Common;
using Priletra.sdk.DataAccess.Models.Priletra.life.Models;
using Priletra.sdk.DataAccess.Models.Priletra.text;
using Priletra.sdk.DataAccess.Models.ValueTypes;
using System.Collections.Generic;

namespace Priletra.sdk.DataAccess.Models.Ressources.Models
{
    /// <summary>
    /// Shadhowclass für Dummys vom Typ RessourcenZuweisungsquellM
    /// </summary>
    public class RessourcenZuweisungsQuelleModel
    {
        public string Anzeigename { get; set; }
        public RessourcenZuweisungQuelleArten? QuellArt { get; set; }
        public int? QuellID { get; set; }
        public IEnumerable<AllgemeinesMerkmalType> Merkmale { get; set; }
    }
}
