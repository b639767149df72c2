namespace Priletra.openQcat.Models {
    /// <summary>
    /// A KURSNET account's consent to the terms of use (NB), the privacy statement (DSE) and the
    /// display of the provider rating (EAS): the version of each that was accepted, stored with the
    /// account (XML), against the versions in force (NB 5.0, DSE 4.0, EAS 2.0). A consent to an
    /// older version counts as obsolete, not as given.
    /// </summary>
    public class KursnetAgreement {
        public const string ActualVersion_NB = "5.0";
        public const string ActualVersion_DSE = "4.0";
        public const string ActualVersion_EAS = "2.0";

        /// <summary>The dates of the versions in force, shown beside each consent.</summary>
        public static DateTime GetDateActualVersion_NB() => new DateTime(2021, 1, 1);
        public static DateTime GetDateActualVersion_DSE() => new DateTime(2021, 1, 1);
        public static DateTime GetDateActualVersion_EAS() => new DateTime(2021, 1, 1);

        public KursnetAgreement() { }

        /// <summary>true accepts the version in force, false refuses it, null leaves it open.</summary>
        public KursnetAgreement(bool? AcceptNB, bool? AcceptDSE, bool? AcceptEAS) {
            if (AcceptNB.HasValue) SetAcceptNB(AcceptNB.Value);
            if (AcceptDSE.HasValue) SetAcceptDSE(AcceptDSE.Value);
            if (AcceptEAS.HasValue) SetAcceptEAS(AcceptEAS.Value);
        }

        /// <summary>The accepted versions; empty when refused, null when never answered.</summary>
        public string AcceptNB { get; set; }
        public string AcceptDSE { get; set; }
        public string AcceptEAS { get; set; }

        public void SetAcceptNB(bool Accept) => AcceptNB = Accept ? ActualVersion_NB : string.Empty;
        public void SetAcceptDSE(bool Accept) => AcceptDSE = Accept ? ActualVersion_DSE : string.Empty;
        public void SetAcceptEAS(bool Accept) => AcceptEAS = Accept ? ActualVersion_EAS : string.Empty;

        public bool IsAccepted_NB => IsAcceptedActual_NB;
        public bool IsAccepted_DSE => IsAcceptedActual_DSE;
        public bool IsAccepted_EAS => IsAcceptedActual_EAS;

        public bool IsAcceptedActual_NB => AcceptNB == ActualVersion_NB;
        public bool IsAcceptedActual_DSE => AcceptDSE == ActualVersion_DSE;
        public bool IsAcceptedActual_EAS => AcceptEAS == ActualVersion_EAS;

        public bool IsAcceptedObsolete_NB => !string.IsNullOrEmpty(AcceptNB) && !IsAcceptedActual_NB;
        public bool IsAcceptedObsolete_DSE => !string.IsNullOrEmpty(AcceptDSE) && !IsAcceptedActual_DSE;
        public bool IsAcceptedObsolete_EAS => !string.IsNullOrEmpty(AcceptEAS) && !IsAcceptedActual_EAS;
    }
}
