/*
 * Picks, loads and applies digital certificates for signing PDF documents and transmissions, and
 * records each use in a certificate history. The two selection methods read certificate rows from
 * a fresh data context. They check the validity range, ask for the release password on protected
 * certificates, and fall back to another certificate (the current user's or the mandant's) when
 * the first one cannot be used. The chosen row is turned into a PKCS7 or X509Certificate2
 * instance, or the user picks a PKCS#12 file from disk instead. SignPDFDoc then signs or certifies
 * a stream with that PKCS7 and draws a rendered text image into the "Signatur" form field.
 * LogCertificateUse writes the matching history entry afterwards.
 */
using Aspose.Pdf;
using Aspose.Pdf.Facades;
using Aspose.Pdf.Forms;
using seltania.controlsWPF;
using Raldero.connect.core.DataModels;
using Raldero.Components.Dialogs;
using Raldero.connect.core.Identity;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Managers.Permissions;
using Priletra.Navigator;
using Priletra.Security;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Priletra.life;

public class Signature
{
    #region Holen von Zertifikaten

    /// <summary>
    /// Ermittelt beim Ansprechpartnern hinterlegtes Zertifikat und gibt es zurück bzw.
    /// Fordert Benutzer auf, Kennwort einzugeben und gibt null bei falscher Eingabe zurück.
    /// Wird kein Zertifikat vorgefunden, wird nach dem hinterlegten persönlichen Zertifikat des Users gesucht.
    /// </summary>
    public Certificates GetCertificateForLBRAutosignature(int AdministratorID)
    {
        // The context is disposed at the end of the method, so the returned entity is detached
        // from it.
        using var DataContext = ConnectionManager.NewDataContext("GetCertificateForLBRAutosignature");

        // Takes the first row of the given administrator that actually holds certificate bytes; it
        // is null if there is none, and the whole protection and validity block below is then
        // skipped.
        var Certificate = DataContext.Certificates.FirstOrDefault(x => x.UserID == AdministratorID && x.Certificate != null);

        //geschützt?
        if (Certificate?.IsProtected == true)
        {
            // fInputRes ends up true only when the loop is left through a matching password.
            // Cancelling the input or declining a retry leaves it false.
            bool fInputRes = true;
            do
            {
                string Pwd = string.Empty;
                fInputRes = true;
                // Input.Show returns false when the user cancels; the typed text comes back
                // through the ref parameter.
                if (!Input.Show("Geben Sie das Freigabekennwort ein.", "Das beim Ansprechpartner gespeicherte Zertifikat ist geschützt. Sie benötigen das vom Zertifikatsinhaber festgelegt Freigabekennwort.", ref Pwd))
                {
                    fInputRes = false;
                    break;
                }
                // A blank entry is marked as failed, but the loop still goes on to the comparison
                // and the retry question.
                if (Pwd.Trim() == string.Empty)
                    fInputRes = false;
                // The stored release password is decrypted from ProtectedSec and compared exactly,
                // with case and surrounding spaces kept; a match leaves the loop.
                if (Pwd == Crypto.Decrypt(Certificate.ProtectedSec))
                    break;
                // Only the Retry answer repeats the prompt; any other button ends it as failed.
                if (Msg.Show("Falsche Eingabe", "Kennwort falsch", "Das eingegebene Kennwort ist nicht korrekt. Sie können die Eingabe wiederholen.", MsgButtons.ErrorCancel, MsgIcons.Error) != MsgResult.Retry)
                {
                    fInputRes = false;
                    break;
                }
            } while (true);
            // A failed or cancelled password entry discards the administrator's certificate, which
            // sends the method into the personal-certificate fallback further down.
            if (!fInputRes)
                Certificate = null;
        }

        //gültig?
        if (Certificate != null &&
            (Certificate is not { ValidFrom: not null, ValidTo: not null } ||
             !new ZeitraumType(Certificate.ValidFrom, Certificate.ValidTo).Contains(DateTime.Now)))
        {
            // The certificate is rejected if either bound of its validity range is missing or the
            // current time lies outside the range. The range test is done with
            // ZeitraumType.Contains.
            Msg.Show("Zertifikat", "Zertifikat abgelaufen", "Das beim Ansprechpartner gespeicherte Zertifikat ist nicht mehr gültig und kann deshalb nicht verwendet werden. Informieren Sie ggf. Ihren Systemadministrator.", MsgButtons.OK, MsgIcons.Error);
            Certificate = null;
        }

        // This point is reached both when no administrator certificate exists and when it was
        // dropped by the password or validity checks above.
        if (Certificate == null)
        {
            // The fallback is the logged-in user's own certificate. It is used without any
            // password prompt, even if it is marked as protected.
            var MyCert = DataContext.Certificates.FirstOrDefault(x => x.UserID == MainModule.ActUser.UserId && x.Certificate != null);
            // The question defaults to No, so only an explicit Yes takes the personal certificate.
            // Any other answer returns null.
            if (MyCert != null)
                if (Msg.Show("Zertifikat",
                             "Zertifikat fehlt",
                             $"Beim Ansprechpartner ist kein Zertifikat für die Datenübermittlung hinterlegt.<br/><br/>Soll Ihr persönliches Zertifikat für die Datenübermittlung genutzt werden?",
                             MsgButtons.YesNo,
                             MsgIcons.None,
                             MsgResult.No
                            ) == MsgResult.Yes)
                {
                    // Both validity bounds are required. A certificate with a missing bound is
                    // refused with its own message, and the method returns null.
                    if (MyCert is { ValidFrom: not null, ValidTo: not null })
                        if (new ZeitraumType(MyCert.ValidFrom, MyCert.ValidTo).Contains(DateTime.Now))
                        {
                            // This is only a warning and the certificate is still used. For
                            // example, ValidTo 10 days ahead with SignatureWarningDays 30 gives 10
                            // < 30, so the message appears first.
                            if ((MyCert.ValidTo.Value - DateTime.Now).TotalDays < App.ClientDbSettings.SignatureWarningDays)
                                Msg.Show("Zertifikat", "Zertifikat wird ungültig", $"Es wurde festgestellt, dass Ihr Zertifikat am {MyCert.ValidTo.Value.ToShortDateString()} abläuft.<br/>Es kann dann nicht mehr für die Übertragung verwendet werden.<br/><br/>Aktualisieren Sie Ihr Zertifikat.");
                            Certificate = MyCert;
                        }
                        else
                            Msg.Show("Zertifikat", "Zertifikat ungültig", $"Das gespeicherte Zertifikat ist nur im Zeitraum {new ZeitraumType(MyCert.ValidFrom, MyCert.ValidTo)} gültig und kann deshalb nicht verwendet werden.<br/><br/>Aktualisieren Sie das Zertifikat.");
                    else
                        Msg.Show("Zertifikat", "Zertifikat ungültig", "Das gespeicherte Zertifikat enthält keine vollständige Angabe zur Gültigkeit und kann deshalb nicht verwendet werden.<br/><br/>Aktualisieren Sie das Zertifikat.");
                }
        }
        // The result is the administrator's certificate, the user's personal certificate or null.
        // Callers must handle null as "no usable certificate".
        return Certificate;
    }

