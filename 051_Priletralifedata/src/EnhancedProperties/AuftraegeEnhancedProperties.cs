/*
 * Property model for a contract's extra settings, kept as JSON text: a standard billing mode, four
 * arrays of billing profiles with one nested class per kind, ASA quota, product, rounding and
 * export settings, and nullable extra flags. As an EnhancedPropertiesBase it fits PropertyManager.
 * PropertyManager writes it back by merging into the loaded text, so keys this class does not
 * declare are kept. Values present in the JSON replace the initializers below. Missing keys leave
 * the initializer, or the type's default, in place.
 */
using System;
using System.ComponentModel;

using Raldero.Types.Attributes;
using Raldero.Types.Enums;

namespace Priletra.life.data.EnhancedProperties;

public class AuftraegeEnhancedProperties : EnhancedPropertiesBase
{
    /// <summary>
    /// Values are distinct powers of two, so sources combine by bitwise OR: TeilnahmeAuftrag | Emaw
    /// is 5. No converter is attached, so the combined value is stored as that integer, and
    /// changing a member's value changes what saved JSON means. The Display2 arguments give each
    /// flag a German label, short label and description, and EnumIcon gives it an icon key.
    /// </summary>
    [Flags]
    public enum AghBillingPositionSources
    {
        [Display2(Name = "In Maßnahme eingebuchte Tn", ShortName = "Maßnahme Tn",
            Description = "Die in die Maßnahme eingebuchten, im Abrechnungszeitraum aktiven Tn, werden zur Abrechnung herangezogen.")]
        [EnumIcon("contract-user-group-small")] TeilnahmeAuftrag = 1,
        [Display2(Name = "Ausgewählte Tn", ShortName = "Tn-Auswahl",
            Description = "Die Tn, die zur Abrechnung herangezogen werden, wählt der Benutzer mithilfe des Personenfilters aus.")]
        [EnumIcon("work-user-filled-variable-small")] TeilnahmeManuell = 2,
        [Display2(Name = "Tn aus EMAW-Anforderung", ShortName = "EMAW",
            Description = "Die abzurechnenden Tn werden durch den Auftraggeber über die EMAW-Schnittstelle angefordert.")]
        [EnumIcon("EmawLogo-small")] Emaw = 4,
        [Display2(Name = "Gebuchte Ressource mit Produkt MaE", ShortName = "Ressource MaE",
            Description =
                "Die Tn, die zur Abrechnung herangezogen werden, müssen mindestens eine Ressource gebucht haben, die als Produkt dasselbe Produkt hinterlegt hat, wie im Abrechnungsprofil unter \"Produkt MaE\" eingestellt.")]
        [EnumIcon("resource")] RessourceGebuchtProduktMae = 8,
        [Display2(Name = "Gebuchte Ressource mit Produkt Mkp", ShortName = "Ressource Mkp",
            Description =
                "Die Tn, die zur Abrechnung herangezogen werden, müssen mindestens eine Ressource gebucht haben, die als Produkt dasselbe Produkt hinterlegt hat, wie im Abrechnungsprofil unter \"Produkt Mkp\" eingestellt.")]
        [EnumIcon("resource")] RessourceGebuchtProduktMkp = 16,
        /// <summary>
        /// The statement is created even without positions; the billing profile allows it alone
        /// and in one profile only.
        /// </summary>
        [Display2(Name = "Abrechnung auch ohne Tn", ShortName = "ohne Tn")]
        CreateMissing = 32
    }

    public Raldero.Types.Enums.TnAbrechnungModus StandardAbrechnungsmodus { get; set; }
    /// <summary>
    /// Each array is null when the JSON lacks it or holds null. Profiles carry their own
    /// IsDefaultProfile flag, and nothing in this class limits how many profiles set it.
    /// </summary>
    public AghBillingProfile[]? AghBillingProfiles { get; set; }
    public AvgsBillingProfile[]? AvgsBillingProfiles { get; set; }
    public BgsBillingProfile[]? BgsBillingProfiles { get; set; }
    public StandardBillingProfile[]? StandardBillingProfiles { get; set; }

    /// <summary>
    /// DefaultValue attributes here only describe a default. An instance gets the initializer's
    /// value, or the type's default where there is no initializer, and a key missing from the JSON
    /// leaves that value unchanged.
    /// </summary>
    [DefaultValue(Rounding.Standard)]
    public Rounding AsaMnQuotaRounding { get; set; }

    [DefaultValue(0)] public int AsaMnQuotaDecimals { get; set; } = 0;
    /// <summary>
    /// The defaults are written as fractions of one (0.7m, 1.0m, 1.2m), so Min lies below Mn and Mn
    /// below Max. Nothing in this class enforces that order.
    /// </summary>
    public decimal AsaMinQuotaPercent { get; set; } = 0.7m;
    public decimal AsaMaxQuotaPercent { get; set; } = 1.2m;
    public decimal AsaMnQuotaPercent { get; set; } = 1.0m;
    /// <summary>
    /// Product ids; null means none is set.
    /// </summary>
    public int? AsaProductSbb { get; set; }
    public int? AsaProductSuf { get; set; }
    public int? AsaProductBekanntheitsgrad { get; set; }
    public int? AsaProductAkquise { get; set; }
    public int? AsaProductNetzwerkarbeit { get; set; }
    public int? AsaProductSprechstundenangebote { get; set; }
    public bool AsaProductsCorrected { get; set; }

