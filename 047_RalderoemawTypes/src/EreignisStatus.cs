/*
 * Declares two plain enums backed by int values.
 */
using Priletra.emaw.data.ValueTypeClasses;

namespace Raldero.emaw.Types
{
    public enum EreignisStatus
    {
        Recieved,
        Readed,
        Processed,
        /// <summary>
        /// The explicit 10 makes Send, SENT, OK and NOK take 11 to 14, while Recieved to Processed
        /// stay 0 to 2.
        /// </summary>
        Created = 10,
        Send,
        SENT,
        OK,
        NOK
    }

    public enum UnterbringungType
    {
        AlleinOderMitPartner,
        WohnhausOderInternat,
        Außenwohngruppe,
        BetreutesWohnen,
        BeiElternOderAngehoerigen
    }
}
