// Stand-in for the Galvira FinTS banking library (not served here): the bank dialog. The stand-in
// speaks no FinTS protocol and reaches no bank server: a dialog asks for the PIN or key through the
// credential manager as the real one does, writes what it would send to the trace and the docket,
// and then ends with a communication error.
using System;
using System.Collections.Generic;
using System.Text;
using Galvira.FinTS.Online;
using Galvira.Sepa.VerificationOfPayee;

namespace Galvira.FinTS
{
    public class FinDialogResult
    {
        public FinDialogResult(FinDialogResultCode nCode, string sErrorText)
        {
            Code = nCode;
            ErrorText = sErrorText;
        }

        public FinDialogResult(Exception aException) : this(FinDialogResultCode.Exception, aException.Message) { }

        public FinDialogResultCode Code { get; private set; }
        public string ErrorText { get; private set; }
        public bool IsSuccess { get { return Code == FinDialogResultCode.Success; } }
        /// <summary>Failures after which no further order of the dialog can be sent.</summary>
        public bool IsUnrecoverableFailure { get { return Code >= FinDialogResultCode.Cancelled; } }
        public int ContinueWaitSeconds { get; set; }
        public VopResult VopResult { get; set; }
        public VopOption VopOption { get; set; }
        public string VopID { get; set; }
        public override string ToString() { return Code + (ErrorText == null ? "" : ": " + ErrorText); }
    }

    public class FinDialog
    {
        public static string ProductRegisterNo { get; set; }
        public static string ProductVersion { get; set; }

        private readonly StringBuilder m_aTrace = new StringBuilder();
        private readonly IFinDocket m_aDocket;
        private readonly FinCredentialManager m_aCredMgr;
        private bool m_fOpen;

        public FinDialog(FinContact aContact, FinCredentialManager aCredMgr, IFinDocket aDocket)
        {
            if (aContact == null)
                throw new ArgumentNullException("aContact");
            Contact = aContact;
            m_aCredMgr = aCredMgr;
            m_aDocket = aDocket;
        }

        public FinContact Contact { get; private set; }
        public string TraceText { get { return m_aTrace.ToString(); } }
        public void ClearTrace() { m_aTrace.Clear(); }

        protected void Trace(string sLine)
        {
            m_aTrace.AppendLine(DateTime.Now.ToString("HH:mm:ss") + " " + sLine);
        }

        protected void Report(int nCode, string sText)
        {
            Trace((nCode == 0 ? "" : nCode.ToString("D4") + " ") + sText);
            if (m_aDocket != null)
                m_aDocket.Append(null, nCode, sText);
        }

        /// <summary>Opens the dialog: checks the settings, gets the PIN or key, then would connect.</summary>
        public FinDialogResult BeginDialog(string sCustID)
        {
            if (string.IsNullOrEmpty(FinDialog.ProductRegisterNo))
                return _Fail(FinDialogResultCode.Error, "Keine Produktregistrierungsnummer gesetzt.");
            if (string.IsNullOrEmpty(Contact.CommAddress))
                return _Fail(FinDialogResultCode.Error, "Für den Bankzugang ist keine Adresse des Banksystems eingetragen.");
            string sCust = sCustID ?? Contact.DefaultCustID ?? Contact.UserID;
            Trace("Dialog: BLZ " + Contact.BankCode + ", Benutzer " + Contact.UserID + ", Kunde " + sCust + ", FinTS " + Contact.FinTSVersion + ", Produkt " + ProductRegisterNo + " " + ProductVersion);
            if (Contact.IsPinTan)
            {
                if (m_aCredMgr == null || m_aCredMgr.GetPin(Contact) == null)
                    return _Fail(FinDialogResultCode.Cancelled, "Die PIN-Eingabe wurde abgebrochen.");
            }
            else if (m_aCredMgr != null)
            {
                FinAuthenticateResult n = m_aCredMgr.AuthenticateContact(Contact);
                if (n != FinAuthenticateResult.Ok)
                    return _Fail(FinDialogResultCode.Cancelled, FinUtil.GetAuthenticateResultMessage(n, Contact.SecurityMediaType));
            }
            Report(0, "Verbindung zu " + Contact.CommAddress + " ...");
            return _Fail(FinDialogResultCode.CommunicationError, "Das Banksystem " + Contact.CommAddress +
                " wurde nicht erreicht: diese FinTS-Bibliothek ist ein Stand-in ohne FinTS-Protokoll.");
        }

        private FinDialogResult _Fail(FinDialogResultCode nCode, string sText)
        {
            Trace(((int)nCode).ToString("D4") + " " + sText);
            return new FinDialogResult(nCode, sText);
        }