    /// <summary>
    /// Ermittelt das zu verwendende Zertifikat für die digitale Signatur.
    /// Überprüft das eigene Zertifikat und falls dieses nicht vorhanden bzw. falsch ist auch das Zertifikat des Mandanten (falls dies von diesem erlaubt wird).
    /// </summary>
    /// <param name="UseUserSig">Benutzer-Zertifikat verwenden</param>
    /// <param name="UseAutoSig">Zertifikat des Mandanten verwenden</param>
    /// <returns>Zertifikat-Instanz falls ein gültiges vorhanden ist, andernfalls wird null zurückgegeben.</returns>
    public Certificates GetCertificateForAutosignature(ref bool UseUserSig, ref bool UseAutoSig)
    {
        // One context serves both the user and the mandant lookups below.
        using var DataContext = ConnectionManager.NewDataContext("GetCertificateForAutosignature");
        // The user's own certificate is looked up first; the mandant certificate is only a
        // fallback.
        var Certificate = DataContext.Certificates.FirstOrDefault(x => x.UserID == MainModule.ActUser.UserId && x.Certificate != null);
        // If there is no row or a validity bound is missing, the own signature is switched off.
        // UseAutoSig is then reset by the check after this block.
        if (Certificate is not { ValidFrom: not null, ValidTo: not null })
        {
            UseUserSig = false;
        }
        else
        {
            // If the owner has switched automatic signing off on his certificate, both flags are
            // cleared. The mandant fallback below can still turn UseAutoSig back on if
            // UseAutoSignature is configured.
            if (!Certificate.UserAutoSig)
            {
                //gar nicht gewünscht
                UseUserSig = false;
                UseAutoSig = false;
            }
            else
            {
                //nicht gültig?
                if (Certificate.ValidFrom > DateTime.Now || Certificate.ValidTo < DateTime.Now)
                {
                    // An expired or not-yet-valid own certificate only disables the user
                    // signature, which lets the mandant certificate be tried next.
                    Msg.Show("Digitale Signatur", "Zertifikat abgelaufen", "Das gespeicherte Zertifikat ist nicht mehr gültig und kann deshalb nicht für die automatische Signatur verwendet werden. Aktualisieren Sie das Zertifikat.");
                    UseUserSig = false;
                }
                else
                {
                    // This warns when fewer than SignatureWarningDays remain, for example 5 days
                    // left against a setting of 14, but the certificate is still accepted.
                    if ((Certificate.ValidTo.Value - DateTime.Now).TotalDays < App.ClientDbSettings.SignatureWarningDays)
                        Msg.Show("Digitale Signatur", "Ablauf des Zertifikats", $"Es wurde festgestellt, dass Ihr Zertifikat am {Certificate.ValidTo.Value.ToShortDateString()} abläuft.<br/>Es kann dann nicht mehr für die Signatur verwendet werden.<br/><br/>Aktualisieren Sie Ihr Zertifikat.");
                    UseUserSig = true;
                }
            }
        }

        // When the own certificate is usable, UseAutoSig keeps the value the caller passed in and
        // the mandant block is skipped. Otherwise UseAutoSig is cleared here and can only become
        // true again at the end of the mandant block.
        if (!UseUserSig)
            UseAutoSig = false;

        //eigenes Zertifikat nicht vorhanden bzw. unerwünscht, jetzt mandantenspezifisches Zertifikat prüfen
        if (!UseUserSig && App.ClientDbSettings.UseAutoSignature)
        {
            // An AutoSignatureUserID of 0 or less is treated as "no mandant certificate
            // configured".
            var UserID = App.ClientDbSettings.AutoSignatureUserID;
            // AutoSignatureUserID 0 or negative means no mandant certificate is configured, and
            // UseAutoSig stays false.
            if (UserID > 0)
            {
                // Unlike the other lookups, the mandant row is matched by user ID alone, without
                // requiring stored certificate bytes.
                Certificate = DataContext.Certificates.FirstOrDefault(x => x.UserID == UserID);
                //vorhanden?
                if (Certificate == null)
                    UseAutoSig = false;
                else
                {
                    //nicht gültig?
                    if (Certificate is not { ValidFrom: not null, ValidTo: not null } || Certificate.ValidFrom > DateTime.Now || Certificate.ValidTo < DateTime.Now)
                    {
                        // This fails the mandant signature for a missing validity bound as well as
                        // for an out-of-range date.
                        Msg.Show("Digitale Signatur", "Zertifikat abgelaufen", "Das gespeicherte Zertifikat für die automatische Signatur ist nicht mehr gültig und kann deshalb nicht verwendet werden. Informieren Sie ggf. Ihren Systemadministrator.", MsgButtons.OK, MsgIcons.Error);
                        UseAutoSig = false;
                    }
                    else
                    {
                        // An unprotected mandant certificate skips the loop, so fInputRes stays
                        // true and the certificate is accepted.
                        bool fInputRes = true;
                        //geschützt?
                        if (Certificate.IsProtected)
                            do
                            {
                                string Pwd = string.Empty;
                                fInputRes = true;
                                // This is the same prompt-compare-retry cycle as in
                                // GetCertificateForLBRAutosignature. Only a password equal to the
                                // decrypted ProtectedSec leaves the loop with success.
                                if (!Input.Show("Geben Sie das Freigabekennwort ein.", "Das für die automatische Signatur zu verwendende Zertifikat ist geschützt. Sie benötigen das vom Zertifikatsinhaber festgelegt Freigabekennwort.", ref Pwd))
                                {
                                    fInputRes = false;
                                    break;
                                }
                                if (Pwd.Trim() == string.Empty)
                                    fInputRes = false;
                                if (Pwd == Crypto.Decrypt(Certificate.ProtectedSec))
                                    break;
                                // Any answer other than Retry ends the attempt, and the mandant
                                // certificate is not used.
                                if (Msg.Show("Digitale Signatur", "Kennwort falsch", "Das eingegebene Kennwort ist nicht korrekt. Sie können die Eingabe wiederholen oder den Signaturvorgang später im Postfach nachholen.", MsgButtons.ErrorCancel, MsgIcons.Error) != MsgResult.Retry)
                                {
                                    fInputRes = false;
                                    break;
                                }
                            } while (true);

                        //gültig?
                        if (fInputRes)
                        {
                            // The near-expiry warning here tells the user to inform the
                            // administrator, since the mandant certificate is not the user's own.
                            if ((Certificate.ValidTo.Value - DateTime.Now).TotalDays < App.ClientDbSettings.SignatureWarningDays)
                                Msg.Show("Digitale Signatur", "Ablauf des Zertifikats", $"Es wurde festgestellt, dass das Zertifikat für die automatische Signatur am {Certificate.ValidTo.Value.ToShortDateString()} abläuft. Es kann dann nicht mehr für die Signatur verwendet werden. Bitte informieren Sie Ihren Administrator.");

                            // At this point Certificate has been replaced by the mandant row, so
                            // the value returned below is the mandant certificate.
                            UseAutoSig = true;
                            // The success note appears only when the mandant row has its
                            // UserAutoSig flag set. The own signature was already ruled out to
                            // reach this branch.
                            if (Certificate?.UserAutoSig == true && !UseUserSig)
                                Msg.Show("Digitale Signatur", "Signatur erfolgreich", "Ihr Dokument wurde dennoch signiert, da das Zertifikat des Mandanten verwendet werden konnte.", MsgButtons.OK, MsgIcons.Information);
                        }
                        else
                            UseAutoSig = false;
                    }
                }
            }
        }

        //wenn ein Zertifikat verfügbar ist, geben wir dieses zurück
        if (UseUserSig || UseAutoSig)
            return Certificate;
        // Example: the own certificate is expired and the mandant certificate is valid and
        // unprotected. UseUserSig ends false, UseAutoSig ends true, and the mandant row is
        // returned. If neither flag is set, the result is null.
        return null;
    }

