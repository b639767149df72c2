// Stand-in for the Galvira FinTS banking library (not served here): orders, their builders and the
// result fields the callers read. A builder only records what the order asks for; the results stay
// empty until a bank answers, and the stand-in reaches no bank.
using System;
using System.Collections.Generic;
using Galvira.Sepa;
using Galvira.Swift;

namespace Galvira.FinTS
{
    public class FinOrder
    {
        public FinOrder(string sOrderType, FinAcct aOrderAcct)
        {
            OrderType = sOrderType;
            OrderAcct = aOrderAcct;
        }

        /// <summary>The FinTS segment code, e.g. HKSAL.</summary>
        public string OrderType { get; private set; }
        public FinAcct OrderAcct { get; private set; }
        /// <summary>Order fields as they would go into the segment.</summary>
        public Dictionary<string, object> Parameters { get; } = new Dictionary<string, object>();
        /// <summary>Set when the order went through a bank dialog.</summary>
        public FinDialogResult Result { get; set; }
        /// <summary>The order's total amount (transfers and debits), as it is shown for confirmation.</summary>
        public FinAmount OrderAmount { get; set; }

        public override string ToString() { return OrderType + " " + (OrderAcct == null ? "" : OrderAcct.IBAN ?? OrderAcct.AcctNo); }
    }

    public abstract class FinOrderBuilder
    {
        protected FinOrderBuilder(FinContact aContact)
        {
            if (aContact == null)
                throw new ArgumentNullException("aContact");
            Contact = aContact;
        }

        public FinContact Contact { get; private set; }

        protected static T With<T>(T aOrder, params object[] vNameValues) where T : FinOrder
        {
            for (int i = 0; i + 1 < vNameValues.Length; i += 2)
                aOrder.Parameters[(string)vNameValues[i]] = vNameValues[i + 1];
            return aOrder;
        }
    }

    /// <summary>Segment types the bank offers (from its parameter data).</summary>
    public abstract class FinAdminOrderBuilder : FinOrderBuilder
    {
        private readonly string m_sOrderType;
        protected FinAdminOrderBuilder(FinContact aContact, string sOrderType) : base(aContact) { m_sOrderType = sOrderType; }
        public bool IsSupported { get { return Contact.BPD != null && Contact.BPD.SupportedOrders.Contains(m_sOrderType); } }
    }

    public class FinChangePinBuilder : FinAdminOrderBuilder
    {
        public FinChangePinBuilder(FinContact aContact) : base(aContact, "HKPAE") { }
    }

    public class FinRevokePinBlockBuilder : FinAdminOrderBuilder
    {
        public FinRevokePinBlockBuilder(FinContact aContact) : base(aContact, "HKPSA") { }
    }

    // ---- balances

    public class FinAcctBalInfo
    {
        public FinAcct Account { get; set; }
        public SwiftBalance CurrentBal { get; set; }
        public SwiftBalance IncludingPendingTransBal { get; set; }
    }

    public class FinAcctBal : FinOrder
    {
        public FinAcctBal(FinAcct aAcct) : base("HKSAL", aAcct) { }
        public FinAcctBalInfo[] AcctBals { get; set; }
    }

    public class FinAcctBalBuilder : FinOrderBuilder
    {
        public FinAcctBalBuilder(FinContact aContact) : base(aContact) { }
        public FinAcctBal Build(FinAcct aAcct, bool fAllAccts) { return With(new FinAcctBal(aAcct), "AllAccts", fAllAccts); }
    }

    public class FinCreditCardBal : FinOrder
    {
        public FinCreditCardBal(FinAcct aAcct, string sCreditCardNumber) : base("DKKKS", aAcct) { CreditCardNumber = sCreditCardNumber; }
        public string CreditCardNumber { get; private set; }
        public SwiftBalance Balance { get; set; }
    }

    public class FinCreditCardBalBuilder : FinOrderBuilder
    {
        public FinCreditCardBalBuilder(FinContact aContact) : base(aContact) { }
        public FinCreditCardBal Build(FinAcct aAcct, string sCreditCardNumber) { return new FinCreditCardBal(aAcct, sCreditCardNumber); }
    }

    // ---- movements

    public class FinAcctMvmtsSpecifiedPeriod : FinOrder
    {
        public FinAcctMvmtsSpecifiedPeriod(FinAcct aAcct) : base("HKKAZ", aAcct) { }
        /// <summary>Booked transactions (MT940) as the bank sent them.</summary>
        public SwiftStatementReader BookedTrans { get; set; }
        /// <summary>Not yet booked transactions (MT942).</summary>
        public SwiftStatementReader UnbookedTrans { get; set; }
    }

