namespace Raldero.Types.Enums
{
    using System.ComponentModel;

    /// <summary>
    /// Produktmerkmale
    /// </summary>
    [System.Flags]
    public enum Productfeatures
    {
        /// <summary>
        /// keine
        /// </summary>
        None = 0,

        /// <summary>
        /// neu
        /// </summary>
        [Description("Neu")]
        New = 1 << 0,
        /// <summary>
        /// Sonderangebot
        /// </summary>
        [Description("Sonderangebot")]
        SpecialOffer = 1 << 1,
        /// <summary>
        /// Sonderpreis
        /// </summary>
        [Description("Sonderpreis")]
        SpecialPrice = 1 << 2,
        /// <summary>
        /// Menge begrenzt
        /// </summary>
        [Description("Nur noch geringe Mengen")]
        LowPieceCount = 1 << 3,
        /// <summary>
        /// Persönlicher Code
        /// </summary>
        [Description("Persönlichen Code auswählen")]
        PersonalCode = 1 << 4,
    }
}