        /// <summary>Sends one order in the open dialog.</summary>
        public FinDialogResult SendOrder(FinOrder aOrder, bool fVopOptOutPreferred)
        {
            if (aOrder == null)
                throw new ArgumentNullException("aOrder");
            Trace("Auftrag " + aOrder);
            aOrder.Result = m_fOpen ? _Fail(FinDialogResultCode.CommunicationError, "Keine Verbindung zum Banksystem.")
                                    : _Fail(FinDialogResultCode.Error, "Es ist kein Dialog geöffnet.");
            return aOrder.Result;
        }

        public FinDialogResult SendOrder(FinOrder aOrder) { return SendOrder(aOrder, true); }

        public FinDialogResult SendContinue() { return _Fail(FinDialogResultCode.Error, "Es wartet kein Auftrag auf Fortsetzung."); }

        public FinDialogResult SendConfirmationOfPayee(string sVopID) { return _Fail(FinDialogResultCode.Error, "Es wartet kein Auftrag auf Bestätigung."); }

        public void TermDialog()
        {
            if (m_fOpen)
                Trace("Dialogende");
            m_fOpen = false;
        }

        /// <summary>Administrative dialogs: each opens a dialog first.</summary>
        protected FinDialogResult RunAdminDialog(string sWhat)
        {
            Trace(sWhat);
            FinDialogResult r = BeginDialog(null);
            TermDialog();
            return r;
        }
    }
}

namespace Galvira.FinTS.Online
{
    /// <summary>Keeps PINs the user chose to save, for the running process only.</summary>
    public class FinBankingPinStore
    {
        private static readonly Dictionary<string, string> g_vPins = new Dictionary<string, string>();

        private static string _Key(FinContact aContact) { return aContact.BankCode + "/" + aContact.UserID; }

        public string GetPin(FinContact aContact)
        {
            lock (g_vPins) { string s; return g_vPins.TryGetValue(_Key(aContact), out s) ? s : null; }
        }

        public void SetPin(FinContact aContact, string sPin)
        {
            lock (g_vPins) { if (sPin == null) g_vPins.Remove(_Key(aContact)); else g_vPins[_Key(aContact)] = sPin; }
        }
    }

    public class FinBanking : FinDialog, IDisposable
    {
        public FinBanking(FinContact aContact, FinCredentialManager aCredMgr, IFinDocket aDocket) : base(aContact, aCredMgr, aDocket) { }
        public FinBanking(FinContact aContact, FinCredentialManager aCredMgr) : this(aContact, aCredMgr, null) { }
        /// <summary>The bank's notices (HIRMG/HIRMS texts) received in this dialog.</summary>
        public List<string> BankNotices { get; } = new List<string>();

        public FinDialogResult SyncContact() { return RunAdminDialog("Synchronisierung (BPD/UPD abholen)"); }
        public FinDialogResult ChangePin() { return RunAdminDialog("PIN-Änderung (HKPAE)"); }
        public FinDialogResult RevokePinBlock() { return RunAdminDialog("PIN-Sperre aufheben (HKPSA)"); }
        public FinDialogResult TanGeneratorSync() { return RunAdminDialog("TAN-Generator synchronisieren (HKTSY)"); }
        public FinDialogResult InitBankKeys() { return RunAdminDialog("Bankschlüssel abholen (HKISA)"); }
        public FinDialogResult InitUserKeys() { return RunAdminDialog("Kundenschlüssel senden (HKSAK)"); }
        public FinDialogResult KeyChangeDialog() { return RunAdminDialog("Schlüsseländerung (HKSAK)"); }
        public FinDialogResult KeyUpgradeDialog(FinContact aNewContact) { return RunAdminDialog("Profilwechsel nach " + aNewContact.SecurityProfile); }

        public void Dispose() { TermDialog(); }
    }

    /// <summary>A SEPA instant payment, whose status may have to be asked for afterwards.</summary>
    public class FinSepaInstPaymt : FinOrder
    {
        public FinSepaInstPaymt(string sOrderType, FinAcct aAcct) : base(sOrderType, aAcct) { }

        /// <summary>True while the bank has given no final status.</summary>
        public bool MustQueryStatus { get; set; }

        /// <summary>Null unless the bank announced a status query for this payment.</summary>
        public FinSepaInstPaymtStatusBuilder CreateStatusBuilder(FinContact aContact)
        {
            return MustQueryStatus ? new FinSepaInstPaymtStatusBuilder(aContact) : null;
        }
    }

    public class FinSepaInstPaymtStatusBuilder : FinOrderBuilder
    {
        public FinSepaInstPaymtStatusBuilder(FinContact aContact) : base(aContact) { }
        public int MinWaitingTime { get; set; } = 1;
        public FinSepaInstPaymt Build(FinSepaInstPaymt aPaymt) { return new FinSepaInstPaymt("HKIPS", aPaymt.OrderAcct); }
    }
}
