/*
 * Wraps one participant's TnModel row of a monthly contingent in observable properties. ReadValues
 * copies the model's fields, takes the count and ratio for each group size from 1 to 6, and sums
 * them into TotalGroupHours. Calculate adds the overlap hours to the SozPäd and
 * Ausbildungsbegleitung totals and floors each total to quarter hours, keeping the cut-off parts
 * as remainders. It then builds the "; "-separated Comment. UpdateShowInReport decides whether the
 * row is shown from the export mode and external status. WriteValues copies the editable fields
 * back to the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.Resources;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku.Leistungserfassung;
using Raldero.Infrastructure.Extensions;
using Priletra.common;


namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class TnViewModel : Raldero.Components.BaseClasses.SingleDataItemViewModel<TnModel>
    {
        /// <summary>
        /// Template settings passed in through the constructor; GenerateComments reads
        /// UseSecondLineDoppelbetreuung from it, so it must be non-null before Calculate runs.
        /// </summary>
        private TemplateVersion Version;

        public TnViewModel(TnModel item, TemplateVersion version, bool addSbHoursToComments) : base(item)
        {
            AddSbHoursToComments = addSbHoursToComments;

            Version = version;
        }

        /// <summary>
        /// Weights each group's HoursCount by its Ratio, sums them and divides by 60, e.g. counts
        /// 120 and 60 with ratios 0.5 and 1 give (60 + 60) / 60 = 2; an empty array gives 0.
        /// </summary>
        private void CalculateTotalGroupHours(TnGroupModel[] Groups)
        {
            decimal Total = Groups.Sum(x => x.HoursCount * x.Ratio);
            TotalGroupHours = Total / 60;
        }

        /// <summary>
        /// Rundet auf viertel Stunden ab (z.B. 2,41 -> 2,25 -> x=0,16)
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        internal decimal QuarterRoundDown(ref decimal Value)
        {
            // Becasue of value errors, first round to 2 decimal digits
            decimal DecimalValue = Math.Round(Value, 2);

            // Floors to the next lower multiple of 0.25, e.g. 2.41 / 0.25 = 9.64, floor 9, giving
            // 2.25 and a remainder of 0.16; for negative input -0.1 the floor of -0.4 is -1, so
            // the value becomes -0.25 with remainder 0.15.
            decimal rounded = Math.Floor(DecimalValue / 0.25m) * 0.25m;
            decimal remainder = DecimalValue - rounded;

            // The rounded value goes back to the caller through ref, while only the cut-off part
            // is returned.
            Value = rounded;

            return Math.Round(remainder, 2);
        }

        /// <summary>
        /// Adds the overlap hours onto totals already held in the properties, so it belongs after
        /// ReadValues, and a second call would add the overlap again.
        /// </summary>
        internal void Calculate(bool settleLastTransferBalance, bool isLastMonthOfYear)
        {
            // Der Rest wird nur am Jahresende aufgerundet - wenn isLastTransferBalance gesetzt ist
            bool roundRemainder = settleLastTransferBalance && isLastMonthOfYear;

            // Runs before GenerateComments because the comment text prints the already floored
            // SozPäd hours.
            CalculateInternal(roundRemainder, isLastMonthOfYear);
            GenerateComments(roundRemainder);
        }


        /// <summary>
        /// Adds IntersectedHours to both the SozPäd and Ausbildungsbegleitung totals and
        /// IntersectedAgKontaktHours to both AG-Kontakt totals, then floors each total and stores
        /// what was cut off. For example, SozPäd 1.9 plus 0.5 overlap gives 2.4, which is stored as
        /// 2.25 with remainder 0.15.
        /// </summary>
        private void CalculateInternal(bool roundUpRemainder, bool isLastMonthOfYear)
        {
            // Neue Berechnung
            SozPädHours += IntersectedHours;
            // A property can't be passed by ref, so each total is copied to a local, rounded and
            // written back.
            decimal CurrentSozPädHours = SozPädHours;
            SozPädHoursRemainder = QuarterRoundDown(ref CurrentSozPädHours);
            SozPädHours = CurrentSozPädHours;

            SozPädAgKontaktHours += IntersectedAgKontaktHours;
            decimal CurrentSozPädAgKontaktHours = SozPädAgKontaktHours;
            SozPädAgKontaktHoursRemainder = QuarterRoundDown(ref CurrentSozPädAgKontaktHours);
            SozPädAgKontaktHours = CurrentSozPädAgKontaktHours;

            AusbildungsbegleitungHours += IntersectedHours;
            decimal CurrentAusbildungsbegleitungHours = AusbildungsbegleitungHours;
            AusbildungsbegleitungHoursRemainder = QuarterRoundDown(ref CurrentAusbildungsbegleitungHours);
            AusbildungsbegleitungHours = CurrentAusbildungsbegleitungHours;

            AusbildungsbegleitungAgKontaktHours += IntersectedAgKontaktHours;
            decimal CurrentAusbildungsbegleitungAgKontaktHours = AusbildungsbegleitungAgKontaktHours;
            AusbildungsbegleitungAgKontaktHoursRemainder = QuarterRoundDown(ref CurrentAusbildungsbegleitungAgKontaktHours);
            AusbildungsbegleitungAgKontaktHours = CurrentAusbildungsbegleitungAgKontaktHours;



            GenerateHoursDetails(roundUpRemainder, isLastMonthOfYear);
        }

        private void GenerateHoursDetails(bool remainderRoundedUp, bool isLastMonthOfYear)
        {
        }

        /// <summary>
        /// Collects comment parts in a fixed order: overlap, additional SozPäd entry,
        /// Ausbildungsbegleitung groups, SozPäd groups, unprovided hours, then SB hours.
        /// </summary>
        private void GenerateComments(bool roundUpRemainder)
        {
            var CommentTokens = new List<string>();
            string? LastComment;

            if (Version.UseSecondLineDoppelbetreuung == false)
            { 
                // Works on a copy so IntersectedHours itself stays unrounded; the remainder is
                // discarded, and 0.2 hours floors to 0, so no overlap comment is added.
                decimal Value = IntersectedHours;
                QuarterRoundDown(ref Value); // Auf Viertelstunde abrunden

                if(Value > 0)
                    CommentTokens.Add($"Doppelbetreuung von {Value:N2} Std.");
            }

            if(IsAdditionalSozPädEntry)
            {
                string Durations = ((int)OriginalItem!.IntersectedSozPädEntryCount).SelectCase("", "{} Gespräch", "{} Gespräche");
                // Converts the floored SozPäd hours to minutes, e.g. 0.75 * 60m gives 45.00.
                CommentTokens.Add($"{Durations} ({SozPädHours*60m} Min.) gemeinsam mit Ausbildungsbegl. und Soz-Päd.");
            }

            CommentTokens.AddRange(GetGroupComments(AusbBglGruppenbetreuung, "Ausbildungsbegleitung"));
            CommentTokens.AddRange(GetGroupComments(SozPädGruppenbetreuung, "sozialpädagogische Betreuung"));

            // All unprovided blocks arrive as one token joined with ", "; an empty result is
            // skipped.
            LastComment = GetUnprovidedComment();
            if(!string.IsNullOrEmpty(LastComment))
                CommentTokens.Add(LastComment);

            // The SB part appears only for positive SozPäd hours, and its AG-Kontakt clause only
            // when those hours are positive too.
            if (AddSbHoursToComments && SozPädHours > 0)
            {
                bool HasAgKontakt = SozPädAgKontaktHours > 0;
                CommentTokens.Add($"SB: {SozPädHours:N2} Std.{ (HasAgKontakt ? $" (davon {SozPädAgKontaktHours:N2} Std. mit AG-Kontakt)" : string.Empty)}");
            }

            // With no parts the Comment keeps the value read from the model rather than being
            // cleared.
            if(CommentTokens.Any())
                Comment = CommentTokens.ConcatString("; ");
        }

        /// <summary>
        /// Emits one line per grouping key, shown as the participant count, with the summed
        /// GesamtDauerStunden of that group; null durations count as 0. For example, key 3 with 1.5
        /// and 0.5 hours gives "2.00 Std. … mit 3 Tn". A null or empty array yields no lines.
        /// </summary>
        private IEnumerable<string> GetGroupComments(IGrouping<double, LeistungBaseViewModel>[]? groups, string Type)
        {
            var Comments = new List<string>();
            if(groups is not null && groups.Any())
            {
                foreach (var GroupsWithSameSize in groups)
                {
                    double Hours = GroupsWithSameSize.Sum(x => x.GesamtDauerStunden.GetValueOrDefault(0));
                    Comments.Add($"{Hours:N2} Std. {Type} mit {GroupsWithSameSize.Key} Tn");
                }
            }
            return Comments;
        }

        private string? GetUnprovidedComment()
        {
            var Comments = new List<string>();

            foreach(UnprovidedHoursModel UnprovidedTeilstundenblock in this.UnprovidedHours)
            {
                // The "anteilig" prefix appears only when a block's hours differ from the row's
                // Hours by more than 0.0001; blocks with 0 hours are left out entirely.
                string AddHours = Math.Abs(UnprovidedTeilstundenblock.Hours - Hours) > 0.0001m ? $"anteilig {UnprovidedTeilstundenblock.Hours:N2} Std. " : "";

                if(UnprovidedTeilstundenblock.Hours != 0)
                    Comments.Add(AddHours + "anrechenbar (Grund: " + UnprovidedTeilstundenblock.Reason + ")");
            }
            return String.Join(", ", Comments.ToArray());
        }

        /// <summary>
        /// Single throws unless exactly one group has the requested size, so Groups must hold
        /// exactly one entry for each size from 1 to 6. The incoming ref values are overwritten,
        /// not read.
        /// </summary>
        private void SetGroupHoursCount(int Size, TnGroupModel[] Groups, ref decimal GroupCountProperty, ref decimal GroupRatioProperty)
        {
            TnGroupModel CurrentGroup = Groups.Single(x => x.Size == Size);

            GroupCountProperty = CurrentGroup.HoursCount;
            GroupRatioProperty = CurrentGroup.Ratio;
        }


        /// <summary>
        /// External means billing participant ids exist but no Teilnahmeverlauf id.
        /// </summary>
        public bool IsExtern => HasAnforderung && TeilnahmeverlaufId.HasValue == false;
        /// <summary>
        /// A null or empty id array counts as having no Anforderung.
        /// </summary>
        public bool HasAnforderung => AbrechnungTnIds != null && AbrechnungTnIds.Any();

        public Guid[] AbrechnungTnIds
        {
            get => GetValue<Guid[]>();
            set => SetValue(value);
        }

        public Guid? AbrechnungId
        {
            get => GetValue<Guid?>();
            set => SetValue(value);
        }

        public int? TeilnahmeverlaufId
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        public ZeitraumType Teilnahmezeitraum
        {
            get => GetValue<ZeitraumType>();
            set => SetValue(value);
        }


        public bool IsActiveOnceInPeriod
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool IsAdditionalSozPädEntry
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool AddSbHoursToComments
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }


        public bool ShowInReport
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }


        /// <summary>
        /// Additional SozPäd entries are decided only by positive Hours, even when they are
        /// external. Otherwise, external rows are hidden unless ShowExternalTn is true, and only
        /// then does the export mode apply. An unknown mode throws.
        /// </summary>
        public void UpdateShowInReport(AsaTnExportMode TnExportMode, bool ShowExternalTn)
        {
            if (IsAdditionalSozPädEntry)
            {
                ShowInReport = Hours > 0;
                return;
            }
            else if(ShowExternalTn == false && IsExtern)
            {
                ShowInReport = false;
                return;
            }

            switch (TnExportMode) 
            { 
                case AsaTnExportMode.ExportWithHoursInPeriod: ShowInReport = Hours > 0;break;
                // Shown if the participant was active in the period or has any hours, e.g.
                // inactive with 1.5 hours is shown.
                case AsaTnExportMode.ExportWithHoursAndActiveThisMonth: ShowInReport = IsActiveOnceInPeriod || Hours > 0; break;
                case AsaTnExportMode.ExportOnlyActiveThisMonth: ShowInReport = IsActiveOnceInPeriod; break;
                case AsaTnExportMode.ExportAll: ShowInReport = true; break;
                default: throw new NotImplementedException($"ExportMode: {TnExportMode} not implemented");
            }
        }

        public NameType Name
        {
            get => GetValue<NameType>();
            set => SetValue(value);
        }

        /// <summary>
        /// Returns the way the name should be displayed in the UI
        /// </summary>
        public string NameDisplayText => Name.ToString(NameType.NameFormat.NachnameVorname);

        [Raldero.Components.Attributes.ExcelCellAttribute("B27", "Name", "TN-Abrechnungsbogen")]
        public string Lastname
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        [Raldero.Components.Attributes.ExcelCellAttribute("C27", "Vorname", "TN-Abrechnungsbogen")]
        public string Firstname
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public DateTime? Birthday
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        [Raldero.Components.Attributes.ExcelCellAttribute("D27", "Kd-Nr.", "TN-Abrechnungsbogen")]
        public string ClientNumber
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public decimal Hours
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        public IEnumerable<CalculationDetailModel> HoursDetails
        {
            get => GetValue<IEnumerable<CalculationDetailModel>>();
            set => SetValue(value);
        }

        [Raldero.Components.Attributes.ExcelCellAttribute("F27", "davon Ausbildungsbegleitung", "TN-Abrechnungsbogen")]
        public decimal AusbildungsbegleitungHours
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        public IEnumerable<CalculationDetailModel> AusbildungsbegleitungHoursDetails
        {
            get => GetValue<IEnumerable<CalculationDetailModel>>();
            set => SetValue(value);
        }

        [Raldero.Components.Attributes.ExcelCellAttribute("G27", "davon mit AG Kontakt", "TN-Abrechnungsbogen")]
        public decimal AusbildungsbegleitungAgKontaktHours
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        public IEnumerable<CalculationDetailModel> AusbildungsbegleitungAgKontaktHoursDetails
        {
            get => GetValue<IEnumerable<CalculationDetailModel>>();
            set => SetValue(value);
        }

        public decimal SozPädHours
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        public IEnumerable<CalculationDetailModel> SozPädHoursDetails
        {
            get => GetValue<IEnumerable<CalculationDetailModel>>();
            set => SetValue(value);
        }

        public decimal SozPädAgKontaktHours
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        public IEnumerable<CalculationDetailModel> SozPädAgKontaktHoursDetails
        {
            get => GetValue<IEnumerable<CalculationDetailModel>>();
            set => SetValue(value);
        }

        public decimal IntersectedHours
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        /// <summary>
        /// Divides minutes to full quarters and remainder (0,75h or 1,25h)
        /// like calculation of getIntersectionTimesSum
        /// </summary>
        public decimal IntersectedHoursRemainder
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        public decimal IntersectedAgKontaktHours
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        /// <summary>
        /// like IntersectedHoursRemainder
        /// </summary>
        public decimal IntersectedAgKontaktHoursRemainder
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        /// <summary>
        /// Block length of the teilstunde from type unprovided
        /// </summary>
        public UnprovidedHoursModel[] UnprovidedHours
        {
            get => GetValue<UnprovidedHoursModel[]>();
            set => SetValue(value);
        }

        /// <summary>
        /// Plain auto-properties, unlike the rest, which are stored through GetValue and SetValue;
        /// ReadValues fills them for GetGroupComments.
        /// </summary>
        public IGrouping<double, LeistungBaseViewModel>[]? SozPädGruppenbetreuung { get; set; }
        public IGrouping<double, LeistungBaseViewModel>[]? AusbBglGruppenbetreuung { get; set; }

        [Raldero.Components.Attributes.ExcelCellAttribute("H27", "Bemerkung", "TN-Abrechnungsbogen")]
        public string Comment
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Holds the part cut off by quarter-hour flooring in CalculateInternal; it is below 0.25
        /// for non-negative totals.
        /// </summary>
        public decimal SozPädHoursRemainder
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        public decimal SozPädAgKontaktHoursRemainder
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        public decimal AusbildungsbegleitungHoursRemainder
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        public decimal AusbildungsbegleitungAgKontaktHoursRemainder
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [Raldero.Components.Attributes.ExcelCellAttribute("G19", "Anzahl 6 TN", "Stundennachweis")]
        public decimal GroupCount6
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        public decimal GroupCount6Ratio
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [Raldero.Components.Attributes.ExcelCellAttribute("h19", "Anzahl 5 TN", "Stundennachweis")]
        public decimal GroupCount5
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        public decimal GroupCount5Ratio
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [Raldero.Components.Attributes.ExcelCellAttribute("I19", "Anzahl 4 TN", "Stundennachweis")]
        public decimal GroupCount4
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        public decimal GroupCount4Ratio
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [Raldero.Components.Attributes.ExcelCellAttribute("J19", "Anzahl 3 TN", "Stundennachweis")]
        public decimal GroupCount3
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        public decimal GroupCount3Ratio
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [Raldero.Components.Attributes.ExcelCellAttribute("K19", "Anzahl 2 TN", "Stundennachweis")]
        public decimal GroupCount2
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        public decimal GroupCount2Ratio
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [Raldero.Components.Attributes.ExcelCellAttribute("L19", "Anzahl 1 TN", "Stundennachweis")]
        public decimal GroupCount1
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        public decimal GroupCount1Ratio
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        /// <summary>
        /// Set only by CalculateTotalGroupHours at the end of ReadValues, from the model's groups.
        /// </summary>
        public decimal TotalGroupHours
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        /// <summary>
        /// A null item returns early and leaves every property as it was. Group values are read
        /// after the plain fields, and the total is computed last from the same Item.Groups.
        /// </summary>
        public override void ReadValues(TnModel Item)
        {
            if (Item == null)
                return;

            this.AbrechnungTnIds = Item.AbrechnungTnIds;
            this.AbrechnungId = Item.AbrechnungId;
            this.TeilnahmeverlaufId = Item.TeilnahmeverlaufId;
            this.IsAdditionalSozPädEntry = Item.IsAdditionalSozPädEntry;

            this.Name = Item.Name;
            this.Teilnahmezeitraum = Item.Teilnahmezeitraum;
            this.Lastname = Item.Lastname;
            this.Firstname = Item.Firstname;
            this.Birthday = Item.Birthday;
            this.ClientNumber = Item.ClientNumber;
            this.IsActiveOnceInPeriod = Item.IsActiveOnceInPeriod;
            this.Hours = Item.Hours;

            this.AusbildungsbegleitungHours = Item.AusbildungsbegleitungHours;
            this.AusbildungsbegleitungAgKontaktHours = Item.AusbildungsbegleitungAgKontaktHours;

            this.SozPädHours = Item.SozPädHours;
            this.SozPädAgKontaktHours = Item.SozPädAgKontaktHours;

            this.IntersectedHours = Item.IntersectedHours;
            this.IntersectedAgKontaktHours = Item.IntersectedAgKontaktHours;

            SozPädGruppenbetreuung = Item.SozPädGruppenbetreuung;
            AusbBglGruppenbetreuung = Item.AusbBglGruppenbetreuung;

            this.UnprovidedHours = Item.UnprovidedHours;
            this.Comment = Item.Comment;

            // Locals are seeded with the current values only to satisfy ref; SetGroupHoursCount
            // replaces both.
            decimal T1Count = this.GroupCount1; decimal T1Ratio = this.GroupCount1Ratio;
            SetGroupHoursCount(1, Item.Groups, ref T1Count, ref T1Ratio);
            this.GroupCount1 = T1Count; this.GroupCount1Ratio = T1Ratio;

            decimal T2Count = this.GroupCount2; decimal T2Ratio = this.GroupCount2Ratio;
            SetGroupHoursCount(2, Item.Groups, ref T2Count, ref T2Ratio);
            this.GroupCount2 = T2Count; this.GroupCount2Ratio = T2Ratio;

            decimal T3Count = this.GroupCount3; decimal T3Ratio = this.GroupCount3Ratio;
            SetGroupHoursCount(3, Item.Groups, ref T3Count, ref T3Ratio);
            this.GroupCount3 = T3Count; this.GroupCount3Ratio = T3Ratio;

            decimal T4Count = this.GroupCount4; decimal T4Ratio = this.GroupCount4Ratio;
            SetGroupHoursCount(4, Item.Groups, ref T4Count, ref T4Ratio);
            this.GroupCount4 = T4Count; this.GroupCount4Ratio = T4Ratio;

            decimal T5Count = this.GroupCount5; decimal T5Ratio = this.GroupCount5Ratio;
            SetGroupHoursCount(5, Item.Groups, ref T5Count, ref T5Ratio);
            this.GroupCount5 = T5Count; this.GroupCount5Ratio = T5Ratio;

            decimal T6Count = this.GroupCount6; decimal T6Ratio = this.GroupCount6Ratio;
            SetGroupHoursCount(6, Item.Groups, ref T6Count, ref T6Ratio);
            this.GroupCount6 = T6Count; this.GroupCount6Ratio = T6Ratio;


            CalculateTotalGroupHours(Item.Groups);
        }

        /// <summary>
        /// Writes back only names, birthday, client number, hour totals, unprovided hours and
        /// comment. Ids, overlap hours, remainders and group values stay model-only. Each field is
        /// assigned only when it differs, and UnprovidedHours is compared by reference.
        /// </summary>
        public override void WriteValues(TnModel Item)
        {
            if (Lastname != Item.Lastname) Item.Lastname = Lastname;

            if (Firstname != Item.Firstname) Item.Firstname = Firstname;

            if (Birthday != Item.Birthday) Item.Birthday = Birthday;

            if (ClientNumber != Item.ClientNumber) Item.ClientNumber = ClientNumber;

            if (Hours != Item.Hours) Item.Hours = Hours;

            if (AusbildungsbegleitungHours != Item.AusbildungsbegleitungHours) Item.AusbildungsbegleitungHours = AusbildungsbegleitungHours;

            if (AusbildungsbegleitungAgKontaktHours != Item.AusbildungsbegleitungAgKontaktHours) Item.AusbildungsbegleitungAgKontaktHours = AusbildungsbegleitungAgKontaktHours;

            if (SozPädHours != Item.SozPädHours) Item.SozPädHours = SozPädHours;

            if (SozPädAgKontaktHours != Item.SozPädAgKontaktHours) Item.SozPädAgKontaktHours = SozPädAgKontaktHours;

            if (UnprovidedHours != Item.UnprovidedHours) Item.UnprovidedHours = UnprovidedHours;

            if (Comment != Item.Comment) Item.Comment = Comment;
        }
    }
}
