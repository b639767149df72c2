/*
 * Holds one entry's validity periods, kept separately for productive and test use, along with the
 * client data type, message type and version it is tied to. IsValid chooses the start date by the
 * IsTest flag and compares it with a reference date. IsValidToday passes the current local date.
 */
using System;

namespace Raldero.bamf.inge.InputMessages
{
    public class IngeHistoryType
    {
        private DateTime _ValidFromProductive;
        private DateTime? _ValidToProductive;
        private DateTime _ValidFromTest;
        private DateTime? _ValidToTest;

        private Type? _ClientDataType;
        private Type? _MessageType;
        private System.Version? _Version;

        #region Properties
        public DateTime ValidFromProductive { get => _ValidFromProductive; set => _ValidFromProductive = value; }
        public DateTime? ValidToProductive { get => _ValidToProductive; set => _ValidToProductive = value; }
        public DateTime ValidFromTest { get => _ValidFromTest; set => _ValidFromTest = value; }
        public DateTime? ValidToTest { get => _ValidToTest; set => _ValidToTest = value; }

        public Type? ClientDataType { get => _ClientDataType; set => _ClientDataType = value; }
        public Type? MessageType { get => _MessageType; set => _MessageType = value; }
        public System.Version? Version { get => _Version; set => _Version = value; }
        #endregion Properties

        #region Business


        public bool IsValidToday(bool IsTest) => IsValid(DateTime.Now.Date, IsTest);
        /// <summary>
        /// The time part of ReferenceDate is dropped, but the ValidFrom value is compared as
        /// stored. For example, if ValidFromTest is midnight of day D and IsTest is true, any
        /// reference time on day D or later yields true.
        /// </summary>
        public bool IsValid(DateTime ReferenceDate, bool IsTest) => (!IsTest && ValidFromProductive <= ReferenceDate.Date) || (IsTest && ValidFromTest <= ReferenceDate.Date);

        #endregion Business

    }
}
