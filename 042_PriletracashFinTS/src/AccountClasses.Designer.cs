using Raldero.Types.Attributes;

namespace Priletra.cash.fints
{
    public enum AccountClasses
    {
        [Display2("Kontokorrent-/Girokonto")]
        Giro = 0,
        [Display2("Sparkonto")]
        Savings = 1,
        [Display2("Festgeldkonto")]
        FixedtermDeposit = 2,
        [Display2("Wertpapierdepot")]
        Portfolio = 3,
        [Display2("Kredit-/Darlehenskonto ")]
        Loan = 4,
        [Display2("Kreditkartenkonto")]
        CreditCard = 5,
        [Display2("Fonds-Depot")]
        FondsPortfolio = 6,
        [Display2("Bausparvertrag")]
        BuildingSaving = 7,
        [Display2("Versicherungsvertrag")]
        Insurance = 8,
        [Display2("Sonstige")]
        Other = 9,
    }
}
