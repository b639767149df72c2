using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Personenart in einem Vertrag
    /// </summary>
    public enum VerträgePersonenArtEnum
    {
        /// <summary>
        /// sonstige
        /// </summary>
        [Description("sonstige")]
        sonstige = 0,

        /// <summary>
        /// Geschäftsführer
        /// </summary>
        [Description("Geschäftsführer")]
        Geschäftsführer = 1,

        /// <summary>
        /// Verantwortlicher
        /// </summary>
        [Description("Verantwortlicher")]
        Verantwortlicher = 2,

        /// <summary>
        /// Geschäftsführer und Verantwortlicher
        /// </summary>
        [Description("Geschäftsführer und Verantwortlicher")]
        GeschäftsführerVerantwortlicher = 3,

        /// <summary>
        /// Rechnungsempfänger
        /// </summary>
        [Description("Rechnungsempfänger")]
        Rechnungsempfänger = 4,

        /// <summary>
        /// Geschäftsführer und Rechnungsempfänger
        /// </summary>
        [Description("Geschäftsführer und Rechnungsempfänger")]
        GeschäftsführerRechnungsempfänger = 5,

        /// <summary>
        /// Verantwortlicher und Rechnungsempfänger
        /// </summary>
        [Description("Verantwortlicher und Rechnungsempfänger")]
        VerantwortlicherRechnungsempfänger = 6,

        /// <summary>
        /// Geschäftsführer, Verantwortlicher und Rechnungsempfänger
        /// </summary>
        [Description("Geschäftsführer, Verantwortlicher und Rechnungsempfänger")]
        GeschäftsführerVerantwortlicherRechnungsempfänger = 7
    }
}