    /// <summary>
    /// Liest das in der Datenbank gespeicherte Zertifikat ein und gibt es als Instanz der PKCS7-Klasse zurück.
    /// </summary>
    /// <param name="Certificate">Datenbankeintrag für das Zertifikat</param>
    /// <returns>PKCS7-Instanz mit Zertifikat</returns>
    public PKCS7 GetPDFCertificate(Certificates Certificate)
    {
        // The value stays null if any step throws; the catch then returns null after showing the
        // error.
        PKCS7 Value = null;
        // The certificate bytes are written to a uniquely named file in a subfolder of the system
        // temp path. The PKCS7 constructor is called with a file path.
        var TempFile = Path.Combine(FileSystemHelper.EnsureDirectory(Path.GetTempPath(), "Priletra.life.temp"), $"{Guid.NewGuid()}.tmp");
        try
        {
            // The stream is disposed before PKCS7 opens the file, so all bytes are on disk when it
            // reads them.
            using (var f = new FileStream(TempFile, FileMode.Create))
            {
                f.Write(Certificate.Certificate, 0, Certificate.Certificate.Length);
                f.Flush();
                f.Close();
            }
            // The PKCS#12 password is stored encrypted in CertificateSec and decrypted only for
            // this constructor call.
            Value = new PKCS7(TempFile, Crypto.Decrypt(Certificate.CertificateSec));
        }
        catch (Exception Ex)
        {
            // Any read or password error is shown to the user and reported to the caller as null,
            // not as an exception.
            Msg.Show("Digitale Signatur", "Fehler beim Lesen des Zertifikats", Ex.Message, MsgButtons.OK, MsgIcons.Exclamation, exception: Ex);
            return null;
        }
        finally
        {
            // Deleting the temp file is tried in every case. Failures are ignored, so cleanup
            // never replaces the real result or exception.
            try
            {
                File.Delete(TempFile);
            }
            catch (Exception)
            {
            }
        }
        // Success returns the PKCS7 built from the temp file, which has already been deleted.
        return Value;
    }

