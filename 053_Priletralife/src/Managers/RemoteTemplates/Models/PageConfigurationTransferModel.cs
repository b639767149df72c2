/*
 * Settable properties describing a page configuration: ribbon placement, page texts, icon, state,
 * layout and deploy date. The class is sealed, has only auto-properties and keeps the implicit
 * parameterless constructor, so a serializer can create and fill it.
 */
using System;

namespace Priletra.life.Managers.RemoteTemplates.Models {

    /// <summary>
    /// Repräsentiert eine serialisierbare Übergabeklasse für die Konfiguration einer Seite
    /// zwischen der App und der WebAPI.
    /// </summary>
    public sealed class PageConfigurationTransferModel {
        public string ID { get; set; }
        public string RibbonCategory { get; set; }
        public string RibbonGroup { get; set; }
        public string RibbonTitle { get; set; }
        public int DataCategory { get; set; }
        public string AvailableFormula { get; set; }
        public string PageTitle { get; set; }
        public string PageDescription { get; set; }
        public string PageToolTip { get; set; }
        public string Icon { get; set; }
        public Raldero.Types.Enums.CustomPageStates State { get; set; }
        public int? MandantID { get; set; }
        public int? PrintDefinitionID { get; set; }
        public string UserInfoText { get; set; }
        public int PageLayout { get; set; }
        public string LastSaveAppVersion { get; set; }
        public string RibbonProperties { get; set; }
        public string PageInternalName { get; set; }
        /// <summary>
        /// DeployDate is a non-nullable DateTime, so if it is never set it stays at
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DeployDate { get; set; }
    }
}
