/*
 * Decides whether a participant overview shows a badge, using yes/no flags for which dates are
 * filled in. ShowBadge chooses a rule set from Verfahrenszweig unless the caller forces the common
 * rules. The rules are OR-ed groups of AND-ed flags. They also read the end date of the
 * registration that MainModule currently holds as active, not data stored on this object.
 */
using System;
using Priletra.life.data.EntityClasses;
using Ql.Tools;

namespace Priletra.life
{
    public class EmawOverviewBadgeState
    {
        public string Verfahrenszweig { get; set; }
        public bool HasEintrittDatum { get; set; }
        public bool HasAustrittDatum { get; set; }
        public bool HasAnmeldungKontaktDatum { get; set; }
        public bool HasRückmeldungKontaktDatum { get; set; }
        public bool HasAnmeldungDatum { get; set; }
        public bool HasAsaPhase1EndeDatum { get; set; }
        public bool HasAghZusageTrägerDatum { get; set; }
        public bool HasAghAbsageTrägerDatum { get; set; }
        public bool HasAghZusageAADatum { get; set; }
        public bool HasAghAbsageAADatum { get; set; }
        public bool HasAghNichtantrittDatum { get; set; }
        public bool AsaIsInPhase2 { get; set; }

        /// <summary>
        /// When overrideSpecific is true, Verfahrenszweig is ignored. Otherwise "10" and "06"
        /// select their own rules, and any other value, including null, uses the common rules.
        /// </summary>
        public bool ShowBadge(bool overrideSpecific)
        {
            if (overrideSpecific)
            {
                return ShowCommonBadge();
            }

            switch (Verfahrenszweig)
            {
                case "10":
                    return ShowAsaBadge();
                case "06":
                    return ShowAghBadge();
                default:
                    return ShowCommonBadge();
            }
        }

        private bool ShowAsaBadge()
        {
            // Because && binds tighter than ||, each line is one complete case. The first three
            // cases match the common rules, and the fourth adds: entry date present, no phase-1
            // end date, not in phase 2 and no exit date.
            return
                HasEintrittDatum && !HasAustrittDatum && AustrittstagErreicht
                ||
                HasAnmeldungKontaktDatum && !HasAnmeldungDatum && !HasRückmeldungKontaktDatum
                ||
                HasAnmeldungKontaktDatum && HasAnmeldungDatum && !HasEintrittDatum && !HasAustrittDatum
                ||
                HasAnmeldungKontaktDatum && HasAnmeldungDatum && HasEintrittDatum && !HasAsaPhase1EndeDatum && !AsaIsInPhase2 && !HasAustrittDatum;
        }

        private bool ShowAghBadge()
        {
            // Shows the badge when there is a registration date and the Träger has neither
            // confirmed nor rejected.
            return
                 HasAnmeldungDatum && !HasAghZusageTrägerDatum && !HasAghAbsageTrägerDatum;
        }

        private bool ShowCommonBadge()
        {
            return
                HasEintrittDatum && !HasAustrittDatum && AustrittstagErreicht
                ||
                HasAnmeldungKontaktDatum && !HasAnmeldungDatum && !HasRückmeldungKontaktDatum
                ||
                HasAnmeldungKontaktDatum && HasAnmeldungDatum && !HasEintrittDatum && !HasAustrittDatum;
        }

        private bool AustrittstagErreicht
        {
            get
            {
                // With no active registration, or no end date on it, the exit day counts as
                // reached.
                if (!MainModule.TeilnehmerOperations.HasActiveRegistration || !MainModule.TeilnehmerOperations.GetActiveRegistration().Zeitraum.Bis.HasValue)
                {
                    return true;
                }

                // Only the date part of today is compared. An end date of yesterday or today gives
                // true, and tomorrow gives false.
                return MainModule.TeilnehmerOperations.GetActiveRegistration().Zeitraum.Bis.Value <= DateTime.Now.Date;
            }
        }
    }
}
