/*
 * Wraps an event record (Ereignisse) and its document library as a message. Date, TraegerNr,
 * MassnahmeNr, error text and status are all read through the Data object built in the
 * two-argument constructor. Status is stored as an int on the event, and the setter only lets it
 * move along fixed transitions, raising change notifications for bindings. Save writes either the
 * attached stream file or Data, then the event itself through the caller's data context, and does
 * nothing for a read-only message.
 */
namespace Priletra.life
{
    using System;
    using System.Net.Mail;
    using System.Timers;

    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Core;

    using Raldero.Types.Enums;
    using Priletra.Navigator;
    using Priletra.life.data;
    using Priletra.connect.core;
    using Priletra.life.data.EntityClasses;
    using Priletra.life.Infrastructure.Packages;
    using Priletra.life.Messaging;
    using Raldero.Infrastructure.IO;
    using Priletra.life.Reporting;
    using Priletra.life.Components;
    using Priletra.life.Components.Mail;
    using Priletra.life.Infrastructure.Enums;
    using Priletra.life.Components.Security;
    using Priletra.life.Components.Managers;
    using Priletra.life.Infrastructure.DirectoryService;

    public class MessageEmaw : Message
    {
        public QlDataContext db;

        private emawUi.emawMessageData _Data;
        /// <summary>
        /// _Data has not been assigned yet at this point, so the condition takes the null branch.
        /// </summary>
        public MessageEmaw() { _Sender = Data == null ? null : Data.UebertragungsRichtungString; }
        public MessageEmaw(Ereignisse emaw, OnlineDokumentenBibliothek library)
        {
            // The title is "[FehlerBA] " only when the event is in error, then the event kind
            // text, then "Name, Vorname (Kundennummer)". For example, an error event with FehlerBA
            // "E1" gives "[E1] <kind> Name, Vorname (Nr)".
            Bezeichnung = (emaw.Status == (int)EreignisStatus.Fehler ? "[" + emaw.FehlerBA + "] " : "") + emawUi.EmawData.ArtToText(emaw.EreignisArt) + " " + emaw.Kunde.Name + ", " + emaw.Kunde.Vorname +
                " (" + emaw.Kunde.Kundennummer + ")";
            Data = new emawUi.emawMessageData(emaw, library){ db = db };
            // Messages built from an event start editable, so Save will write them.
            IsReadOnly = false;
        }
        public emawUi.emawMessageData Data
        {
            get { return _Data; }
            // The setter raises a "Data" change notification so bindings re-read the wrapped data.
            private set { _Data = value; NotifyPropertyChanged("Data"); }
        }
        #region Properties ===========================================
        /// <summary>
        /// These read straight through Data and its Ereignis with no null check, so they need Data
        /// to have been set by the two-argument constructor.
        /// </summary>
        public override DateTime Datum { get { return Data.EreignisDatum; } }
        public override String TraegerNr { get { return Data.Ereignis.TraegerNr; } }
        public override String MassnahmeNr { get { return Data.Ereignis.MassnahmeNr; } }
        public String ErrorText { get { return Data.Ereignis.FehlerBA; } }
        public override EreignisStatus Status
        {
            get
            {
                // A message without data reports New.
                if (Data == null)
                {
                    return EreignisStatus.New;
                }
                return (EreignisStatus)Data.Ereignis.Status;
            }
            set
            {
                if (Data != null)
                {
                    // Allowed moves are New to Verschickt or Gesendet, Gesendet to Versendet or
                    // Fehler, Gelesen to Ungelesen or Bearbeitet, and Ungelesen to Bearbeitet. Any
                    // other request leaves the stored value unchanged, so setting Gelesen on a
                    // Gesendet event does nothing.
                    switch (Data.Ereignis.Status)
                    {
                        case (int)EreignisStatus.New:
                            if (value == EreignisStatus.Verschickt || value == EreignisStatus.Gesendet)
                            {
                                Data.Ereignis.Status = (int)value;
                                // Leaving New also announces IsReadOnly, so bindings re-evaluate
                                // whether the message can be edited.
                                NotifyPropertyChanged("IsReadOnly");
                            }
                            break;
                        case (int)EreignisStatus.Gesendet:
                            if (value == EreignisStatus.Versendet || value == EreignisStatus.Fehler)
                            {
                                Data.Ereignis.Status = (int)value;
                            }
                            break;
                        case (int)EreignisStatus.Gelesen:
                            if (value == EreignisStatus.Ungelesen || value == EreignisStatus.Bearbeitet)
                            {
                                Data.Ereignis.Status = (int)value;
                            }
                            break;
                        case (int)EreignisStatus.Ungelesen:
                            if (value == EreignisStatus.Bearbeitet)
                            {
                                Data.Ereignis.Status = (int)value;
                            }
                            break;
                        default: break;
                    }
                }
                // This is raised on every set, even when Data is null or the transition was
                // refused, so bindings read back the value actually stored.
                NotifyPropertyChanged("Status");
            }
        }
        #endregion
        public override void Save(QlDataContext db)
        {
            if (!IsReadOnly)
            {
                // An attached stream file is saved in place of Data.Save(), and the event row is
                // saved in both cases.
                if (_StreamFile != null)
                {
                    _StreamFile.Save(false);
                }
                else
                {
                    Data.Save();
                }
                // This uses the db passed in, not the db field.
                Data.Ereignis.Save(db);
            }
        }
    }
}
