/*
 * Builds per-participant rows for the contingent evaluation and drives the month-by-month run that
 * fills them. CreateNewEvaluationCoreAsync walks the chosen months in order on a background task.
 * For each order it loads the billing record, participants and services, and builds a monthly
 * contingent; each finished month is then stored and finalized on the UI dispatcher against the
 * month before it. GetSbbTnList splits a participant's SbB services into social-education and
 * vocational-support shares using GetRoleSpecificLeistungen and SumLeistungenHours, keeping
 * services claimed by both shares apart. GetSufTnList tallies SuF teaching units per group size
 * through GetGroupCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.life.Content.Auftrag;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.Core.Persistence;
using Priletra.connect.core;
using Priletra.life.Managers;
using Priletra.life.Resources;
using Priletra.life.Managers.Permissions;
using Raldero.Components.ActionMenu;
using Priletra.life.Managers.BackgroundProgress;
using Priletra.life.Content.Auftrag.AsA.Kontingente.Views;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public partial class AsaContingentPageViewModel : PermissionHamburgerMenuViewModelBase, Raldero.Infrastructure.Interfaces.ILoadDataAware, Raldero.Components.ActionMenu.ISupportsActionMenu
    {

        /// <summary>
        /// Returns one row per participant, plus a second row after it when the template version
        /// sets UseSecondLineDoppelbetreuung, so the result can hold twice as many entries as Tn.
        /// Only non-group services of the order's SbB and SuF products count, matched to a
        /// participant by Teilnahme.ID equal to TeilnahmeverlaufId.
        /// </summary>
        private IEnumerable<SbbTnModel> GetSbbTnList(OrderViewModel project, TemplateVersion version, IEnumerable<EvaluationTnModelBase> Tn, LeistungBaseViewModel[] Leistungen)
        {
            List<SbbTnModel> Result = new List<SbbTnModel>();
            LeistungBaseViewModel[] SufLeistungen = Leistungen.Where(x => x.IsGruppe == false && x.ProduktId == project.AsaProductSufId).ToArray();
            LeistungBaseViewModel[] SbbLeistungen = Leistungen.Where(x => x.IsGruppe == false && x.ProduktId == project.AsaProductSbbId).ToArray();

            foreach (var Item in Tn)
            {
                var ResultItem = Item.As<SbbTnModel, EvaluationTnModelBase>();
                SbbTnModel AdditionalResultItem = null;
                // These queries are deferred and rerun each time they are enumerated below, so
                // every sum works from the same filtered set.
                var PersonLeistungen = SbbLeistungen.Where(x => x.Teilnahme.ID == Item.TeilnahmeverlaufId);
                var PersonSufLeistungen = SufLeistungen.Where(x => x.Teilnahme.ID == Item.TeilnahmeverlaufId);
                ResultItem.SufHours = SumLeistungenHours(PersonSufLeistungen);

                #region Soz.Päd
                // Social-education services are those with a SozPäd provider role or recorded from
                // the project file (AusProjektakte).
                IEnumerable<LeistungBaseViewModel> SozpädLeistungen = GetRoleSpecificLeistungen(PersonLeistungen, LeistungenManager.SozPädRoleNames, LeistungserfassungQuellen.AusProjektakte);

                #endregion
                #region Berufsbegleiter
                // Support services match an Ausbildungsbegleiter role or the Leistungsmappe or
                // Unknown sources; the next step adds every remaining service that is in neither
                // share, so each SbB service lands in at least one share. Example: A (SozPäd role,
                // 2 h), B (support role, 3 h), C (both roles, 1 h) and D (no role or matching
                // source, 4 h) give SozPäd {A, C} and support {B, C, D}.
                IEnumerable<LeistungBaseViewModel> BfbgLeistungen = GetRoleSpecificLeistungen(PersonLeistungen, LeistungenManager.AusbildungbegleiterRoleNames, LeistungserfassungQuellen.AusLeistungsmappe, LeistungserfassungQuellen.Unknown);
                //Add Experted weil die Quelle nicht gesetzt ist..
                BfbgLeistungen = BfbgLeistungen.Concat(PersonLeistungen.Except(SozpädLeistungen.Concat(BfbgLeistungen)));
                #endregion

                // Holds the services found in both shares; Intersect and Except return distinct
                // items by the model's default equality. In the example Intersected is {C}, so
                // SocialEducationHours is 2, EducationSupportHours is 7 and IntersectedHours below
                // is 1.
                var Intersected = BfbgLeistungen.Intersect(SozpädLeistungen);
                ResultItem.SocialEducationHours = SumLeistungenHours(SozpädLeistungen.Except(Intersected));
                // The AG-contact subsets match by role only, because no sources are passed and the
                // params array is then empty.
                var SozpädAgLeistungen = GetRoleSpecificLeistungen(SozpädLeistungen, LeistungenManager.AgKontaktRoleNames);
                ResultItem.SocialEducationAgContactHours = SumLeistungenHours(SozpädAgLeistungen.Except(Intersected));

                ResultItem.EducationSupportHours = SumLeistungenHours(BfbgLeistungen.Except(Intersected));
                var BfbgAgLeistungen = GetRoleSpecificLeistungen(BfbgLeistungen, LeistungenManager.AgKontaktRoleNames);
                ResultItem.EducationSupportAgContactHours = SumLeistungenHours(BfbgAgLeistungen.Except(Intersected));

                // Only SozPäd services with more than one person in the group count here, keyed by
                // group size.
                ResultItem.GroupMentoring = SozpädLeistungen.Where(x => x.Gruppengröße > 1).GroupBy(x => x.Gruppengröße, x => x);
                // Unprovided hours cover the whole SbB set, including services found in both
                // shares.
                ResultItem.UnprovidedSbbHours = SumLeistungenHours(PersonLeistungen.Where(x => x.IsNotProvided == true).ToArray());
                ResultItem.UnprovidedSufHours = SumLeistungenHours(PersonSufLeistungen.Where(x => x.IsNotProvided == true).ToArray());

                // The extra row starts as another copy of the participant and keeps the copied
                // values unless SozPäd services are shared below.
                if (version.UseSecondLineDoppelbetreuung == true)
                {
                    AdditionalResultItem = Item.As<SbbTnModel, EvaluationTnModelBase>();
                    AdditionalResultItem.IsAdditionalSozPädEntry = true;
                }

                //Schnittmenge von AG-Kontakten oder SozPäd-Leistungen
                if (Intersected.Any())
                {
                    var AgLeistungen = SozpädAgLeistungen.Concat(BfbgAgLeistungen);
                    // Shared hours that are also AG contacts in either share. Shared services are
                    // left out of the per-share sums above and are reported only here.
                    ResultItem.IntersectedAgContactHours = SumLeistungenHours(Intersected.Where(x => AgLeistungen.Contains(x)));
                    ResultItem.IntersectedHours = SumLeistungenHours(Intersected);

                    if (version.UseSecondLineDoppelbetreuung == true)
                    {
                        var IntersectedSozpädLeistungen = Intersected.Where(x => SozpädLeistungen.Contains(x));
                        if (IntersectedSozpädLeistungen.Any())
                        {
                            // With double care, the shared SozPäd hours go to the second row,
                            // along with their AG-contact part and their count.
                            AdditionalResultItem.SocialEducationHours = SumLeistungenHours(IntersectedSozpädLeistungen);
                            var IntersectedSozpädAgLeistungen = Intersected.Where(x => SozpädAgLeistungen.Contains(x));
                            AdditionalResultItem.SocialEducationAgContactHours = SumLeistungenHours(IntersectedSozpädAgLeistungen);
                            AdditionalResultItem.IntersectedSozPädEntryCount = IntersectedSozpädLeistungen.Count();
                        }
                    }
                }

                Result.Add(ResultItem);
                // The extra row always follows its participant's row, even when no service is
                // shared.
                if (version.UseSecondLineDoppelbetreuung == true)
                    Result.Add(AdditionalResultItem);
            }

            return Result;
        }

        /// <summary>
        /// Null durations count as zero, and an empty sequence gives 0. When IntersectedLeistungen
        /// is passed, a service in it counts twice, so 1.5 h becomes 3 h.
        /// </summary>
        private decimal SumLeistungenHours(IEnumerable<LeistungBaseViewModel> Leistungen, LeistungBaseViewModel[] IntersectedLeistungen = null)
        {
            if (IntersectedLeistungen == null)
                return (decimal)Leistungen.Sum(x => x.GesamtDauerStunden ?? 0);
            else
            {
                return (decimal)Leistungen.Sum(x => (!(IntersectedLeistungen.Contains(x)) ? x.GesamtDauerStunden ?? 0 : 2 * (x.GesamtDauerStunden ?? 0)));
            }
        }

        /// <summary>
        /// Produces one SuF row per participant from that participant's non-group services of the
        /// SuF product.
        /// </summary>
        private IEnumerable<SufTnModel> GetSufTnList(OrderViewModel project, IEnumerable<EvaluationTnModelBase> Tn, IEnumerable<LeistungBaseViewModel> Leistungen)
        {
            List<SufTnModel> Result = new List<SufTnModel>();
            LeistungBaseViewModel[] SufLeistungen = Leistungen.Where(x => x.IsGruppe == false && x.ProduktId == project.AsaProductSufId).ToArray();

            foreach (var Item in Tn)
            {
                var ResultItem = Item.As<SufTnModel, EvaluationTnModelBase>();
                var PersonSufLeistungen = SufLeistungen.Where(x => x.Teilnahme.ID == Item.TeilnahmeverlaufId).ToArray();
                // Group sizes 1 to 8 each get a slot; a service with a group size outside that
                // range adds to no slot.
                for (int i = 1; i <= 8; i++)
                {
                    ResultItem.SetGroupCount(i, GetGroupCount(i, PersonSufLeistungen));
                }

                Result.Add(ResultItem);
            }

            return Result;
        }

        private decimal GetGroupCount(int Size, IEnumerable<LeistungBaseViewModel> Leistungen)
        {
            // Sums teaching units (GesamtDauerUE), not hours, and null units count as zero.
            // Example: sizes 2, 2 and 3 with 4, 2 and 6 units give 6 for size 2.
            return (decimal)Leistungen.Where(x => x.Gruppengröße == Size).Sum(x => x.GesamtDauerUE ?? 0);
        }

        /// <summary>
        /// A service matches when any additional provider's trimmed role equals one of Roles by
        /// case-sensitive ordinal comparison, or when its Quelle is set and listed in Quellen.
        /// Providers without a role never match by role.
        /// </summary>
        private IEnumerable<LeistungBaseViewModel> GetRoleSpecificLeistungen(IEnumerable<LeistungBaseViewModel> Leistungen, string[] Roles, params LeistungserfassungQuellen[] Quellen)
        {
            LeistungBaseViewModel[] NullLeistungen = Leistungen.Where(x => x.AdditionalLeistungserbringer.Any(y => y.Role == null)).ToArray();

            if (NullLeistungen.Any())
            {
                foreach (var l1 in NullLeistungen)
                {
                    var a = l1.Id; var b = l1.Teilnahme.ID;
                }
            }

            return Leistungen.Where(x => x.AdditionalLeistungserbringer.Any(y => y.Role != null && Roles.Any(z => string.CompareOrdinal(z, y.Role.Trim()) == 0)) || ((Quellen != null) ? (x.Quelle.HasValue && Quellen.Contains(x.Quelle.Value)) : false));
        }

        /// <summary>
        /// AsA flex 2024 evaluation: for every month of the period and every order of the project,
        /// the participants' hours from their services, all together and split into SbB and SuF,
        /// held against the order's contingents; each month takes the balances of the one before.
        /// </summary>
        private async Task CreateNewEvaluationCoreAsync(DateTime StartDate, DateTime EndDate, bool IsYearlyCompensation = false)
        {
            // The record is shown before any work starts and hidden after the last month.
            var progressRecord = new ProgressRecord(nameof(AsaContingentPage)) { ObjectId = ReferenceOrder.ID, DisplayName = ReferenceOrder.Anzeigename, RelatedObject = ReferenceOrder, Text = "Stundenkontingente", IsBusy = true };
            await ProgressService.ShowProgressRecordIndicator(progressRecord);
            // Keeps only months lying wholly inside StartDate to EndDate, in the order the years
            // list them.
            var EvaluationMonthItems = EvaluationYears.SelectMany(x => x.Months).Where(x => x.StartDate >= StartDate && x.EndDate <= EndDate).ToList();
            var Orders = Project.Orders;
            ResetOrderVm(Orders);
            // One step per order plus one finalize step per month, so 3 months and 2 orders give 9
            // steps.
            progressRecord.TotalSteps = EvaluationMonthItems.Count * (Orders.Length + 1);

            // Loading runs off the UI thread. Each month, including its finalize step, is awaited
            // to completion before the next month starts, because finalizing reads the previous
            // month.
            await Task.Run(async () =>
            {
                foreach (var MonthItem in EvaluationMonthItems)
                {
                    var MonthContingents = new List<MonthlyContingentViewModelV2>();
                    foreach (var Order in Orders)
                    {
                        // The step is counted before the skip check, so skipped orders still move
                        // progress toward the total.
                        ++progressRecord.Steps;
                        // In yearly compensation mode an order without a contingent in this year is left out.
                        if (IsYearlyCompensation && Order.ContingentDetailYears[MonthItem.Parent].Contingent == 0)
                            continue;

                        progressRecord.Text = $"Stundenkontingente laden {MonthItem.DisplayMonth} - {Order.DisplayName}...";
                        // Month and year come from the month's start date. The billing record may
                        // be null, which raises the EMAW warning below.
                        var abrechnung = GetAsaAbrechnung(Order.Id, MonthItem.StartDate.Month, MonthItem.StartDate.Year, MonthItem.Parent.EmawMaßnahmejahr);
                        var (tn, leistungen) = await LoadEvaluationDataAsync(Order, MonthItem, abrechnung);
                        // A compensation run, which chose no template, takes the month's one.
                        var version = CurrentTemplateVersion ?? GetTemplateVersion(Order.TemplateVersionMode, MonthItem);
                        // The last argument marks the final month of the evaluation year. Tn,
                        // SbbTn and SufTn use the same participants with all services, only SbB
                        // services and only SuF services.
                        var contingent = new MonthlyTotalHoursContingentModelV2(version, MonthItem.StartDate.Month, MonthItem.StartDate.Year, MonthItem == MonthItem.Parent.Months.Last())
                        {
                            Tn = GetTnList(Order, version, tn, leistungen),
                            SbbTn = GetTnList(Order, version, tn, leistungen.Where(x => x.ProduktId == Order.AsaProductSbbId).ToArray()),
                            SufTn = GetTnList(Order, version, tn, leistungen.Where(x => x.ProduktId == Order.AsaProductSufId).ToArray())
                        };
                        // Warns when there is no billing record, or no billing participants, for
                        // the month.
                        Order.EvaluateEmawWarning(abrechnung?.Tn == null);
                        MonthContingents.Add(new MonthlyContingentViewModelV2(contingent, Order, MonthItem.Parent, abrechnung));
                    }
                    // Contingents is replaced each month, so after the run it holds the last
                    // month's entries.
                    Contingents = MonthContingents.ToArray();

                    await AsyncHelper.InvokeAsync(() =>
                    {
                        progressRecord.Text = $"Auswertung abschließen {MonthItem.DisplayMonth}...";
                        ++progressRecord.Steps;
                        EvaluatedContingents ??= new Dictionary<EvaluationMonthModel, List<ISupportsMonthlyContingent>>();
                        var MonthIndex = EvaluationMonthItems.IndexOf(MonthItem);
                        // The month must not already be a key, because Dictionary.Add throws on a
                        // duplicate.
                        EvaluatedContingents.Add(MonthItem, MonthContingents.Cast<ISupportsMonthlyContingent>().ToList());
                        // The first month has no predecessor and passes null; every later month
                        // passes the one before it, so balances carry forward.
                        FinalizeEvaluationMonth(MonthIndex == 0 ? null : EvaluationMonthItems[MonthIndex - 1], MonthItem);
                    });
                }
            });
            await ProgressService.HideProgressRecordIndicator(progressRecord);
        }
    }
}
