/*
 * Tracks a file's log status; members up to OutOfJurisdiction are numbered by position from 0 to
 * 13, while the combination and part states carry explicit values from 20 to 36.
 */
namespace Priletra.life
{
    public enum DateiLogStatus
    {
        Downloaded,
        WaitingForUpload,
        ProtocolHandled,
        Error,
        Ok,
        Nok,
        Sent,
        SendAgain,
        Delivered,
        AutoWaitingForUpload,
        AutoSent,
        AutoOk,
        AutoNok,
        OutOfJurisdiction,
        /// <summary>
        /// Inserting a member above here would renumber the positional states but leave these fixed
        /// values unchanged.
        /// </summary>
        WaitingForCombination = 20,
        Combined = 21,
        WaitingForUploadPart = 25,
        SentPart = 30,
        OkPart=35,
        NokPart=36
    }
}
