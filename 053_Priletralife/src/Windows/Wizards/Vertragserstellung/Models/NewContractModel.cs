using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Windows.Wizards.Vertragserstellung.Models;

/// <summary>
/// Data gathered across the wizard pages and turned into a contract on finish.
/// </summary>
public class NewContractModel
{
    public bool IsRahmenvertrag { get; set; }

    /// <summary>
    /// The number of the contract
    /// </summary>
    public int ContractNumber { get; set; }

    /// <summary>
    /// The primary key of the customer, who aquires the product contracted
    /// </summary>
    public int? CustomerId { get; set; }

    /// <summary>
    /// The primary key of the contracted product
    /// </summary>
    public int? ProductId { get; set; }

    /// <summary>
    /// The primary key of the contract type
    /// </summary>
    public int ContractType { get; set; }

    /// <summary>
    /// Internal description of the contract
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// The date the contract was ordered
    /// </summary>
    public DateTime OrderDate { get; set; } = DateTime.Now;

    /// <summary>
    /// The planned contract period
    /// </summary>
    public ZeitraumType OrderPeriod { get; set; } = new();

    /// <summary>
    /// The payment interval
    /// </summary>
    public int? Period { get; set; }

    /// <summary>
    /// The contract's runtime in months
    /// </summary>
    public int? Runtime { get; set; }

    /// <summary>
    /// The way bills will be send to the customer
    /// </summary>
    public Raldero.Types.Enums.RechnungVersandarten Rechnungsform { get; set; }

    public int? ZahlungsbedingungId { get; set; }
}
