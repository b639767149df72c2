/*
 * Wraps one order entity for contingent evaluation. The constructor copies the entity's ID and
 * display name, stores the project and debitor data passed in, and reads the EMAW flag from the
 * order config. It fetches the enhanced properties once through AufträgeManager. Every Asa setting
 * below reads through that one fetched object, and nothing here fetches it again. ProjectModel
 * groups the tender numbers, the period and the orders of a project.
 */
using System;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class OrderModel
    {
        /// <summary>
        /// Is assigned only in the constructor and backs all the Asa pass-through properties.
        /// </summary>
        readonly Priletra.life.data.EnhancedProperties.AuftraegeEnhancedProperties EnhancedProperties;

        public OrderModel(ProjectModel Project, data.EntityClasses.Auftraege Auftrag, string MRF, string Betriebsnummer, int DebitorId, string Debitor)
        {
            // Reads from Auftrag first, so a null entity throws here before anything else is
            // stored.
            Id = Auftrag.ID;
            DisplayName = Auftrag.Anzeigename;
            this.Project = Project;
            this.MRF = MRF;
            this.Betriebsnummer = Betriebsnummer;
            this.DebitorId = DebitorId;
            this.Debitor = Debitor;
            // A null config value becomes false through GetValueOrDefault.
            EmawActive = Auftrag.Konfig.IsEmawActive.GetValueOrDefault();
            // Is fetched once per OrderModel; the getters below read through this instance rather
            // than the entity.
            EnhancedProperties = Priletra.life.Managers.AufträgeManager.GetEnhancedProperties(Auftrag);
        }


        public int Id { get; set; }

        public string DisplayName { get; set; }

        public ProjectModel Project { get; set; }

        public string MRF { get; set; }

        public string Betriebsnummer { get; set; }

        public int DebitorId { get; set; }

        public string Debitor { get; set; }

        public bool EmawActive { get; set; }


        public decimal AsaMinQuotaPercent => EnhancedProperties.AsaMinQuotaPercent;
        public decimal AsaMaxQuotaPercent => EnhancedProperties.AsaMaxQuotaPercent;
        public decimal AsaMnQuotaPercent => EnhancedProperties.AsaMnQuotaPercent;
        /// <summary>
        /// Works together with AsaMnQuotaDecimals, both read from the same enhanced properties.
        /// </summary>
        public Raldero.Types.Enums.Rounding AsaMnQuotaRounding => EnhancedProperties.AsaMnQuotaRounding;
        public int AsaMnQuotaDecimals => EnhancedProperties.AsaMnQuotaDecimals;
        public bool RoundTransferBalance => EnhancedProperties.AsaRoundTransferBalance;
        public bool AddSbHoursToComments => EnhancedProperties.AsaAddSbHoursToComments;
        public bool SettleLastTransferBalance => EnhancedProperties.AsaSettleLastTransferBalance;
        public bool AsaSbbTnRoundSufHours => EnhancedProperties.AsaSbbTnRoundSufHours;
        public bool AsaTransferYearlyTransferBalance => EnhancedProperties.AsaTransferYearlyTransferBalance;
        public bool AsaBillingUseEmaw => EnhancedProperties.AsaBillingUseEmaw;
        /// <summary>
        /// The product IDs are nullable, so callers must handle a missing product.
        /// </summary>
        public int? AsaProductSbbId => EnhancedProperties.AsaProductSbb;
        public int? AsaProductSufId => EnhancedProperties.AsaProductSuf;
        public int? AsaProductBekanntheitsgradId => EnhancedProperties.AsaProductBekanntheitsgrad;
        public int? AsaProductAkquiseId => EnhancedProperties.AsaProductAkquise;
        public int? AsaProductNetzwerkarbeitId => EnhancedProperties.AsaProductNetzwerkarbeit;
        public int? AsaProductSprechstundenangeboteId => EnhancedProperties.AsaProductSprechstundenangebote;
        public Raldero.Types.Enums.AsaTnExportMode TnExportMode => EnhancedProperties.AsaTnExportMode;
        public Raldero.Types.Enums.AsaTemplateVersionMode TemplateVersionMode => EnhancedProperties.AsaTemplateVersionMode;

        /// <summary>
        /// Is the order-level price; ProjectModel has its own PricePerHour, which is set
        /// separately.
        /// </summary>
        public decimal? PricePerHour => EnhancedProperties.AsaPricePerHour;
    }

    public class ProjectModel
    {
        /// <summary>
        /// Tuple assignment copies all four arguments in one statement; PricePerHour and Orders are
        /// left unset.
        /// </summary>
        public ProjectModel(string VergabeNr, string LosNr, string LfdNr, data.ValueTypeClasses.ZeitraumType TimeSpan) =>
            (this.VergabeNr, this.LosNr, this.LfdNr, this.TimeSpan) = (VergabeNr, LosNr, LfdNr, TimeSpan);


        public string VergabeNr { get; set; }

        public string LosNr { get; set; }

        public string LfdNr { get; set; }

        /// <summary>
        /// No constructor sets this, so it stays null until assigned.
        /// </summary>
        public decimal? PricePerHour { get; set; }

        public data.ValueTypeClasses.ZeitraumType TimeSpan { get; set; }

        /// <summary>
        /// Stays null until assigned, because the constructor does not fill it.
        /// </summary>
        public System.Collections.Generic.IEnumerable<OrderModel> Orders { get; set; }
    }
}
