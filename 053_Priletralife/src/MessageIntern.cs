/*
 * Represents an internal message stored as a directory file, taking its author from a user lookup
 * and its date from the file's creation time. Status is not stored on its own but derived from the
 * file's type name and the read-only flag. Setting the status switches the file's document type to
 * the ".mailseen", ".mailread" or ".mailsend" type. Save writes the file back only when the
 * message is writable.
 */
namespace Priletra.life
{
    using System;
    using System.Linq;
    using System.Security;
    using System.Security.Cryptography;

    using Raldero.Types.Enums;
    using Priletra.life.data;
    using Priletra.life.data.EntityClasses;
    using Raldero.Infrastructure.IO;
    using Priletra.life.Components.Security;
    using Priletra.life.Infrastructure.DirectoryService;

    

    public class MessageIntern : Message
    {
        /// <summary>
        /// Holds the author's user ID as text, or the raw creator abbreviation when no user
        /// matches.
        /// </summary>
        public String SenderIntern;
        private readonly DateTime _Datum;

        /// <summary>
        /// WriteProtected defaults to true, so a message is read-only unless the caller passes
        /// false.
        /// </summary>
        public MessageIntern(DirectoryEntryFile file, bool WriteProtected = true)
        {
            // Es wird der Autor der Datei gesucht.
            var users = ConnectionManager.NewDataContext().User.Where(u => u.Kürzel == file.CreatedUser);
            // Only ID and Username of the first matching row are fetched, so duplicate Kürzel
            // values resolve to whichever row comes first.
            var x = users.Select(u => new { u.ID, u.Username }).FirstOrDefault();
            // When the author is unknown, both the display sender and SenderIntern fall back to
            // the creator abbreviation.
            if (x == null)
            {
                _Sender = file.CreatedUser;
                SenderIntern = file.CreatedUser;
            }
            else
            {
                _Sender = x.Username;
                SenderIntern = x.ID.ToString();
            }
            // Created must have a value, because Nullable.Value throws InvalidOperationException
            // when it does not.
            _Datum = file.Created.Value;
            _StreamFile = file;
            IsReadOnly = WriteProtected;
        }

        #region Properties ===========================================
        public override DateTime Datum
        {
            get { return _Datum; }
        }
        public override EreignisStatus Status
        {
            get
            {
                // The checks run in this order and the first hit wins: "Read" gives Ungelesen and
                // "Send" gives Versendet. Only after that does the read-only flag choose between
                // Gelesen (type name contains "Seen") and New, while a writable message is always
                // Gesendet. Contains is case-sensitive, so "read" would not match.
                if (_StreamFile.TypBezeichnung.Contains("Read"))
                {
                    return EreignisStatus.Ungelesen;
                }
                if (_StreamFile.TypBezeichnung.Contains("Send"))
                {
                    return EreignisStatus.Versendet;
                }
                if (IsReadOnly)
                {
                    if (_StreamFile.TypBezeichnung.Contains("Seen"))
                    {
                        return EreignisStatus.Gelesen;
                    }
                    else
                    {
                        return EreignisStatus.New;
                    }
                }
                else
                {
                    return EreignisStatus.Gesendet;
                }
            }
            set
            {
                // Recomputes the current status with the same rules as the getter, so an unchanged
                // value causes no type switch.
                EreignisStatus actuallStatus;
                if (_StreamFile.TypBezeichnung.Contains("Read"))
                {
                    actuallStatus = EreignisStatus.Ungelesen;
                }
                else if (_StreamFile.TypBezeichnung.Contains("Send"))
                {
                    actuallStatus = EreignisStatus.Versendet;
                }
                else if (IsReadOnly)
                {
                    if (_StreamFile.TypBezeichnung.Contains("Seen"))
                    {
                        actuallStatus = EreignisStatus.Gelesen;
                    }
                    else
                    {
                        actuallStatus = EreignisStatus.New;
                    }
                }
                else
                {
                    actuallStatus = EreignisStatus.Gesendet;
                }
                // For example, a writable file whose type name has none of the keywords counts as
                // Gesendet, and setting Versendet then points TypId at the ".mailsend" type.
                if (actuallStatus != value)
                {
                    switch (value)
                    {
                        // Verschickt and any unlisted value leave the type untouched.
                        case EreignisStatus.Verschickt: break;
                        case EreignisStatus.Gelesen:
                        case EreignisStatus.New:
                        case EreignisStatus.Gesendet:
                            // Gelesen, New and Gesendet all map to the same ".mailseen" type,
                            // using the First part of what GetDokumententypId returns.
                            _StreamFile.TypId = _StreamFile.Bibliothek.GetDokumententypId(".mailseen").First;
                            break;
                        case EreignisStatus.Ungelesen:
                            _StreamFile.TypId = _StreamFile.Bibliothek.GetDokumententypId(".mailread").First;
                            break;
                        case EreignisStatus.Versendet:
                            _StreamFile.TypId = _StreamFile.Bibliothek.GetDokumententypId(".mailsend").First;
                            break;
                        default: break;
                    }
                }
                // Only TypId on the file changes here, and it reaches storage when Save runs.
                NotifyPropertyChanged("Status");
            }
        }
        #endregion
        public override void Save(QlDataContext db)
        {
            // Skips read-only messages and messages without a file.
            if (!IsReadOnly && _StreamFile != null)
            {
                _StreamFile.Save(false);
            }
        }
    }
}
