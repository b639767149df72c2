/*
 * One participant's SbB figures for a month, built on the shared participant base. It holds hour
 * totals for SuF, SbB, education support and social education, together with their
 * employer-contact shares, intersected and unprovided hours. It also keeps a comment and the
 * group-mentoring entries. Every value is plain get and set, and nothing is computed here.
 */
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class SbbTnModel : EvaluationTnModelBase
    {
        public SbbTnModel() { }

        /// <summary>
        /// Passes no AbrechnungTnIds, so that base property stays null.
        /// </summary>
        public SbbTnModel(Guid AbrechnungId, int TeilnahmeverlaufId, NameType Name, ZeitraumType Zeitraum, DateTime? Birthday, string ClientNumber) : base(AbrechnungId, TeilnahmeverlaufId, Name, Zeitraum, Birthday, ClientNumber) { }

        /// <summary>
        /// Is a public field rather than a property, and defaults to false.
        /// </summary>
        public bool IsAdditionalSozPädEntry = false;

        public decimal SufHours { get; set; }

        public decimal SbbHours { get; set; }

        public decimal EducationSupportHours { get; set; }

        public decimal EducationSupportAgContactHours { get; set; }

        public decimal SocialEducationHours { get; set; }

        public decimal SocialEducationAgContactHours { get; set; }

        public decimal IntersectedHours { get; set; }

        public decimal IntersectedAgContactHours { get; set; }

        public decimal UnprovidedSbbHours { get; set; }

        public decimal UnprovidedSufHours { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// Each grouping is keyed by a double and holds the LeistungBaseViewModel entries that
        /// share that key.
        /// </summary>
        public IEnumerable<IGrouping<double, LeistungBaseViewModel>> GroupMentoring { get; set; }
        public int IntersectedSozPädEntryCount { get; set; }
    }
}
