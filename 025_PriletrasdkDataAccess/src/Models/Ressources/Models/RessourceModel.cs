/*
 * Plain data holder for a resource: nullable ID, short code, name, long and short descriptions,
 * and a list of field/value features. It holds no behaviour, and every property is read and
 * written as is.
 */
using Priletra.sdk.DataAccess.Models.Common;
using Priletra.sdk.DataAccess.Models.ValueTypes;
using Priletra.sdk.DataAccess.Models.Priletra.text;
using System.Collections.Generic;

namespace Priletra.sdk.DataAccess.Models.Ressources.Models
{
    /// <summary>
    /// Shadowmodell einer Ressource, ohne Archivierungs/Berechtigungsprozédere 
    /// </summary>
    public class RessourceModel
    {
        public int? ID { get; set; }
        public string Kürzel { get; set; }
        public string Bezeichnung { get; set; }
        public string Beschreibung { get; set; }
        public string KurzBeschreibung { get; set; }
        public IEnumerable<AllgemeinesMerkmalType> Merkmale { get; set; }
    }
}
