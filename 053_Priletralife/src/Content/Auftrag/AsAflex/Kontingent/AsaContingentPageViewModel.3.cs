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
using WamBasicModelGenerated;
using Priletra.life.Managers.Permissions;
using Raldero.Components.ActionMenu;
using WamLifeDynamicBase;
using WamLifeLegacy;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public partial class AsaContingentPageViewModel : PermissionHamburgerMenuViewModelBase, Raldero.Infrastructure.Interfaces.ILoadDataAware, Raldero.Components.ActionMenu.ISupportsActionMenu
    {

        /// <summary>
        /// Builds one SBB evaluation row per participant, or two rows when the version uses the
        /// second line, with hours split by role, AG contact, group size and delivery status.
        /// </summary>
        private IEnumerable<SbbTnModel> GetSbbTnList(OrderViewModel project, TemplateVersion version, IEnumerable<EvaluationTnModelBase> Tn, LeistungBaseViewModel[] Leistungen)
        {
            List<SbbTnModel> Result = new List<SbbTnModel>();
            // Group entries are left out, and entries are split by the order's SUF and SBB product
            // ids. Entries under any other product are ignored.
            LeistungBaseViewModel[] SufLeistungen = Leistungen.Where(x => x.IsGruppe == false && x.ProduktId == project.AsaProductSufId).ToArray();
            LeistungBaseViewModel[] SbbLeistungen = Leistungen.Where(x => x.IsGruppe == false && x.ProduktId == project.AsaProductSbbId).ToArray();

            foreach (var Item in Tn)
            {
                var ResultItem = Item.As<SbbTnModel, EvaluationTnModelBase>();
                SbbTnModel AdditionalResultItem = null;
                var PersonLeistungen = SbbLeistungen.Where(x => x.Teilnahme.ID == Item.TeilnahmeverlaufId);
                var PersonSufLeistungen = SufLeistungen.Where(x => x.Teilnahme.ID == Item.TeilnahmeverlaufId);
                ResultItem.SufHours = SumLeistungenHours(PersonSufLeistungen);

                #region Soz.Päd
                IEnumerable<LeistungBaseViewModel> SozpädLeistungen = GetRoleSpecificLeistungen(PersonLeistungen, LeistungenManager.SozPädRoleNames, LeistungserfassungQuellen.AusProjektakte);

                #endregion
                #region Berufsbegleiter
                IEnumerable<LeistungBaseViewModel> BfbgLeistungen = GetRoleSpecificLeistungen(PersonLeistungen, LeistungenManager.AusbildungbegleiterRoleNames, LeistungserfassungQuellen.AusLeistungsmappe, LeistungserfassungQuellen.Unknown);
                //Add Experted weil die Quelle nicht gesetzt ist..
                BfbgLeistungen = BfbgLeistungen.Concat(PersonLeistungen.Except(SozpädLeistungen.Concat(BfbgLeistungen)));
                #endregion

                // Entries that fall under both the social-education roles and the Berufsbegleiter
                // set are held apart here. They are taken out of both role totals below, so an
                // entry carrying both roles is never counted in either of them and shows up only
                // in the intersected hours.
                var Intersected = BfbgLeistungen.Intersect(SozpädLeistungen);
                ResultItem.SocialEducationHours = SumLeistungenHours(SozpädLeistungen.Except(Intersected));
                var SozpädAgLeistungen = GetRoleSpecificLeistungen(SozpädLeistungen, LeistungenManager.AgKontaktRoleNames);
                ResultItem.SocialEducationAgContactHours = SumLeistungenHours(SozpädAgLeistungen.Except(Intersected));

                ResultItem.EducationSupportHours = SumLeistungenHours(BfbgLeistungen.Except(Intersected));
                var BfbgAgLeistungen = GetRoleSpecificLeistungen(BfbgLeistungen, LeistungenManager.AgKontaktRoleNames);
                ResultItem.EducationSupportAgContactHours = SumLeistungenHours(BfbgAgLeistungen.Except(Intersected));

                // Group mentoring looks only at social-education entries with more than one
                // participant, grouped by group size. Entries in the intersection stay in here as
                // well.
                ResultItem.GroupMentoring = SozpädLeistungen.Where(x => x.Gruppengröße > 1).GroupBy(x => x.Gruppengröße, x => x);
                // Undelivered hours are taken over all of the person's SBB entries, whatever their
                // role.
                ResultItem.UnprovidedSbbHours = SumLeistungenHours(PersonLeistungen.Where(x => x.IsNotProvided == true).ToArray());
                ResultItem.UnprovidedSufHours = SumLeistungenHours(PersonSufLeistungen.Where(x => x.IsNotProvided == true).ToArray());

                // With the second line enabled, each participant gets two rows, the normal row and
                // an extra row marked as the additional social-education entry. The extra row gets
                // hours only when the intersection holds social-education entries.
                if (version.UseSecondLineDoppelbetreuung == true)
                {
                    AdditionalResultItem = Item.As<SbbTnModel, EvaluationTnModelBase>();
                    AdditionalResultItem.IsAdditionalSozPädEntry = true;
                }

                //Schnittmenge von AG-Kontakten oder SozPäd-Leistungen
                if (Intersected.Any())
                {
                    var AgLeistungen = SozpädAgLeistungen.Concat(BfbgAgLeistungen);
                    // Contact hours inside the intersection are the intersected entries that also
                    // appear in either role's AG-contact subset.
                    ResultItem.IntersectedAgContactHours = SumLeistungenHours(Intersected.Where(x => AgLeistungen.Contains(x)));
                    ResultItem.IntersectedHours = SumLeistungenHours(Intersected);

                    if (version.UseSecondLineDoppelbetreuung == true)
                    {
                        // Since the intersection is built from the social-education set, this
                        // filter keeps every intersected entry. The extra row therefore carries
                        // all of the shared hours, and their count.
                        var IntersectedSozpädLeistungen = Intersected.Where(x => SozpädLeistungen.Contains(x));
                        if (IntersectedSozpädLeistungen.Any())
                        {
                            AdditionalResultItem.SocialEducationHours = SumLeistungenHours(IntersectedSozpädLeistungen);
                            var IntersectedSozpädAgLeistungen = Intersected.Where(x => SozpädAgLeistungen.Contains(x));
                            AdditionalResultItem.SocialEducationAgContactHours = SumLeistungenHours(IntersectedSozpädAgLeistungen);
                            AdditionalResultItem.IntersectedSozPädEntryCount = IntersectedSozpädLeistungen.Count();
                        }
                    }
                }

                Result.Add(ResultItem);
                if (version.UseSecondLineDoppelbetreuung == true)
                    Result.Add(AdditionalResultItem);
            }

            return Result;
        }

        private decimal SumLeistungenHours(IEnumerable<LeistungBaseViewModel> Leistungen, LeistungBaseViewModel[] IntersectedLeistungen = null)
        {
            if (IntersectedLeistungen == null)
                return (decimal)Leistungen.Sum(x => x.GesamtDauerStunden ?? 0);
            else
            {
                // When a second array is passed, entries in it count twice, e.g. a 1.5-hour entry
                // in the array adds 3.0 instead of 1.5. No caller shown here passes it, so sums in
                // this file are plain.
                return (decimal)Leistungen.Sum(x => (!(IntersectedLeistungen.Contains(x)) ? x.GesamtDauerStunden ?? 0 : 2 * (x.GesamtDauerStunden ?? 0)));
            }
        }

        /// <summary>
        /// Builds one SUF row per participant with the teaching units (UE) summed for each group
        /// size from 1 to 8. Entries with a group size outside 1 to 8 appear in no column.
        /// </summary>
        private IEnumerable<SufTnModel> GetSufTnList(OrderViewModel project, IEnumerable<EvaluationTnModelBase> Tn, IEnumerable<LeistungBaseViewModel> Leistungen)
        {
            List<SufTnModel> Result = new List<SufTnModel>();
            LeistungBaseViewModel[] SufLeistungen = Leistungen.Where(x => x.IsGruppe == false && x.ProduktId == project.AsaProductSufId).ToArray();

            foreach (var Item in Tn)
            {
                var ResultItem = Item.As<SufTnModel, EvaluationTnModelBase>();
                var PersonSufLeistungen = SufLeistungen.Where(x => x.Teilnahme.ID == Item.TeilnahmeverlaufId).ToArray();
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
            // This sums teaching units, not hours. A missing duration counts as 0.
            return (decimal)Leistungen.Where(x => x.Gruppengröße == Size).Sum(x => x.GesamtDauerUE ?? 0);
        }

        private IEnumerable<LeistungBaseViewModel> GetRoleSpecificLeistungen(IEnumerable<LeistungBaseViewModel> Leistungen, string[] Roles, params LeistungserfassungQuellen[] Quellen)
        {
            // Entries with a provider whose role is null are collected separately. The loop below
            // only reads their ids and leaves the result unchanged.
            LeistungBaseViewModel[] NullLeistungen = Leistungen.Where(x => x.AdditionalLeistungserbringer.Any(y => y.Role == null)).ToArray();

            if (NullLeistungen.Any())
            {
                foreach (var l1 in NullLeistungen)
                {
                    var a = l1.Id; var b = l1.Teilnahme.ID;
                }
            }

            // An entry matches when any additional provider has one of the given roles, compared
            // ordinally after trimming, or when its Quelle is one of the given sources. Entries
            // with no Quelle match only by role, and providers with a null role are skipped.
            return Leistungen.Where(x => x.AdditionalLeistungserbringer.Any(y => y.Role != null && Roles.Any(z => string.CompareOrdinal(z, y.Role.Trim()) == 0)) || ((Quellen != null) ? (x.Quelle.HasValue && Quellen.Contains(x.Quelle.Value)) : false));
        }

        private async Task CreateNewEvaluationCoreAsync(DateTime StartDate, DateTime EndDate, bool IsYearlyCompensation = false)
        {
            /*Aflex/Asa-Genehmigungsnachweis-Template Abrechnung:
             * Gewähltes Quartal -> Alle Leistungen im genehmigten Zeitraum des Template für die jeweilige Abrechnung
             * Zum Quartalsende Storno von Leistungen, wenn die AgKontakte nicht verlängert wurden. Diese müssen auf die nächste Abrechnung addiert werden*/

            var Version = TemplateVersions.GetActive((AudioVisualMediasPresentationKind)(mediaStampable?.Id ?? -1)) as TV_AsaaflexNachweis;

            // An order linked to a package version takes the contingent-quarter path at the end.
            // Without one, the evaluation is built here from the product tables.
            var PackageVersionId = (await this.DbContext.TeilnahmeverlaufAuftrage.AsQueryable().Where(x => x.FallbezugId == CurrentOrderId).FirstOrDefaultAsync())?.PaketversionId;
            if (PackageVersionId == null)
            {
                var EvaluationIgnoreList = await this.DbContext.JB_6_5_2019_aflex_Abrechnung_Min_21.AsQueryable().Select(x => x.Nr).ToListAsync();
                // The parameter is overwritten here, so the value passed in by the caller has no
                // effect on this path.
                IsYearlyCompensation = (await this.DbContext.JB_6_5_2019_aflex_Products.AsQueryable().FirstOrDefaultAsync(x => x.AflexProductSufId == project.AsaProductSufId))?.IsAusgleichsabrechnung == true;
                // Orders that are flagged as compensation, or whose ident number is on the ignore
                // list, produce one evaluation for every compensation product row.
                if (IsYearlyCompensation == true || EvaluationIgnoreList.Contains(project.ProjectIdentNo))
                { //Compensation from 2018 based on 2017
                    var CompensationItems = await this.DbContext.JB_6_5_2019_aflex_Products.AsQueryable().Select(x => new { x.AflexProductSuf, x.AflexProductSitId, x.AflexProductSoz, x.AflexProductSufId, x.AflexProductSitProductNumber, x.AflexProductSitProductName, x.AflexProductSozId, x.AflexProductSit, x.AflexProductSbbId, x.AflexProductNr, x.AflexProductCommissionsname, x.AflexProductNotesApplication, x.AflexProductNotesDeadlines, x.AflexProductNotesForm, x.AflexProductSbb, x.AflexProductSbbProductNumber, x.AflexProductSbbProductName, x.IsAusgleichsabrechnung }).Where(x => x.IsAusgleichsabrechnung == true).ToListAsync();
                    foreach (var Item in CompensationItems)
                    {
                        EvaluationForm Settings = new EvaluationForm();
                        Settings.OrderId = CurrentOrderId;
                        Settings.StartDate = StartDate;
                        Settings.EndDate = EndDate;
                        Settings.DeadlineDate = DateTime.Now;
                        // The product ids depend only on whether the compensation row's SUF
                        // product is 153. Every other value takes the second set.
                        Settings.ProductSufId = (Item.AflexProductSufId == 153) ? 161 : 162;
                        Settings.ProductSifId = (Item.AflexProductSufId == 153) ? 163 : 164;
                        Settings.ProductSbbId = (Item.AflexProductSufId == 153) ? 154 : 5563;
                        Settings.CustomerContactId = 19123;
                        var ev = EvaluationManager.GetEvaluation<Evaluation>(Settings);

                        // First throws if no compensation row has the chosen SUF id.
                        ev.TemplateVersion.AsgAuftragsname = CompensationItems.First(x => x.AflexProductSufId == Settings.ProductSufId).AflexProductCommissionsname;
                        foreach (var ti in ev.TemplateVersion.EvaluationTemplateTeilnahmeItems)
                        {
                            ev.AddTn((JB_6_5_2019_aflex_Betreuungsformen)ti.ZId, (int)ti.Anspruch);
                        }

                        ev.RefreshData();
                        // A null result is treated as no participants.
                        var TnItems = await ev.GetTnItems(new List<int>() { ev.Settings.ProductSufId ?? 0, ev.Settings.ProductSifId ?? 0, ev.Settings.ProductSbbId ?? 0 }) ?? Array.Empty<EvaluationTnModelBase>();
                        bool DateChanged = false;
                        if (Version.LeadTimeDaysAtPeriodStart > 0 || Version.FollowTimeDaysAtPeriodBeforeEnd > 0)
                        {
                            foreach (var item in TnItems)
                            {
                                // An entry date falling within the lead-time window just before
                                // the period start is moved onto the start date. Dates further
                                // back stay as they are.
                                if (Version.LeadTimeDaysAtPeriodStart > 0 && item.TeilnahmeEintrittDatum != null && item.TeilnahmeEintrittDatum.Value.Date < Settings.StartDate && item.TeilnahmeEintrittDatum.Value.Date > Settings.StartDate.AddDays(-Version.LeadTimeDaysAtPeriodStart))
                                {
                                    if (item.TeilnahmeEintrittDatum.Value.Date != Settings.StartDate)
                                    {
                                        item.TeilnahmeEintrittDatum = Settings.StartDate;
                                        DateChanged = true;
                                    }
                                }
                                // An exit date falling within the follow-up window just after the
                                // period end is moved onto the end date.
                                if (Version.FollowTimeDaysAtPeriodBeforeEnd > 0 && item.TeilnahmeAustrittDatum != null && item.TeilnahmeAustrittDatum.Value.Date > Settings.EndDate && item.TeilnahmeAustrittDatum.Value.Date < Settings.EndDate.AddDays(Version.FollowTimeDaysAtPeriodBeforeEnd))
                                {
                                    if (item.TeilnahmeAustrittDatum.Value != Settings.EndDate)
                                    {
                                        item.TeilnahmeAustrittDatum = Settings.EndDate;
                                        DateChanged = true;
                                    }
                                }
                            }
                        }

                        // The dates were changed on tracked entities, so change detection runs
                        // before they go into the template version and are saved.
                        if (DateChanged == true)
                            this.DbContext.ChangeTracker.DetectChanges();

                        // The Asa and Suf tables below are built from these participant items.
                        // They have to be added before the tables are created.
                        ev.TemplateVersion.TeilnahmeItems.AddRange(TnItems.Select(x => x.As<ITeilnahmeverlaufModel>()));

                        Creator.Models.Services.ExcelTableService TableService = new Creator.Models.Services.ExcelTableService();

                        await TableService.CreateAsync(ev, null,
                            "Asa Teilnehmer",
                            GetSbbTnList(CurrentOrder, Version, ev.TemplateVersion.TeilnahmeItems.Select(x => x.As<EvaluationTnModelBase>()), GetAusgleich(StartDate, EndDate)).OrderBy(x => x.Fallbezugsnummer).ThenBy(x => x.Sitzungsbezugsnummer).ToArray(), null);

                        await TableService.CreateAsync(ev, null,
                            "Suf Teilnehmer",
                            GetSufTnList(CurrentOrder, ev.TemplateVersion.TeilnahmeItems.Select(x => x.As<EvaluationTnModelBase>()), GetAusgleich(StartDate, EndDate)).OrderBy(x => x.Fallbezugsnummer).ThenBy(x => x.Sitzungsbezugsnummer).ToArray(), null);

                        // Reads the non-compensation product row for the same SUF id. It is
                        // dereferenced without a null check.
                        var NachweisData = this.DbContext.JB_6_5_2019_aflex_Products.AsQueryable().FirstOrDefault(x => x.AflexProductSufId == Item.AflexProductSufId && x.IsAusgleichsabrechnung == false);
                        Version.AuftragsArtCode = NachweisData.AflexProductNr;
                        Version.AgNameGkEntwicklungsName = NachweisData.AflexProductCommissionsname;
                        Version.ArtLeitungKoordinationFinanzierungsart = NachweisData.AflexProductNotesApplication;
                        Version.AuftragsfristenGkNrFristen = NachweisData.AflexProductNotesDeadlines;
                        Version.VordruckNr = NachweisData.AflexProductNotesForm;
                        Version.AsaProductSit = NachweisData.AflexProductSitProductName;
                        Version.AsaProductSitNummer = NachweisData.AflexProductSitProductNumber;
                        Version.AsaProductSoz = NachweisData.AflexProductSozId == null ? null : NachweisData.AflexProductSoz.Beschreibung;
                        Version.AsaProductSozNummer = NachweisData.AflexProductSozId == null ? null : NachweisData.AflexProductSoz.Produktnummer;
                        Version.AsaProductSuf = NachweisData.AflexProductSuf.Beschreibung;
                        Version.AsaProductSufNummer = NachweisData.AflexProductSuf.Produktnummer;
                        Version.AsaProductSbb = NachweisData.AflexProductSbb.Beschreibung;
                        Version.AsaProductSbbNummer = NachweisData.AflexProductSbb.Produktnummer;

                        // Records that a draft proof was created for this order, with the period
                        // in dd.MM.yyyy form, and saves it together with the tracked date changes.
                        await this.DbContext.NachweisEvents.AddAsync(new NachweisEvent(CurrentOrder.AuftragFallbezugId, (int)PortalNachweisStatus.NachweisentwurfErstellt, DateTime.Now, CurrentUser.BenutzerpersonId, $"{Settings.StartDate.ToString("dd.MM.yyyy")} bis {Settings.EndDate.ToString("dd.MM.yyyy")}"));
                        await this.DbContext.SaveChangesAsync();

                        // Refreshes every template version of the kinds numbered from -1 up to one
                        // less than the count of versions.
                        for (int i = -1; i < versions.Count(); i++)
                        {
                            var TV = versions.FirstOrDefault((AudioVisualMediasPresentationKind)i);

                            if (TV != null)
                            {
                                TV.Update();
                            }
                        }
                    }
                }
                else
                {
                    EvaluationForm Settings = new EvaluationForm();
                    Settings.OrderId = CurrentOrderId;
                    Settings.StartDate = StartDate;
                    Settings.EndDate = EndDate;
                    Settings.DeadlineDate = DateTime.Now;

                    var DatenbestandVersion = Version.Datenbestand ?? await this.DbContext.JB_6_5_2019_aflex_Datenbestand.AsQueryable().Where(x => x.AblaufdatumDb == null).OrderByDescending(x => x.GueltigkeitsdatumDb).FirstOrDefaultAsync();
                    // For periods starting before July 2021, the SBB product depends on the ignore
                    // list and on the data-set version. An unlisted version gives -1.
                    if (StartDate < new DateTime(2021, 7, 1))
                    {
                        var EvaluationIgnoreSoz = await this.DbContext.JB_6_5_2019_aflex_Abrechnung_Min_21_Soz.AsQueryable().Select(x => x.Nr).ToListAsync();
                        Settings.ProductSbbId = EvaluationIgnoreSoz.Contains(project.ProjectIdentNo) ? 214 : ((DatenbestandVersion.VersionDb == 29 || DatenbestandVersion.VersionDb == 31) ? 214 : ((DatenbestandVersion.VersionDb == 15) ? 229 : ((DatenbestandVersion.VersionDb == 30 || DatenbestandVersion.VersionDb == 32 || DatenbestandVersion.VersionDb == 33 || DatenbestandVersion.VersionDb == 35) ? 4 : -1)));
                    }
                    else
                    {
                        Settings.ProductSbbId = 1;
                    }

                    switch (project.AsaProductSufId)
                    {
                        //Ausbildung
                        case 153:
                            Settings.ProductSufId = 161;
                            Settings.ProductSifId = 163;
                            Settings.CustomerContactId = 19123;
                            break;
                        //Arbeit
                        case 155:
                            Settings.ProductSufId = 162;
                            Settings.ProductSifId = 164;
                            Settings.CustomerContactId = 19123;
                            break;
                        // Any other SUF product is treated as a compensation run. The SBB product
                        // is set to 1, CRUD is skipped, and the customer contact comes from the
                        // compensation record.
                        default:
                            Settings.ProductSbbId = 1;
                            Settings.SkipCrud = true;
                            Settings.CustomerContactId = GetAusgleichRecordForCompat(StartDate, EndDate).Key.AgKontaktSoId;
                            break;
                    }

                    var ev = EvaluationManager.GetEvaluation<Evaluation>(Settings);

                    // Only a skipped-CRUD evaluation gets the fixed name and has its participants
                    // added from the template items.
                    if (Settings.SkipCrud == true)
                    {
                        ev.TemplateVersion.AsgAuftragsname = "Ausgleichsabrechnung";
                        foreach (var ti in ev.TemplateVersion.EvaluationTemplateTeilnahmeItems)
                        {
                            ev.AddTn((JB_6_5_2019_aflex_Betreuungsformen)ti.ZId, (int)ti.Anspruch);
                        }

                    }

                    ev.RefreshData();
                    var TnItems = await ev.GetTnItems(new List<int>() { ev.Settings.ProductSufId ?? 0, ev.Settings.ProductSifId ?? 0, ev.Settings.ProductSbbId ?? 0 });

                    bool DateChanged = false;
                    if (Version.LeadTimeDaysAtPeriodStart > 0 || Version.FollowTimeDaysAtPeriodBeforeEnd > 0)
                    {
                        foreach (var item in TnItems)
                        {
                            if (Version.LeadTimeDaysAtPeriodStart > 0 && item.TeilnahmeEintrittDatum != null && item.TeilnahmeEintrittDatum.Value.Date < Settings.StartDate && item.TeilnahmeEintrittDatum.Value.Date > Settings.StartDate.AddDays(-Version.LeadTimeDaysAtPeriodStart))
                            {
                                if (item.TeilnahmeEintrittDatum.Value.Date != Settings.StartDate)
                                {
                                    item.TeilnahmeEintrittDatum = Settings.StartDate;
                                    DateChanged = true;
                                }
                            }
                            if (Version.FollowTimeDaysAtPeriodBeforeEnd > 0 && item.TeilnahmeAustrittDatum != null && item.TeilnahmeAustrittDatum.Value.Date > Settings.EndDate && item.TeilnahmeAustrittDatum.Value.Date < Settings.EndDate.AddDays(Version.FollowTimeDaysAtPeriodBeforeEnd))
                            {
                                if (item.TeilnahmeAustrittDatum.Value != Settings.EndDate)
                                {
                                    item.TeilnahmeAustrittDatum = Settings.EndDate;
                                    DateChanged = true;
                                }
                            }
                        }
                    }

                    if (DateChanged == true)
                        this.DbContext.ChangeTracker.DetectChanges();

                    ev.TemplateVersion.TeilnahmeItems.AddRange(TnItems.Select(x => x.As<ITeilnahmeverlaufModel>()));

                    Creator.Models.Services.ExcelTableService TableService = new Creator.Models.Services.ExcelTableService();
                    await TableService.CreateAsync(ev, null,
                        "Asa Teilnehmer",
                        GetSbbTnList(CurrentOrder, Version, ev.TemplateVersion.TeilnahmeItems.Select(x => x.As<EvaluationTnModelBase>()), GetAusgleich(StartDate, EndDate)).OrderBy(x => x.Fallbezugsnummer).ThenBy(x => x.Sitzungsbezugsnummer).ToArray());

                    await TableService.CreateAsync(ev, null,
                        "Suf Teilnehmer",
                        GetSufTnList(CurrentOrder, ev.TemplateVersion.TeilnahmeItems.Select(x => x.As<EvaluationTnModelBase>()), GetAusgleich(StartDate, EndDate)).OrderBy(x => x.Fallbezugsnummer).ThenBy(x => x.Sitzungsbezugsnummer).ToArray());

                    // A skipped-CRUD run looks up its product row by SBB id, any other run by SUF
                    // id. The result is dereferenced without a null check.
                    var NachweisData = Settings.SkipCrud == true ? this.DbContext.JB_6_5_2019_aflex_Produkte.AsQueryable().FirstOrDefault(x => x.AflexProductSbbId == Settings.ProductSbbId) : this.DbContext.JB_6_5_2019_aflex_Produkte.AsQueryable().FirstOrDefault(x => x.AflexProductSufId == Settings.ProductSufId);
                    Version.AuftragsArtCode = NachweisData.AflexProductNr;
                    Version.AgNameGkEntwicklungsName = NachweisData.AflexProductCommissionsname;
                    Version.ArtLeitungKoordinationFinanzierungsart = NachweisData.AflexProductNotesApplication;
                    Version.AuftragsfristenGkNrFristen = NachweisData.AflexProductNotesDeadlines;
                    Version.VordruckNr = NachweisData.AflexProductNotesForm;
                    Version.AsaProductSit = NachweisData.AflexProductSitProductName;
                    Version.AsaProductSitNummer = NachweisData.AflexProductSitProductNumber;
                    Version.AsaProductSoz = NachweisData.AflexProductSozId == null ? null : NachweisData.AflexProductSoz.Beschreibung;
                    Version.AsaProductSozNummer = NachweisData.AflexProductSozId == null ? null : NachweisData.AflexProductSoz.Produktnummer;
                    Version.AsaProductSuf = NachweisData.AflexProductSuf.Beschreibung;
                    Version.AsaProductSufNummer = NachweisData.AflexProductSuf.Produktnummer;
                    Version.AsaProductSbb = NachweisData.AflexProductSbb.Beschreibung;
                    Version.AsaProductSbbNummer = NachweisData.AflexProductSbb.Produktnummer;

                    await this.DbContext.NachweisEvents.AddAsync(new NachweisEvent(CurrentOrder.AuftragFallbezugId, (int)PortalNachweisStatus.NachweisentwurfErstellt, DateTime.Now, CurrentUser.BenutzerpersonId, $"{Settings.StartDate.ToString("dd.MM.yyyy")} bis {Settings.EndDate.ToString("dd.MM.yyyy")}"));
                    await this.DbContext.SaveChangesAsync();

                    for (int i = -1; i < versions.Count(); i++)
                    {
                        var TV = versions.FirstOrDefault((AudioVisualMediasPresentationKind)i);

                        if (TV != null)
                        {
                            TV.Update();
                        }
                    }
                }
            }
            else
            {
                Tuple<Kontingentquartal, CreateEvaluationRequest>? TempDat = await this.Store.Dispatch(new CreateAsgEvaluationAction(DbContext, MapperFacade, CurrentOrderId, PackageVersionId.Value, null, CurrentUser.BenutzerpersonId));
                // Accepts the changes the dispatched action left in the context, so the save below
                // writes only the new proof event.
                this.DbContext.ChangeTracker.AcceptAllChanges();
                // The quarter found here supplies the period text of the event.
                var quartal = TempDat.Item2.Entities.First(x => x.Id == TempDat.Item1.AsgKontingentquartalId);
                EvaluationManager.RemoveData(TempDat.Item1);
                await this.DbContext.NachweisEvents.AddAsync(new NachweisEvent(CurrentOrder.AuftragFallbezugId, (int)PortalNachweisStatus.NachweisentwurfErstellt, DateTime.Now, CurrentUser.BenutzerpersonId, $"{quartal.Von.ToString("dd.MM.yyyy")} bis {quartal.Bis.ToString("dd.MM.yyyy")}"));
                await this.DbContext.SaveChangesAsync();
            }
        }
    }
}
