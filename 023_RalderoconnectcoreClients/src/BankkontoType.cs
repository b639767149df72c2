namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// Bank account complex type of the data service, written from its callers (009's invoice view shows the debtor's
    /// IBAN, the creditor id and the mandate reference); 051's BankkontoType is the database side of it.
    /// </summary>
    public class BankkontoType
    {
        public virtual string IBAN { get; set; }
        public virtual string GläubigerID { get; set; }
        public virtual string Bemerkungen { get; set; }
    }
}
