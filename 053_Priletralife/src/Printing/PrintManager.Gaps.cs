using evrilix.Reporting;
using Raldero.Types.Enums;

namespace Priletra.life.Printing
{
    /// <summary>
    /// Gap: passes the report engine's log output on to an NLog logger (PrintManager.NewListLabelObject).
    /// </summary>
    public class ListLabelNLogAdapter(NLog.ILogger Logger) : ILlLogger
    {
        public void Debug(LogCategory category, string message) => Logger.Debug("{0}: {1}", category, message);
    }
}

namespace Priletra.life.Enumerations
{
    /// <summary>
    /// Gap: the participation states counted per order (PrintManager, Auftrag.Teilnehmer.*); the values of
    /// Teilnahmeverlauf.Status (Teilnahmestatus 0 to 4).
    /// </summary>
    public static class AnmeldestatusListing
    {
        public enum Value
        {
            AKTIV = Teilnahmestatus.Aktiv,
            INAKTIV = Teilnahmestatus.Inaktiv,
            ABGEBROCHEN = Teilnahmestatus.Abgebrochen,
            BEENDET = Teilnahmestatus.Beendet,
            WARTEND = Teilnahmestatus.Wartet,
        }
    }
}
