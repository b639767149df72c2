/*
 * Declares two enums, one naming an exception source, one a statement format.
 */
namespace Priletra.cash.fints
{
    public enum ExceptionSource
    {
        Unknow = 0x0,
        ServiceSync = 0x1,
        ServiceContact = 0x2,
        LogOn = 0x3,
    }

    public enum StatementFormat
    {
        None = 0,
        MT940 = 1,
        ISO8583 = 2,
        PDF = 3
    }
}
