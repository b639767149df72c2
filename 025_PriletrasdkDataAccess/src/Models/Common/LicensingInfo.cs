using System.Collections.Generic;

namespace Priletra.sdk.DataAccess.Models.Common
{
    public class LicensingInfo
    {
        /// <summary>
        /// ID der Datenbank, wenn im Request übergeben
        /// </summary>
        public int DBID { get; set; }
        /// <summary>
        /// Name der Datenbank, wenn im Request übergeben
        /// </summary>
        public string Databasename { get; set; }
        /// <summary>
        /// Status true = gültig, false = invalide
        /// </summary>
        public bool Status { get; set; }
        /// <summary>
        /// Grund, wenn Status = true
        /// </summary>
        public string StatusMessage { get; set; }
        
        /// <summary>
        /// Grund, wenn Status = false
        /// </summary>
        public string VersionViolationText { get; set; }
        /// <summary>
        /// Liste der gültigen Module, sortiert nach Modulname
        /// </summary>
        public IEnumerable<LicensingInfoModule> Modules { get; set; }

    }

    public class LicensingInfoModule
    {
        /// <summary>
        /// Modulname i.d.R aus Evolution.Leistungszugriff; Evolution.Bausteine; CRM; ModuleSachsenExtra.Standortverwaltung; usw.
        /// </summary>
        public string Modulename { get; set; }
        /// <summary>
        /// MinBerechnungsgrundlage only holds a licence count when this value is not null.
        /// </summary>
        public int? Berechnungsgrundlage { get; set; }
        /// <summary>
        /// Anzahl der Lizenzen, wenn Berechnungsgrundlage &lt;&gt; NULL
        /// </summary>
        public double? MinBerechnungsgrundlage { get; set; }
        /// <summary>
        /// Reservierter Speicher
        /// </summary>
        public int? SpeicherplatzMB { get; set; }

    }
}
