/*
 * Groups the events of one Maßnahme, taking its name from Data, which must be set. It also builds
 * a German summary of how many participant groups and other messages sit beneath it.
 */
using System.Linq;
using System.Windows;
using Priletra.life.data;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using System;
using Priletra.life.Qls;


namespace Priletra.life
{
    public class EmawMnGroup : EmawGroup
    {
        #region implemented abstract members of EmawGroup

        public override string Bezeichnung
        {
            get
            {
                return Data.MassnahmeBezeichnung;
            }
        }

        #endregion

        public override string GroupChildCount
        {
            get
            {
                int MsgCount = 0;
                foreach (EmawEreignis e in SubItems.OfType<EmawEreignis>())
                    MsgCount += e.GetMessageCount();
                var TnCount = SubItems.OfType<EmawTnGroup>().Count();
                // With 2 EmawTnGroup children and 1 message, this gives "(Nachrichten für 2
                // Teilnehmer und eine weitere Nachricht)"; with none and 3 messages, it gives
                // "(Keine Teilnehmerbezogenen Nachrichten und 3 weitere Nachrichten)".
                return "(" + (TnCount == 0 ? "Keine Teilnehmerbezogenen Nachrichten" : "Nachrichten für " + (TnCount == 1 ? "einen" : TnCount.ToString()) + " Teilnehmer") + (MsgCount == 1 ? " und eine weitere Nachricht" : MsgCount > 1 ? " und " + MsgCount.ToString() + " weitere Nachrichten" : "") + ")";
            }
        }

        public override int Status
        {
            get { return -2; }
        }
    }
}