    /// <summary>
    /// Liest das in der Datenbank gespeicherte Zertifikat ein und gibt es als Instanz der X509Certificate2-Klasse zurück.
    /// </summary>
    /// <param name="Certificate">Datenbankeintrag für das Zertifikat</param>
    /// <returns>X509Certificate2-Instanz mit Zertifikat</returns>
    public X509Certificate2 GetInternCertificate(Certificates Certificate)
    {
        // A null row yields null without a message, so callers can pass the result of the lookup
        // methods straight in.
        if (Certificate == null)
            return null;

        X509Certificate2 Value;
        var TempFile = Path.Combine(FileSystemHelper.EnsureDirectory(Path.GetTempPath(), "Priletra.life.temp"), $"{Guid.NewGuid()}.tmp");
        try
        {
            // The PKCS#12 blob is loaded straight from the stored bytes, with the password
            // decrypted from CertificateSec.
            Value = X509CertificateLoader.LoadPkcs12(Certificate.Certificate,
                                                     Crypto.Decrypt(Certificate.CertificateSec).AsSpan(),
                                                     X509KeyStorageFlags.DefaultKeySet,
                                                     null);
        }
        catch (Exception Ex)
        {
            // A wrong password or damaged blob is shown as a message and returns null.
            Msg.Show("Digitale Signatur", "Fehler beim Lesen des Zertifikats", Ex.Message, MsgButtons.OK, MsgIcons.Exclamation, exception: Ex);
            return null;
        }
        finally
        {
            try
            {
                File.Delete(TempFile);
            }
            catch (Exception)
            {
            }
        }
        return Value;
    }

