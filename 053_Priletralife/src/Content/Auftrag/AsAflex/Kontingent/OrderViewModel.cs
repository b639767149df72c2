/*
 * Wraps an order record as a read-only view model for contingent evaluation. The constructor
 * stores the project and optional Emaw numbers, then copies the order's quota, rounding, export
 * and product settings into properties. Callers then pass the order's contingents to
 * ApplyContingents. It splits them into the full list and the Sbb and Suf product subsets, builds
 * one overall detail from their summed hours, and builds one detail per evaluation year from the
 * contingents overlapping that year. EvaluateEmawWarning sets a warning flag and text from the
 * Emaw flags of the original order.
 */
#nullable disable
using Raldero.Types.Enums;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Types.Auftrage.Stammdaten;
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.Managers.Kontingente;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class OrderViewModel : Raldero.Components.BaseClasses.SingleDataItemViewModel<OrderModel>
    {
        public bool AsaAbrechnungUsedOnce = false;

        /// <summary>
        /// Project is set before ReadValues runs and must not be null by the time ApplyContingents
        /// runs, which reads Project.PeriodYears; emawData may stay null.
        /// </summary>
        public OrderViewModel(OrderModel originalItem,
            ProjectViewModel project,
            data.EntityClasses.AuftraegeEmawNummern[] emawData = null)
        {
            Project = project;
            EmawData = emawData;

            OriginalItem = originalItem;
            ReadValues(originalItem);
        }

        /// <summary>
        /// Emaw is not active or billing mode vs artDerBelegung is not activated!
        /// </summary>
        public bool UseEmaw => IsEmawActive && AsaBillingUseEmaw;

        /// <summary>
        /// Read live from OriginalItem rather than copied by ReadValues, so it reflects the order
        /// object as it is now.
        /// </summary>
        public bool AsaBillingUseEmaw => OriginalItem.AsaBillingUseEmaw;

        public bool IsEmawActive => OriginalItem.EmawActive;

        public bool TransferYearlyTransferBalance => OriginalItem.AsaTransferYearlyTransferBalance;

        public bool DisplayEmawWarning
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public string EmawWarningText
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Min and max percents are passed into every ContingentDetailViewModel built here, both
        /// the overall one and each per-year one.
        /// </summary>
        public decimal AsaMinQuotaPercent { get => GetValue<decimal>(); private set => SetValue(value); }

        public decimal AsaMaxQuotaPercent { get => GetValue<decimal>(); private set => SetValue(value); }

        public decimal AsaMnQuotaPercent { get => GetValue<decimal>(); private set => SetValue(value); }

        
        public Rounding AsaMnQuotaRounding { get => GetValue<Rounding>(); private set => SetValue(value); }
        
        public int AsaMnQuotaDecimals { get => GetValue<int>(); private set => SetValue(value); }

        
        public bool AddSbHoursToComments { get => GetValue<bool>(); private set => SetValue(value); }
        
        public bool RoundTransferBalance { get => GetValue<bool>(); private set => SetValue(value); }
        
        public bool SettleLastTransferBalance { get => GetValue<bool>(); private set => SetValue(value); }

        
        public bool AsaSbbTnRoundSufHours { get => GetValue<bool>(); private set => SetValue(value); }

        
        public AsaTnExportMode TnExportMode { get => GetValue<AsaTnExportMode>(); private set => SetValue(value); }

        
        public AsaTemplateVersionMode TemplateVersionMode { get => GetValue<AsaTemplateVersionMode>(); private set => SetValue(value); }

        public decimal? PricePerHour { get => GetValue<decimal?>(); private set => SetValue(value); }

        public int? AsaProductSufId { get => GetValue<int>(); private set => SetValue(value); }

        public int? AsaProductSbbId { get => GetValue<int>(); private set => SetValue(value); }

        public int? AsaProductBekanntheitsgradId { get => GetValue<int>(); private set => SetValue(value); }

        public int? AsaProductAkquiseId { get => GetValue<int>(); private set => SetValue(value); }

        public int? AsaProductNetzwerkarbeitId { get => GetValue<int>(); private set => SetValue(value); }

        public int? AsaProductSprechstundenangeboteId { get => GetValue<int>(); private set => SetValue(value); }

        public int Id { get => GetValue<int>(); private set => SetValue(value); }

        public string DisplayName
        {
            get => GetValue<string>();
            private set => SetValue(value);
        }

        public string MRF
        {
            get => GetValue<string>();
            private set => SetValue(value);
        }

        public string Betriebsnummer
        {
            get => GetValue<string>();
            private set => SetValue(value);
        }

        public KontingentViewModel[] Contingents
        {
            get => GetValue<KontingentViewModel[]>();
            set => SetValue(value);
        }

        public KontingentViewModel[] ContingentsSbb
        {
            get => GetValue<KontingentViewModel[]>();
            set => SetValue(value);
        }

        public KontingentViewModel[] ContingentsSuf
        {
            get => GetValue<KontingentViewModel[]>();
            set => SetValue(value);
        }

        public data.EntityClasses.AuftraegeEmawNummern[] EmawData { get => GetValue<data.EntityClasses.AuftraegeEmawNummern[]>(); private set => SetValue(value); }

        public int DebitorId
        {
            get => GetValue<int>();
            private set => SetValue(value);
        }

        public string Debitor
        {
            get => GetValue<string>();
            private set => SetValue(value);
        }

        public ProjectViewModel Project
        {
            get => GetValue<ProjectViewModel>();
            private set => SetValue(value);
        }

        public ContingentDetailViewModel ContingentDetails
        {
            get => GetValue<ContingentDetailViewModel>();
            private set => SetValue(value);
        }

        public Dictionary<EvaluationYearModel, ContingentDetailViewModel> ContingentDetailYears
        {
            get => GetValue<Dictionary<EvaluationYearModel, ContingentDetailViewModel>>();
            private set => SetValue(value);
        }

        public bool ShowExternalTn
        {
            // Backed by the application settings instead of this order's stored values, so a
            // change here is not specific to one order.
            get => App.Settings.AsaContingentExportExternalTn;
            set => App.Settings.AsaContingentExportExternalTn = value;
        }

        public override void ReadValues(OrderModel Item)
        {
            // A null item leaves every property as it was, which is the type defaults when called
            // from the constructor.
            if (Item == null)
                return;

            Id = Item.Id;
            DisplayName = Item.DisplayName;
            MRF = Item.MRF;
            Betriebsnummer = Item.Betriebsnummer;
            DebitorId = Item.DebitorId;
            Debitor = Item.Debitor;
            AsaMinQuotaPercent = Item.AsaMinQuotaPercent;
            AsaMaxQuotaPercent = Item.AsaMaxQuotaPercent;
            AsaMnQuotaPercent = Item.AsaMnQuotaPercent;
            AsaMnQuotaRounding = Item.AsaMnQuotaRounding;
            AsaMnQuotaDecimals = Item.AsaMnQuotaDecimals;
            RoundTransferBalance = Item.RoundTransferBalance;
            AddSbHoursToComments = Item.AddSbHoursToComments;
            SettleLastTransferBalance = Item.SettleLastTransferBalance;
            TnExportMode = Item.TnExportMode;
            TemplateVersionMode = Item.TemplateVersionMode;
            PricePerHour = Item.PricePerHour;
            AsaProductSbbId = Item.AsaProductSbbId;
            AsaProductSufId = Item.AsaProductSufId;
            AsaProductBekanntheitsgradId = Item.AsaProductBekanntheitsgradId;
            AsaProductAkquiseId = Item.AsaProductAkquiseId;
            AsaProductNetzwerkarbeitId = Item.AsaProductNetzwerkarbeitId;
            AsaProductSprechstundenangeboteId = Item.AsaProductSprechstundenangeboteId;
            AsaSbbTnRoundSufHours = Item.AsaSbbTnRoundSufHours;
        }

        public override void WriteValues(OrderModel Item)
        {
            // The model is one-way: values flow only from OrderModel into this view model, and any
            // attempt to write back throws.
            throw new NotSupportedException();
        }

        public void ApplyContingentDetails(decimal contingent, decimal contingentSbb, decimal contingentSuf)
        {
            // Replaces the overall detail on each call, using the quota percents copied by
            // ReadValues.
            ContingentDetails = new(contingent, contingentSbb, contingentSuf, AsaMinQuotaPercent, AsaMaxQuotaPercent);
        }

        public void ApplyContingents(KontingentViewModel[] contingents, EvaluationYearModel[] years)
        {
            this.Contingents = contingents;
            // Sbb and Suf are subsets of the full list, so a Sbb contingent counts both in the
            // total and in the Sbb sum. For example, contingents of 40 (Sbb), 30 (Suf) and 20
            // (other) hours give totals of 90, 40 and 30.
            this.ContingentsSbb = contingents.Where(x => x.ProduktId == AsaProductSbbId).ToArray();
            this.ContingentsSuf = contingents.Where(x => x.ProduktId == AsaProductSufId).ToArray();
            // Contingents without calculated hours count as zero in every sum.
            var contingent = Contingents.Sum(x => x.KontingentStundenKalk ?? 0);
            var contingentSbb = ContingentsSbb.Sum(x => x.KontingentStundenKalk ?? 0);
            var contingentSuf = ContingentsSuf.Sum(x => x.KontingentStundenKalk ?? 0);

            ApplyContingentDetails(contingent, contingentSbb, contingentSuf);

            // A fresh dictionary on each call drops earlier years; Add throws if the years array
            // holds the same key twice.
            ContingentDetailYears = new();
            var projectYears = Project.PeriodYears;
            // A contingent belongs to a year when its period overlaps that year, and a null Von or
            // Bis is treated as an open bound. A contingent running from the middle of one year
            // into the next therefore appears in both years with its full hours.
            foreach (var year in years)
            {
                //Get All Contingents within range
                var yearContingents = this.Contingents.Where(x =>
                                                    (x.Zeitraum.Von == null || x.Zeitraum.Von <= year.EndDate ) &&
                                                    (x.Zeitraum.Bis == null || x.Zeitraum.Bis >= year.StartDate)).ToArray();
                // Get All ContingentsSbb within range
                var yearContingentsSbb = this.ContingentsSbb.Where(x =>
                                                    (x.Zeitraum.Von == null || x.Zeitraum.Von <= year.EndDate) &&
                                                    (x.Zeitraum.Bis == null || x.Zeitraum.Bis >= year.StartDate)).ToArray();
                // Get All ContingentsSuf within range
                var yearContingentsSuf = this.ContingentsSuf.Where(x =>
                                                    (x.Zeitraum.Von == null || x.Zeitraum.Von <= year.EndDate) &&
                                                    (x.Zeitraum.Bis == null || x.Zeitraum.Bis >= year.StartDate)).ToArray();

                var contingentInYear = GetContingentPerYear(yearContingents, year, projectYears);
                var contingentSbbInYear = GetContingentPerYear(yearContingentsSbb, year, projectYears);
                var contingentSufInYear = GetContingentPerYear(yearContingentsSuf, year, projectYears);
                var yearModel = new ContingentDetailViewModel(contingentInYear, contingentSbbInYear, contingentSufInYear, AsaMinQuotaPercent, AsaMaxQuotaPercent);

                ContingentDetailYears.Add(year, yearModel);
            }
        }

        private decimal GetContingentPerYear(KontingentViewModel[] contingents, EvaluationYearModel year, int yearCount)
        {
            // Sums the calculated hours of the given contingents and rounds up to a whole number.
            // For example, 12.25 + 7.5 = 19.75 becomes 20.
            var dailyContingent = contingents.Sum(x => (x.KontingentStundenKalk ?? 0));
            return (decimal)Math.Ceiling(dailyContingent);
        }

        public void EvaluateEmawWarning(bool hasNoEmawAbrechnung)
        {
            // Shown only when the caller reports no Emaw billing and the order has Emaw active
            // with Emaw billing enabled.
            DisplayEmawWarning = hasNoEmawAbrechnung && UseEmaw;
            // The text is only set when the warning shows; when it is hidden, the previous text
            // stays in place.
            if (DisplayEmawWarning)
                EmawWarningText = "Diese Abrechnung wurde bisher nicht vom Auftraggeber angefordert. Daher wurde die Tn-Liste generiert.";
        }
    }
}