    public class FinAcctMvmtsSpecifiedPeriodBuilder : FinOrderBuilder
    {
        public FinAcctMvmtsSpecifiedPeriodBuilder(FinContact aContact) : base(aContact) { }
        public FinAcctMvmtsSpecifiedPeriod Build(FinAcct aAcct, bool fAllAccts, SwiftDate aFromDate, SwiftDate aToDate, int nMaxEntries, string sAttachPoint)
        {
            return With(new FinAcctMvmtsSpecifiedPeriod(aAcct), "AllAccts", fAllAccts, "FromDate", aFromDate, "ToDate", aToDate, "MaxEntries", nMaxEntries, "AttachPoint", sAttachPoint);
        }
    }

    public class FinCreditCardMvmt
    {
        public string CreditCardNumber { get; set; }
        public SwiftDate EntryDate { get; set; }
        public SwiftDate ValueDate { get; set; }
        public SwiftBalance Value { get; set; }
        public string Text { get; set; }
        /// <summary>The booking as the bank's card statement gives it: its date, reference, the
        /// receipt's date, the text lines and the signed amount in the account's currency.</summary>
        public SwiftDate BookingDate { get; set; }
        public string BookingRef { get; set; }
        public SwiftDate ReceiptDate { get; set; }
        public string[] TransactionText { get; set; } = new string[0];
        public FinAmount BookedAmount { get; set; }
    }

    /// <summary>A signed amount and its currency.</summary>
    public class FinAmount
    {
        public decimal Value { get; set; }
        public string Currency { get; set; }
    }

    public class FinCreditCardMvmts : FinOrder
    {
        public FinCreditCardMvmts(FinAcct aAcct) : base("DKKKU", aAcct) { }
        public FinCreditCardMvmt[] CreditCardMvmts { get; set; }
    }

    public class FinCreditCardMvmtsBuilder : FinOrderBuilder
    {
        public FinCreditCardMvmtsBuilder(FinContact aContact) : base(aContact) { }
        public FinCreditCardMvmts Build(FinAcct aAcct, string sCreditCardNumber, SwiftDate aFromDate, SwiftDate aToDate, int nMaxEntries, string sAttachPoint)
        {
            return With(new FinCreditCardMvmts(aAcct), "CreditCardNumber", sCreditCardNumber, "FromDate", aFromDate, "ToDate", aToDate, "MaxEntries", nMaxEntries, "AttachPoint", sAttachPoint);
        }
    }

    // ---- statements

    public enum FinAcctStmtFormat
    {
        MT940 = 1,
        ISO8583 = 2,
        PDF = 3,
    }

    /// <summary>A slice of a byte array.</summary>
    public class FinBuffer
    {
        public FinBuffer(byte[] vbBytes, int nOffset, int nLength) { Bytes = vbBytes; Offset = nOffset; Length = nLength; }
        public byte[] Bytes { get; private set; }
        public int Offset { get; private set; }
        public int Length { get; private set; }
    }

    public class FinAcctStmt
    {
        public SwiftDate FromDate { get; set; }
        public SwiftDate ToDate { get; set; }
        public FinBuffer StmtBuffer { get; set; }
    }

    public class FinAcctStmtOrder : FinOrder
    {
        public FinAcctStmtOrder(FinAcct aAcct) : base("HKEKA", aAcct) { }
        public List<FinAcctStmt> AcctStmts { get; } = new List<FinAcctStmt>();
    }

    public class FinAcctStmtBuilder : FinOrderBuilder
    {
        public FinAcctStmtBuilder(FinContact aContact) : base(aContact) { }
        public FinAcctStmtOrder Build(FinAcct aAcct, FinAcctStmtFormat nFormat, int nStmtNo, int nStmtYear, int nMaxEntries, string sAttachPoint)
        {
            return With(new FinAcctStmtOrder(aAcct), "Format", nFormat, "StmtNo", nStmtNo, "StmtYear", nStmtYear, "MaxEntries", nMaxEntries, "AttachPoint", sAttachPoint);
        }
    }

    public class FinCreditCardStmtInfo
    {
        public string StatementID { get; set; }
        public SwiftDate StmtDate { get; set; }
    }

    public class FinCreditCardStmtListOrder : FinOrder
    {
        public FinCreditCardStmtListOrder(FinAcct aAcct) : base("DKKAU", aAcct) { }
        public FinCreditCardStmtInfo[] CreditCardStmtInfos { get; set; }
    }