    [DefaultValue(false)] public bool AsaAddSbHoursToComments { get; set; } = false;
    [DefaultValue(AsaTemplateVersionMode.ActualTemplate)] public AsaTemplateVersionMode AsaTemplateVersionMode { get; set; }
    [DefaultValue(true)] public bool AsaRoundTransferBalance { get; set; } = true;
    [DefaultValue(true)] public bool AsaBillingUseEmaw { get; set; } = true;
    public decimal? AsaPricePerHour { get; set; }
    [DefaultValue(AsaTnExportMode.IgnoreZeroBalances)] public AsaTnExportMode AsaTnExportMode { get; set; } = AsaTnExportMode.IgnoreZeroBalances;
    [DefaultValue(false)] public bool AsaSbbTnRoundSufHours { get; set; }
    [DefaultValue(true)] public bool AsaSettleLastTransferBalance { get; set; } = true;
    [DefaultValue(false)] public bool AsaTransferYearlyTransferBalance { get; set; }
    /// <summary>
    /// Participant-level band with defaults 0.9m and 1.1m, narrower than the 0.7m to 1.2m pair
    /// above.
    /// </summary>
    public decimal AsaTnMinQuotaPercent { get; set; } = 0.9m;
    public decimal AsaTnMaxQuotaPercent { get; set; } = 1.1m;
    [DefaultValue(true)] public bool AsaLockGesprächspartnerrollen { get; set; } = true;
    [DefaultValue(null)] public bool? AngabeKiBe { get; set; }
    /// <summary>
    /// Both the array and each of its entries may be null.
    /// </summary>
    [DefaultValue(null)] public string?[]? AngabeBarrierefreiheit { get; set; }
    [DefaultValue(null)] public bool? ZusatzAngabeAgh { get; set; }
    [DefaultValue(null)] public bool? ZusatzAngabeAbh { get; set; }
    [DefaultValue(null)] public bool? ZusatzAngabeBaeReha { get; set; }
    [DefaultValue(null)] public bool? ZusatzAngabeDtz { get; set; }
    /// <summary>
    /// How the LuV texts of this contract are written: by hand, or asked of the AI service.
    /// </summary>
    [DefaultValue(EditorModes.Standard)] public EditorModes EditorSetting { get; set; }

    /// <summary>
    /// AghBillingProfile differs from the other three profile kinds, which share one member set. It
    /// holds product ids, separate summary and single invoice template ids and a DataSource, and
    /// has no InvoiceTemplateId, DebitorIds, ProcessAsBatchInvoice or GroupEntries.
    /// </summary>
    [Serializable]
    public class AghBillingProfile
    {
        [DefaultValue("Abrechnungsprofil")] public string? Name { get; set; }

        public string? FieldName { get; set; }

        [DefaultValue(false)] public bool IsDefaultProfile { get; set; }
        public int? ProduktMaeId { get; set; }
        [DefaultValue(false)] public bool PreferTnDataMaE { get; set; }
        public int? ProduktMkpId { get; set; }
        public int? ProduktFahrkostenId { get; set; }
        public int? ProduktVzId { get; set; }
        public int? SummaryInvoiceTemplateId { get; set; }
        public int? SingleInvoiceTemplateId { get; set; }
        /// <summary>
        /// Null means no source is chosen; otherwise it is an OR of flags, e.g. 9 for
        /// TeilnahmeAuftrag plus RessourceGebuchtProduktMae.
        /// </summary>
        public AghBillingPositionSources? DataSource { get; set; }
        public string? Note { get; set; }
    }

    [Serializable]
    public class AvgsBillingProfile
    {
        [DefaultValue("Abrechnungsprofil")] public string? Name { get; set; }

        public string? FieldName { get; set; }

        [DefaultValue(false)] public bool IsDefaultProfile { get; set; }
        public int? InvoiceTemplateId { get; set; }
        [DefaultValue(false)] public bool ProcessAsBatchInvoice { get; set; }
        public bool GroupEntries { get; set; }
        public int[]? DebitorIds { get; set; }
        public string? Note { get; set; }
    }

    [Serializable]
    public class BgsBillingProfile
    {
        [DefaultValue("Abrechnungsprofil")] public string? Name { get; set; }

        public string? FieldName { get; set; }

        [DefaultValue(false)] public bool IsDefaultProfile { get; set; }
        public int? InvoiceTemplateId { get; set; }
        [DefaultValue(false)] public bool ProcessAsBatchInvoice { get; set; }
        public bool GroupEntries { get; set; }
        public int[]? DebitorIds { get; set; }
        public string? Note { get; set; }
    }

    [Serializable]
    public class StandardBillingProfile
    {
        [DefaultValue("Abrechnungsprofil")] public string? Name { get; set; }

        public string? FieldName { get; set; }

        [DefaultValue(false)] public bool IsDefaultProfile { get; set; }
        public int? InvoiceTemplateId { get; set; }
        [DefaultValue(false)] public bool ProcessAsBatchInvoice { get; set; }
        [DefaultValue(false)] public bool GroupEntries { get; set; }

        public int[]? DebitorIds { get; set; }
        public string? Note { get; set; }
    }
}

/// <summary>
/// Stored as its number, 0 or 1, so inserting a member before UseLuvAsk would change what saved
/// settings mean.
/// </summary>
public enum EditorModes
{
    Standard,
    UseLuvAsk
}
