/*
 * Lists four names for the BAMF group, covering users, error codes, transactions and transaction
 * messages.
 */
namespace Priletra.life.data
{
    public enum BAMF
    {
        DeBeVUsers,
        Errorcodes,
        Transaktionen,
        TransaktionenMeldungen,
    }
}