    public class FinCreditCardStmtBuilder : FinOrderBuilder
    {
        public FinCreditCardStmtBuilder(FinContact aContact) : base(aContact) { }
        public FinCreditCardStmtListOrder Build(FinAcct aAcct, string sCreditCardNumber, string sStatementID, int nMaxEntries, string sAttachPoint)
        {
            return With(new FinCreditCardStmtListOrder(aAcct), "CreditCardNumber", sCreditCardNumber, "StatementID", sStatementID, "MaxEntries", nMaxEntries, "AttachPoint", sAttachPoint);
        }
    }

    // ---- distributed (electronic signature) orders

    public class FinDistFileInfo
    {
        public string FileName { get; set; }
        public string OrderType { get; set; }
        public string OriginatorName { get; set; }
        public DateTime CreationTimestamp { get; set; }
        public int NumberOfTransactions { get; set; }
        public FinAmount ControlSum { get; set; }
    }

    public class FinDistOrderInfo
    {
        public string OrderID { get; set; }
        public string OrderType { get; set; }
        public FinDistFileInfo[] Files { get; set; }
        /// <summary>The account the order is held for.</summary>
        public FinAcct Account { get; set; }
        /// <summary>The order's (first) file, as the release dialog shows it.</summary>
        public FinDistFileInfo FileInfo { get { return Files == null || Files.Length == 0 ? null : Files[0]; } }
    }


    public class FinDistOrderList : FinOrder
    {
        public FinDistOrderList(FinAcct aAcct) : base("HKDSI", aAcct) { }
        public FinDistOrderInfo[] OrderInfos { get; set; }
    }

    public class FinDistOrderListBuilder : FinOrderBuilder
    {
        public FinDistOrderListBuilder(FinContact aContact) : base(aContact) { }
        public FinDistOrderList Build(FinAcct aAcct, bool fAllAccts, SwiftDate aFromDate, SwiftDate aToDate, int nMaxEntries)
        {
            return With(new FinDistOrderList(aAcct), "AllAccts", fAllAccts, "FromDate", aFromDate, "ToDate", aToDate, "MaxEntries", nMaxEntries);
        }
    }

    public class FinDistSignatureOrderBuilder : FinOrderBuilder
    {
        public FinDistSignatureOrderBuilder(FinContact aContact) : base(aContact) { }
        public FinOrder Build(FinAcct aAcct, string sOrderID, FinDistFileInfo aFile)
        {
            return With(new FinOrder("HKDSU", aAcct), "OrderID", sOrderID, "File", aFile);
        }
    }

    // ---- customer message and SEPA orders

    public class FinCustMsgBuilder : FinOrderBuilder
    {
        public FinCustMsgBuilder(FinContact aContact) : base(aContact) { }
        public FinOrder Build(FinAcct aAcct, string sMessage, string sSubject, string sRecipient)
        {
            return With(new FinOrder("HKKDM", aAcct), "Message", sMessage, "Subject", sSubject, "Recipient", sRecipient);
        }
    }

    public abstract class FinSepaDocBuilder : FinOrderBuilder
    {
        private readonly string m_sOrderType;
        protected FinSepaDocBuilder(FinContact aContact, string sOrderType) : base(aContact) { m_sOrderType = sOrderType; }
        public FinOrder Build(FinAcct aAcct, SepaDocument aDocument)
        {
            if (aDocument == null)
                throw new ArgumentNullException("aDocument");
            return With(new FinOrder(m_sOrderType, aAcct), "SepaDocument", aDocument);
        }
    }

    public class FinSepaSingRemittBuilder : FinSepaDocBuilder { public FinSepaSingRemittBuilder(FinContact aContact) : base(aContact, "HKCCS") { } }
    public class FinSepaMultRemittBuilder : FinSepaDocBuilder { public FinSepaMultRemittBuilder(FinContact aContact) : base(aContact, "HKCCM") { } }
    public class FinSepaSubmitPostdatedSingDirDebBuilder : FinSepaDocBuilder { public FinSepaSubmitPostdatedSingDirDebBuilder(FinContact aContact) : base(aContact, "HKDSE") { } }
    public class FinSepaSubmitPostdatedMultDirDebBuilder : FinSepaDocBuilder { public FinSepaSubmitPostdatedMultDirDebBuilder(FinContact aContact) : base(aContact, "HKDME") { } }
    public class FinSepaReclassBuilder : FinSepaDocBuilder { public FinSepaReclassBuilder(FinContact aContact) : base(aContact, "HKCCR") { } }

    public class FinSepaReclassAcctListBuilder : FinOrderBuilder
    {
        public FinSepaReclassAcctListBuilder(FinContact aContact) : base(aContact) { }
        public FinOrder Build(FinAcct aAcct, int nMaxEntries, string sAttachPoint)
        {
            return With(new FinOrder("HKCAZ", aAcct), "MaxEntries", nMaxEntries, "AttachPoint", sAttachPoint);
        }
    }
}
