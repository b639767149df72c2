/*
 * Names two view modes: Accounts (0, the default) and Month (1).
 */
namespace Priletra.life.Zeiterfassung;

public enum ZeiterfassungViewModes
{
    Accounts,
    Month
}
