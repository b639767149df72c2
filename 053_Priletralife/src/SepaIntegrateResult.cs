/*
 * Holds counts and amounts of imported credit and debit orders, plus ExceptedFiles names.
 */
namespace Priletra.life;

public class SepaIntegrateResult
{
    public List<string> ExceptedFiles = new();
    public int ImportetCreditTransferOrders;
    public int ImportetDebitTransferOrders;

    public decimal ImportetCreditAmmount;
    public decimal ImportetDebitAmmount;
}