    /// <summary>
    /// Fragt den Benutzer nach einer P12-Datei mit Zertifikat und Kennwort und prüft die Integrität. 
    /// Gibt die X509Certificate2-Instanz nach erfolgreicher Prüfung zurück.
    /// </summary>
    /// <returns>X509Certificate2-Instanz</returns>
    public X509Certificate2 GetExternCertificate()
    {
        // The dialog is disposed when the method returns, on every exit path.
        using var dlg = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog
        {
            Title = "Wählen Sie das Zertifikat",
            Multiselect = false,
            EnsureFileExists = true,
            EnsurePathExists = true
        };
        // Pwd is declared outside the loop, so on a later pass the PIN prompt starts with the
        // previously typed PIN through the ref parameter.
        string Pwd = null;
        X509Certificate2 Value = null;
        // The first filter combines .p12 and .pfx, so both are visible by default. The last filter
        // allows any file, and an unsuitable file then fails at load time.
        dlg.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter("Alle unterstützten X509-Zertifikate", "*.p12;*.pfx"));
        dlg.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter("PKCS#12 Softtoken", "*.p12"));
        dlg.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter("Privater Informationsaustausch", "*.pfx"));
        dlg.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter("Alle Dateien", "*.*"));
        string FileName;
        var fSave = false;

        // The loop repeats until the user confirms a certificate. Cancelling the file dialog at
        // any pass returns null.
        do
        {
            try
            {
                // Errors while resolving the remembered folder are swallowed. The dialog then
                // opens with whatever InitialDirectory it already had.
                dlg.InitialDirectory = Managers.FileSystem.FileSystemManager.GetDirectoryIfExists(App.Settings.LastCertificateFolder, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            }
            catch (Exception) {}

            // A cancelled dialog or an empty file name ends the method with null.
            if (dlg.ShowDialog() != Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok ||
                string.IsNullOrWhiteSpace(dlg.FileName)) return null;

            // The folder is remembered as soon as a file is picked, even if the certificate is
            // later rejected.
            App.Settings.LastCertificateFolder = Path.GetDirectoryName(dlg.FileName);

            FileName = dlg.FileName;

            // If the PIN prompt is cancelled, the loop starts over with the file dialog.
            if (Input.Show("Geben Sie die PIN ein.", "Die PIN ist ein privater Schlüssel (wie ein Kennwort), der Ihnen zum Zertifikat mitgeteilt wurde.", ref Pwd))
            {
                // This throw is outside the try below, so a blank PIN leaves the method as an
                // exception to the caller rather than as a message.
                if (Pwd.Trim() == string.Empty)
                    throw new System.Exception("Kennwort fehlt");
                try
                {
                    //unsere Software kann das nicht viel genauer machen
                    Value = X509CertificateLoader.LoadPkcs12FromFile(FileName,
                                                                     Pwd.AsSpan(),
                                                                     X509KeyStorageFlags.DefaultKeySet,
                                                                     null);

                    // The expiry string is parsed back into a date and compared with today's date.
                    // An expired certificate only causes a warning, and the user can still confirm
                    // it below.
                    if (DateTime.Parse(Value.GetExpirationDateString()) < DateTime.Now.Date)
                        Msg.Show("Digitale Signatur", "Das Zertifikat kann nicht verwendet werden.", "Es ist nicht mehr gültig. Sollte diese Aussage nicht stimmen, prüfen Sie die Datumseinstellungen Ihres PCs.", MsgButtons.OK, MsgIcons.Exclamation);

                    // Each serial-number byte is appended as a decimal number without separators.
                    // For example, bytes 1 and 42 give "142".
                    var Serial = string.Empty;
                    foreach (var r in Value.GetSerialNumber())
                        Serial += r.ToString();
                    // Yes sets fSave and ends the loop. No repeats the file selection, and a later
                    // cancel then returns null.
                    if (Msg.Show("Digitale Signatur", "Verwendung bestätigen",
                                 $"Möchten Sie das folgende Zertifikat verwenden?<br /><br />Name: <b>{Value.Subject}</b><br />Serien-Nr.: <b>{Serial}</b><br />Gültigkeit: <b>{Value.GetEffectiveDateString()}-{Value.GetExpirationDateString()}</b><br />Version: <b>{Value.Version}</b><br />Herausgeber: <b>{Value.IssuerName.Name}</b>",
                                 MsgButtons.YesNo,
                                 MsgIcons.Question) == MsgResult.Yes)
                        fSave = true;
                }
                catch (Exception Ex)
                {
                    // Any load error, such as a wrong PIN or an unreadable file, ends the method
                    // with null instead of offering another attempt.
                    Msg.Show("Digitale Signatur", "Fehler beim Lesen des Zertifikats", Ex.Message, MsgButtons.OK, MsgIcons.Warning, exception: Ex);
                    return null;
                }
            }
        } while (!fSave);

        // Only a certificate the user confirmed is returned here.
        return Value;
    }

    /// <summary>
    /// Classifies the exception types that ShowDialog may raise for an inaccessible
    /// InitialDirectory. It serves as the filter for both catch clauses in GetPDFCertificate().
    /// </summary>
    private bool IsInitialDirectoryAccessError(Exception Ex)
    {
        return Ex is IOException or UnauthorizedAccessException or Win32Exception or ArgumentException;
    }

    /// <summary>
    /// Fragt den Benutzer nach einer P12-Datei mit Zertifikat und Kennwort und prüft die Integrität und übergibt das ausgewählte Zertifikat via Instanz der PKCS7-Klasse.
    /// </summary>
    /// <returns>PKCS7-Instanz mit Zertifikat</returns>
    public PKCS7 GetPDFCertificate()
    {
        // The dialog is disposed when the method returns, including on the early returns inside
        // the loop.
        using var dlg = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog
        {
            Title = "Wählen Sie das Zertifikat",
            Multiselect = false,
            EnsureFileExists = true,
            EnsurePathExists = true
        };
        // As in GetExternCertificate, the PIN survives between passes and is offered again at the
        // next prompt.
        string Pwd = null;
        dlg.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter("Alle unterstützten X509-Zertifikate", "*.p12;*.pfx"));
        dlg.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter("PKCS#12 Softtoken", "*.p12"));
        dlg.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter("Privater Informationsaustausch", "*.pfx"));
        dlg.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter("Alle Dateien", "*.*"));
        string FileName;
        bool fSave = false;
        
        do
        {
            // Here the folder lookup is not wrapped. Problems with the directory are handled
            // instead by catching the ShowDialog failure below.
            dlg.InitialDirectory = Managers.FileSystem.FileSystemManager.GetDirectoryIfExists(App.Settings.LastCertificateFolder, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));

            Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult dialogResult;
            try
            {
                // Only the access-error types from IsInitialDirectoryAccessError are caught. Any
                // other exception from the dialog reaches the caller.
                dialogResult = dlg.ShowDialog();
            }
            catch (Exception Ex) when (IsInitialDirectoryAccessError(Ex))
            {
                // The rejected folder is kept for the message in case the fallback fails too.
                var BadInitialDirectory = dlg.InitialDirectory;
                var FallbackDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                try
                {
                    // The second attempt uses the user's Documents folder.
                    dlg.InitialDirectory = FallbackDirectory;
                    dialogResult = dlg.ShowDialog();
                }
                catch (Exception Ex2) when (IsInitialDirectoryAccessError(Ex2))
                {
                    // If both folders fail, the user gets a message naming both paths, and the
                    // method returns null.
                    var diagText = $"Der Zugriff auf die Verzeichnisse '{BadInitialDirectory}' und '{FallbackDirectory}' ist nicht möglich. Dieser Fehler tritt auf, wenn der Pfad nicht (mehr) existiert oder Sie keinen Zugriff auf diesen Pfad haben.<br/><br/>Bitte kontaktieren Sie Ihren EDV-Administrator.";
                    Msg.Show("Digitale Signatur", "Fehler beim Öffnen der Zertifikatsauswahl", diagText, MsgButtons.OK, MsgIcons.Warning, exception: Ex2);
                    return null;
                }
            }

            // A cancelled dialog or an empty file name ends the method with null.
            if (dialogResult != Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok ||
                string.IsNullOrWhiteSpace(dlg.FileName)) return null;

            // The chosen folder is stored before the PIN is checked, so the next call starts there
            // even if this attempt fails.
            App.Settings.LastCertificateFolder = Path.GetDirectoryName(dlg.FileName);

            FileName = dlg.FileName;

            // If the PIN prompt is cancelled, the loop starts over with the file dialog.
            if (Input.Show("Geben Sie die PIN ein.", "Die PIN ist ein privater Schlüssel (wie ein Kennwort), der Ihnen zum Zertifikat mitgeteilt wurde.", ref Pwd))
            {
                // The blank-PIN exception is raised outside the try, so it reaches the caller
                // instead of being shown as a message.
                if (Pwd.Trim() == string.Empty)
                    throw new System.Exception("Kennwort fehlt");
                try
                {
                    //unsere Software kann das nicht viel genauer machen
                    var objCert = X509CertificateLoader.LoadPkcs12FromFile(FileName,
                                                                           Pwd.AsSpan(),
                                                                           X509KeyStorageFlags.DefaultKeySet,
                                                                           null);

                    // Both date strings are parsed back to dates. A certificate that is not yet
                    // valid or already expired only produces a warning, and it can still be
                    // confirmed.
                    var effectiveDate = DateTime.Parse(objCert.GetEffectiveDateString());
                    var expirationDate = DateTime.Parse(objCert.GetExpirationDateString());
                    if (effectiveDate > DateTime.Now.Date || expirationDate < DateTime.Now.Date)
                        Msg.Show("Digitale Signatur", "Das Zertifikat kann nicht verwendet werden.", "Es ist nicht mehr gültig. Sollte diese Aussage nicht stimmen, prüfen Sie die Datumseinstellungen Ihres PCs.", MsgButtons.OK, MsgIcons.Exclamation);

                    // Unlike GetExternCertificate, the serial is shown in the string form the
                    // framework provides, not built from bytes.
                    var Serial = objCert.GetSerialNumberString();
                    if (Msg.Show("Digitale Signatur", "Verwendung bestätigen",
                                 $"Möchten Sie das folgende Zertifikat verwenden?<br /><br />Name: <b>{objCert.Subject}</b><br />Serien-Nr.: <b>{Serial}</b><br />Gültigkeit: <b>{effectiveDate:d} - {expirationDate:d}</b><br />Herausgeber: <b>{objCert.Issuer}</b>",
                                 MsgButtons.YesNo,
                                 MsgIcons.Question) == MsgResult.Yes)
                        fSave = true;

                    // On confirmation the PKCS7 is built from the chosen file path and the plain
                    // PIN, so no temp copy is needed.
                    if (fSave)
                        return new PKCS7(FileName, Pwd);
                }
                catch (Exception Ex)
                {
                    // A wrong PIN or unreadable file ends the method with null instead of another
                    // attempt.
                    Msg.Show("Digitale Signatur", "Fehler beim Lesen des Zertifikats", Ex.Message, MsgButtons.OK, MsgIcons.Warning, exception: Ex);
                    return null;
                }
            }
        } while (!fSave);

        return null;
    }

    #endregion

    /// <summary>
    /// Prüft, ob der angemeldete Benutzer über genügend Befugnisse verfügt, um signieren zu können
    /// </summary>
    /// <returns></returns>
    public static bool CanSign()
    {
        // Signing is allowed only for the TrustCenter and Partner user types of the user returned
        // by GetSignUser. GetSignUser is evaluated up to twice.
        return GetSignUser().Type == UserType.TrustCenter ||
               GetSignUser().Type == UserType.Partner;
    }

    /// <summary>
    /// Rechtemanagerprüfung, ob per Systemrights der Nutzer auch mit anderer Identität signieren darf
    /// </summary>
    /// <returns></returns>
    public static QlUser GetSignUser()
    {
        // The as-cast gives null when there is no page manager or its rights manager is not a
        // RightsGuard. In both cases the current user is used.
        var rm = (PageFrame.Manager?.RightManager as RightsGuard);
        // A rights-guard user that differs from the logged-in user takes precedence. This lets
        // signing run under another identity.
        return rm != null && rm.User != MainModule.ActUser ? rm.User : MainModule.ActUser;
    }

    /// <summary>
    /// Signiert ein PDF-Dokument unter Verwendung des übergebenen Zertifikats.
    /// </summary>
    /// <param name="PDFDoc">PDF-Dokument als Stream</param>
    /// <param name="PDFCert">PKCS7-Instanz mit Zertifikat</param>
    /// <param name="Traegername">Name des signierenden Trägers</param>
    /// <param name="convertToPDFA">PDF als PDF-A-1A umwandeln</param>
    /// <returns>mit Signatur versehenes PDF-Dokument als Stream</returns>
    public MemoryStream SignPDFDoc(Stream PDFDoc, PKCS7 PDFCert, string Traegername, bool convertToPDFA)
    {
        // The caller owns the returned stream. It is rewound to position 0 before it is returned.
        var SignedPDFDoc = new MemoryStream();
        try
        {
            // These settings are applied to the passed PKCS7 itself, so they also stay on it for
            // later uses by the caller.
            PDFCert.ShowProperties = false;
            // Timestamp settings are applied only when the database setting enables them. The
            // request uses SHA-512 as its digest.
            if (App.DbSettings.SignUseTimestamp)
            {
                // Credentials are sent as "username:secret" when a username is configured, and as
                // an empty string otherwise.
                var tss = new TimestampSettings(App.DbSettings.SignTimestampServerURL,
                    string.IsNullOrWhiteSpace(App.DbSettings.SignTimestampServerUsername) ? string.Empty : $"{App.DbSettings.SignTimestampServerUsername}:{App.DbSettings.SignTimestampServerUsersec}",
                    DigestHashAlgorithm.Sha512);
                PDFCert.TimestampSettings = tss;
            }

            // The document is opened from the incoming stream. In the "already signed" case below,
            // the same stream is rewound, so it must be seekable.
            Document doc = new(PDFDoc);
            // SingleOrDefault throws if more than one field is named "Signatur". The field is
            // taken from the document before any PDF/A conversion, and it is used only for its
            // page and position.
            var sigField = doc.Form.SingleOrDefault(x => x.FullName == "Signatur") as TextBoxField;

            // Conversion runs only when it is requested and the document is not yet PDF/A
            // compliant.
            if (!doc.IsPdfaCompliant && convertToPDFA)
            {
                // Objects that cannot be converted are deleted. The conversion log is written to a
                // fixed file name in the temp folder, which each run overwrites.
                doc.Convert(Path.GetTempPath() + "pdfConvertLog.xml", PdfFormat.PDF_A_1A, ConvertErrorAction.Delete);
                // The converted document is saved and reopened, so signing works on the stored
                // PDF/A form.
                MemoryStream TempPDF = new();
                doc.Save(TempPDF);
                TempPDF.Position = 0;
                doc = new Document(TempPDF);
            }

            // The signature appearance image stream must stay open until sign.Save has run, which
            // is why both usings enclose the save.
            using (var sign = new PdfFileSignature(doc))
            {
                using (var sigImgStream = new MemoryStream())
                {
                    // This certification signature forbids later changes, and it is used only in
                    // the branch without a signature field.
                    var signature = new DocMDPSignature(PDFCert, DocMDPAccessPermissions.NoChanges);
                    string reason = "Das Dokument wurde fehlerfrei übertragen.";
                    string author = MainModule.ActUser.FullName.Trim();
                    string location = Traegername;

                    // A visible signature is drawn only when the form has a "Signatur" field and
                    // the document has pages. Otherwise the document is certified on page 1 with
                    // an empty rectangle.
                    if (sigField != null && doc.Pages.Count > 0)
                    {
                        // PageIndex is zero-based and Sign expects a page number. For example,
                        // PageIndex 0 gives page 1, and a value beyond the last page is clamped to
                        // doc.Pages.Count.
                        int pageNo = (sigField.PageIndex + 1);
                        if (pageNo > doc.Pages.Count)
                            pageNo = doc.Pages.Count;

                        // The image box has a fixed size of 230 by 50, independent of the field
                        // size.
                        var textSize = new System.Windows.Size(230, 50);//default "schmale" Signatur

                        // The box is centred in the field. For example, LLX 100 and field width
                        // 300 give x0 = 100 + (300 - 230) / 2 = 135. A field narrower than 230
                        // moves the box left of the field.
                        double x0 = sigField.Rect.LLX + (sigField.Width - textSize.Width) / 2;
                        double y0 = sigField.Rect.LLY + (sigField.Height - textSize.Height) / 2;

                        var textDefinition = new Rect(x0, y0, textSize.Width, textSize.Height);

                        // The text is laid out in local coordinates starting at 0,0. Only the
                        // placement on the page uses textDefinition.
                        var textRect = new Rect(0, 0, textDefinition.Width, textDefinition.Height);
                        // The stamp has four lines: a fixed heading, the company name with Name1
                        // and Name2 joined by a space, the user's full name, and the signing date
                        // and time. The company and user lines are each cut with TrimString(39).
                        var text = new System.Windows.Media.FormattedText($"Authentifiziert durch Priletra.life"
                                                     + Environment.NewLine +
                                                     MainModule.ActMandant.Firmenname.Name1.ConcatString(MainModule.ActMandant.Firmenname.Name2, " ").TrimString(39)
                                                     + Environment.NewLine +
                                                     MainModule.ActUser.FullName.TrimString(39)
                                                     + Environment.NewLine +
                                                     string.Format("Signiert am {0:d} um {0:t} Uhr.", DateTime.Now),
                                                     System.Globalization.CultureInfo.CurrentCulture,
                                                     FlowDirection.LeftToRight, new Typeface(new FontFamily("Segoe UI, Calibri, Tahoma, Arial, Verdana"), new FontStyle(), new FontWeight(), new FontStretch()), 9, Brushes.BlueViolet, 1)
                        {
                            // With centred alignment, the origin passed to DrawText marks the
                            // horizontal middle of the text. That is why half the width is added
                            // below.
                            TextAlignment = System.Windows.TextAlignment.Center
                        };

                        //das Bild wird 10-fach vergrößert als PNG gerendert und auf der Seite wieder auf die Feldgröße skaliert - so bleibt die Schrift scharf bei geringer Dateigröße
                        int scaleFactor = 10;
                        // For example, 230 by 50 with factor 10 gives a 2300 by 500 pixel bitmap
                        // at 96 DPI.
                        var renderTarget = new RenderTargetBitmap((int)Math.Round(textRect.Width * scaleFactor), (int)Math.Round(textRect.Height * scaleFactor), 96, 96, PixelFormats.Pbgra32);
                        var drawingVisual = new DrawingVisual();
                        using (DrawingContext drawingContext = drawingVisual.RenderOpen())
                        {
                            // Everything drawn afterwards is enlarged tenfold, so the text fills
                            // the larger bitmap.
                            drawingContext.PushTransform(new ScaleTransform(scaleFactor, scaleFactor, 0.5, 0.5));
                            // The text starts at the top edge and is centred horizontally at half
                            // the box width.
                            drawingContext.DrawText(text, System.Windows.Point.Add(textRect.Location, new System.Windows.Vector(textRect.Width / 2, 0)));
                        }

                        // The visual is rendered into the bitmap only after the drawing context
                        // was closed, which finishes its content.
                        renderTarget.Render(drawingVisual);

                        var bitmapEncoder = new PngBitmapEncoder();
                        bitmapEncoder.Frames.Add(BitmapFrame.Create(renderTarget));
                        // The PNG is written to the appearance stream and rewound, so the signer
                        // reads it from the start.
                        bitmapEncoder.Save(sigImgStream);
                        sigImgStream.Position = 0;

                        // The appearance must be set before Sign is called so that Sign can use
                        // it.
                        sign.SignatureAppearanceStream = sigImgStream;

                        //Signing document
                        sign.Sign(pageNo, reason, author, location, true, new System.Drawing.Rectangle((int)Math.Round(textDefinition.X), (int)Math.Round(textDefinition.Y), (int)Math.Round(textDefinition.Width), (int)Math.Round(textDefinition.Height)), PDFCert);
                    }
                    else
                        sign.Certify(1, reason, author, location, true, new System.Drawing.Rectangle(0,0,0,0), signature);

                    // This logs whether the result is PDF/A compliant, which helps when a
                    // requested conversion did not take effect.
                    Log.Debug($"PDF/A: IsPdfaCompliant: {sign.Document.IsPdfaCompliant}; PDF-Format: {sign.Document.PdfFormat}");
                    // The signed document is written into the returned stream while the signer and
                    // the image stream are still open.
                    sign.Save(SignedPDFDoc);
                }
            }
        }
        catch (ArgumentException Ex)
        {
            // The already-signed case is recognised only by this message text. The unchanged input
            // is then copied to the result, and any other ArgumentException is rethrown.
            if (Ex.Message.Contains("at most one author signature"))
            {
                //das PDF-Dokument wurde bereits signiert => verwenden wir es einfach so
                PDFDoc.Position = 0;
                PDFDoc.CopyTo(SignedPDFDoc);
            }
            else
                throw;
        }
        // The stream is rewound in both the signed and the copied case, so callers can read it
        // straight away.
        SignedPDFDoc.Position = 0;
        return SignedPDFDoc;
    }

    /// <summary>
    /// Trägt die Verwendung des Zertifikats in die Zertifikatshistorie ein.
    /// </summary>
    /// <param name="CertID">Datenbanknummer des verwendeten Zertifikats bzw. 0, falls ein beliebiges Zertifikat verwendet wurde</param>
    /// <param name="Dokument">signiertes Dokument</param>
    public void LogCertificateUse(int CertID, string Dokument, string LbrTeilnehmer = null)
    {
        try
        {
            // Each history entry is saved in its own context and committed at once.
            using var DataContext = ConnectionManager.NewDataContext("LogCertificateUse");
            //Historie aktualisieren
            string Details = $"Das Zertifikat wurde vom Benutzer {MainModule.ActUser.FullName} ({MainModule.ActUser.Acronym}) " +
                             (string.IsNullOrWhiteSpace(LbrTeilnehmer)
                                 ? "zum Signieren des folgenden Dokumentes genutzt: " + Dokument
                                 : "zur Übermittlung der Leistungen des Tn \"" + LbrTeilnehmer + "\" genutzt.");

            // ActionText is always "Dokument signiert". Only Details tells a document signature
            // apart from a transmission for LbrTeilnehmer.
            var History = new CertificatesHistory
            {
                CertificateID = CertID,
                ActionDate = DateTime.Now,
                ActionText = "Dokument signiert",
                Details = Details
            };
            // SaveChanges failures reach the caller, because the surrounding catch rethrows them.
            DataContext.CertificatesHistory.Add(History);
            DataContext.SaveChanges();
        }
        catch
        {
            throw;
        }
    }
}
