/*
 * Supplies the participant list page's rights mode, navigation handling, refresh dispatch and
 * title, and builds the catalogue of selectable report fields. CreatePropertyList has
 * GetPropertyFields fill ten PropertyInfo slots by reference. It then hands each slot to a
 * category builder, and each builder appends TeilnehmerListenPropertyCheck entries whose
 * CustomDataAttribute carries an SQL subselect and the joins it needs. Fact and club fields also
 * depend on licenses. Unless the page runs in background mode, each phase updates a splash screen
 * before the finished list is sorted and returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Xpf.Grid;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.life.data.Helpers;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.ModelObjectPool;
using Raldero.Components.Threading;
using Priletra.life.Resources;
using System.Windows;
using Microsoft.Win32;
using ListLabelDesigner;
using DevExpress.Xpf.Grid.TreeList;


namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for TeilnehmerListen.xaml
    /// </summary>
    public partial class TeilnehmerListen : BasePage
    {

        /// <summary>
        /// Ignores both arguments and returns Selbst.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Selbst;
        }

        /// <summary>
        /// Returns Selbst whatever ChangeRights is, matching the static overload.
        /// </summary>
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Selbst;
        }

        /// <summary>
        /// Only a two-element parameter array, holding the profile file ID and an optional title
        /// override, loads a profile; any other length skips straight to the base navigation.
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            if(Params.Length == 2)
            {
                ViewModel.InitialProfileFileID = Convert.ToInt32(Params[0]);
                // A null second parameter leaves the override null, so RightsTitle falls back to
                // the title derived from the person filter mode.
                ViewModel.PageTitleOverride = Params[1]?.ToString();
                LoadProfile((int)ViewModel.InitialProfileFileID);
            }

            // Base navigation runs on every path, after any profile load.
            base.NavigatedTo(Params);
        }

        public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
        {
            // Only a boxed int survives this conversion; null or any other type yields 0 and takes
            // the base path, e.g. a string "5" is not parsed.
            var id = Argument as int? ?? 0;
            if (id > 0)
            {
                // A positive ID starts RefreshDataProcess with the force flag and that ID, and the
                // method then returns false.
                RefreshDataProcess.StartWith(ForceRefresh, id);
            }
            else
            {
                return base.RefreshData(Argument, ForceRefresh);
            }
            return false;
        }

        public override string RightsTitle
        {
            get
            {
                // A title passed in during navigation takes precedence over the mode-based title.
                if (!string.IsNullOrWhiteSpace(ViewModel.PageTitleOverride))
                {
                    return ViewModel.PageTitleOverride;
                }
                // Any filter mode not matched below falls through to "Personenlisten".
                var cp = TeilnehmerFilter.TnFilterListe.CurrentPersonType;
                if (cp == PersonenFilterMode.Tn)
                    return "Tn-Listen";
                else if (cp == PersonenFilterMode.Fall)
                    return "Falllisten";
                else if (cp == PersonenFilterMode.Mitarbeiter)
                    return "Mitarbeiterlisten";
                else if (cp == PersonenFilterMode.Mitglied)
                    return "Mitgliederlisten";
                return "Personenlisten";
            }
            set { base.RightsTitle = value; }
        }

        /// <summary>
        /// Static counterpart of RightsTitle without the override; its parameters are ignored.
        /// </summary>
        public static string GetTitel(params object[] parameter)
        {
            var cp = TeilnehmerFilter.TnFilterListe.CurrentPersonType;
            if (cp == Raldero.Types.Enums.PersonenFilterMode.Tn)
                return "Tn-Listen";
            else if (cp == Raldero.Types.Enums.PersonenFilterMode.Fall)
                return "Falllisten";
            else if (cp == Raldero.Types.Enums.PersonenFilterMode.Mitarbeiter)
                return "Mitarbeiterlisten";
            else if (cp == Raldero.Types.Enums.PersonenFilterMode.Mitglied)
                return "Mitgliederlisten";
            return "Personenlisten";
        }

        #region filter

        /// <summary>
        /// Returns the sorted field catalogue, running each category builder only when its
        /// PropertyInfo slot was found and, for fact and club, only when the module is licensed.
        /// </summary>
        private TeilnehmerListenPropertyCheck[] CreatePropertyList(TeilnehmerListen Page)
        {
            if (!Page.BackgroundMode)
                MainModule.ActivateSplashScreen("Felder werden ermittelt...", true, true, SplashScreenPosition.CenterPage);
            var plist = new System.Collections.Generic.List<TeilnehmerListenPropertyCheck>();
            var clientId = IdentityManager.ClientId;
            // GetPropertyFields receives these by reference in its own argument order (propc
            // before propf, propz before propsp); a slot left null skips its category below.
            PropertyInfo props = null;
            PropertyInfo propsfa = null;
            PropertyInfo propf = null;
            PropertyInfo propc = null;
            PropertyInfo propr = null;
            PropertyInfo propin = null;
            PropertyInfo propres = null;
            PropertyInfo propz = null;
            PropertyInfo propsp = null;
            PropertyInfo propcp = null;
            GetPropertyFields(Page, plist, ref props, ref propsfa, ref propc, ref propf, ref propr, ref propin, ref propz, ref propsp, ref propres, ref propcp);

            if (props != null)
            {
                if (!Page.BackgroundMode)
                    MainModule.ActivateSplashScreen("Felder aus Zuständigkeiten werden ermittelt...", true, true, SplashScreenPosition.CenterPage);
                GetZuständigkeitenFields(Page, plist, props);
            }

            // License state is read once and shared by the Filterfelder builders.
            var hasClubLicense = Licensing.IsLicensed(Licensing.Modules.club);
            var hasBaseLicense = Licensing.IsLicensed(Licensing.Modules.@base);
            var hasFactLicense = Licensing.IsLicensed(Licensing.Modules.fact);

            if (!Page.BackgroundMode)
                MainModule.ActivateSplashScreen("Felder aus Merkmalen werden ermittelt...", true, true, SplashScreenPosition.CenterPage);
            if (propf != null)
                GetFilterfelderFields(Page, plist, propf, hasClubLicense, hasBaseLicense, hasFactLicense);
            if (hasFactLicense && propsfa != null)
                GetFilterfelderFieldsFact(Page, plist, propsfa);
            if (hasClubLicense && propc != null)
                GetFilterfelderFieldsClub(Page, plist, propc);
            if (!Page.BackgroundMode)
                MainModule.ActivateSplashScreen("Felder aus Referenznummern werden ermittelt...", true, true, SplashScreenPosition.CenterPage);
            // Runs without a null check, receiving whichever of the three slots were found.
            GetReferenceNumberFields(Page, plist, propr, propin, propz);
            // Either the participation slot or the resource slot is enough to build resource
            // fields.
            if (propres != null || propsp != null)
            {
                if (!Page.BackgroundMode)
                    MainModule.ActivateSplashScreen("Felder aus Ressourcen werden ermittelt...", true, true, SplashScreenPosition.CenterPage);
                GetResourceFields(Page, plist, clientId, propsp, propres);
            }
            if (propcp != null)
            {
                if (!Page.BackgroundMode)
                    MainModule.ActivateSplashScreen("Felder aus Eigene Seiten werden ermittelt...", true, true, SplashScreenPosition.CenterPage);
                GetCustomePageFields(Page, plist, clientId, propcp);
            }
            // The splash screen is only closed in the foreground, the only mode in which it was
            // opened.
            if (!Page.BackgroundMode)
                MainModule.DeactivateSplashScreen();
            // Rank 1 is ordinary categories, rank 2 is custom pages ("Seite: ") and rank 3 is
            // resource bookings, e.g. a Zuständigkeiten field precedes any page field; ties sort
            // by the attribute's category, then SortOrder.
            return plist.OrderBy(x => x.Kategorie.StartsWith("Ressourcenbuchung: ") ? 3 : x.Kategorie.StartsWith("Seite: ") ? 2 : 1).ThenBy(x => x.Attribute.Kategorie).ThenBy(x => x.Attribute.SortOrder).ToArray();
        }

        /// <summary>
        /// Builds the report columns for the fields of the client's active custom pages on
        /// participants. Each page gets its category "Seite: " plus its title, and each SQL column
        /// of a page field one column, read from the page's table in the CUSTOM schema by the
        /// page's key (PersonID for participant pages, TnvID for participation pages). Parameter
        /// holds the page and field number that TnListDaten.CustomPage is indexed by.
        /// </summary>
        private void GetCustomePageFields(TeilnehmerListen Page, List<TeilnehmerListenPropertyCheck> plist, int MandantID, PropertyInfo cpprop)
        {
            using var dc = ConnectionManager.NewDataContext("GetCustomePageFields");
            // Accepts shared configurations (null MandantID) and those of this client; ordering by
            // RibbonTitle fixes which page receives which pageIndex.
            var configs = dc.PageConfiguration.Where(x => (x.DataCategory == (int)Configurator.DataCategories.Teilnehmer || x.DataCategory == (int)Configurator.DataCategories.TeilnehmerMitAuftrag)
                                                          && (x.MandantID == null || x.MandantID == MandantID) && x.State == CustomPageStates.Active).OrderBy(x => x.RibbonTitle).ToArray();
            // Pre-incremented below, so the first page field gets 20,001, above the 10,001 start
            // of the Zuständigkeiten range.
            int sortindex = 20_000;
            int pageIndex = 0;
            foreach (var config in configs)
            {
                var cp = Configurator.CustomPageModel.Load(config, null, false);
                // A page that fails to load is skipped without using up a pageIndex.
                if (cp == null) continue;
                pageIndex++;
                int fieldIndex = 0;
                string key = cp.GetForeignKeyFieldName();
                // Participation-keyed pages match on the participation row (tv), all others on the
                // person row (ps).
                string keyValue = key == "TnvID" ? "tv.ID" : "ps.ID";
                // fieldIndex runs across all tools of a page, not per tool: tools with two and one
                // mapped fields yield cp1#1, cp1#2, cp1#3 for the first page.
                foreach (var tool in cp.Tools.Where(x => x is not Configurator.Tools.ExpanderTool && x is not Configurator.Tools.TableTool))
                    foreach (var field in tool.SqlMapping.Where(x => !string.IsNullOrWhiteSpace(x.SqlFieldName)))
                    {
                        fieldIndex++;
                        // TOP(1) keeps the subselect scalar; the name falls back to FieldName when
                        // NormalizedCaption is null, and the TV join is added whatever the key.
                        var cda = new CustomDataAttribute(tool) { SortOrder = ++sortindex, Name = tool.NormalizedCaption ?? tool.FieldName, UniqueSelectName = $"cp{pageIndex}#{fieldIndex}", Kategorie = "Seite: " + config.RibbonTitle, SQLField = $"(SELECT TOP(1) [{field.SqlFieldName}] FROM [CUSTOM].[{cp.TableID}] WHERE [{key}] = {keyValue})", JOIN = new[] { "TV" } };
                        plist.Add(new TeilnehmerListenPropertyCheck(Page, cpprop, cda) { Parameter = new object[] { pageIndex, fieldIndex }, CustomPageFieldName = $"{cp.TableID}.{field.SqlFieldName}", CustomToolFieldName = cda.UniqueSelectName });
                    }
            }
        }

        /// <summary>
        /// Adds one field per Zuständigkeitsarten value, bucketed by numeric value: below 50
        /// measure, 50 to 99 medical, 100 to 149 order, 150 to 249 group; values from 250 up get no
        /// field. Sort orders start at 10,001 and follow the order GetEnumValues returns.
        /// </summary>
        private void GetZuständigkeitenFields(TeilnehmerListen Page, List<TeilnehmerListenPropertyCheck> plist, PropertyInfo zkprop)
        {
            int order = 10000;
            foreach (Raldero.Types.Enums.Zuständigkeitsarten t in typeof(Raldero.Types.Enums.Zuständigkeitsarten).GetEnumValues())
            {
                string val;
                CustomDataAttribute a;
                // For example, value 12 gives select name "tzk12", the description plus "
                // (Maßnahme)", and a subselect with Art = 12 and zArt = 1 keyed on tv.ID.
                if ((int)t < 50)
                {
                    val = "tzk" + (int)t;
                    a = new CustomDataAttribute
                    {
                        SortOrder = ++order,
                        Name = EnumFunctions.GetEnumDescription(t, true) + " (Maßnahme)",
                        UseStichtag = true,
                        Titel = EnumFunctions.GetEnumDescription(t, true),
                        UniqueSelectName = val,
                        Kategorie = "Zuständigkeiten",
                        SQLField = "(SELECT Names FROM @Zuständigkeiten WHERE ID = tv.ID AND Art = " + (int)t + " AND zArt = 1)",
                        ZuständigkeitsArt = 1,
                        JOIN = new[] { "TV" }
                    };
                    // The enum value is stored both as the single parameter and as ParameterIndex.
                    plist.Add(new TeilnehmerListenPropertyCheck(Page, zkprop, a) { Parameter = new object[] { (int)t }, ParameterIndex = (int)t });
                }
                else if ((int)t < 100)
                {
                    val = "mzk" + (int)t;
                    a = new CustomDataAttribute
                    {
                        SortOrder = ++order,
                        Name = EnumFunctions.GetEnumDescription(t, true) + " (Medizinisch)",
                        Titel = EnumFunctions.GetEnumDescription(t, true),
                        UniqueSelectName = val,
                        Kategorie = "Zuständigkeiten",
                        SQLField = "(SELECT Names FROM @Zuständigkeiten WHERE ID = ps.ID AND Art = " + (int)t + " AND zArt = 2)",
                        ZuständigkeitsArt = 2
                    };
                    plist.Add(new TeilnehmerListenPropertyCheck(Page, zkprop, a) { Parameter = new object[] { (int)t }, ParameterIndex = (int)t });
                }
                else if ((int)t < 150)
                {
                    val = "azk" + (int)t;
                    a = new CustomDataAttribute
                    {
                        SortOrder = ++order,
                        Name = EnumFunctions.GetEnumDescription(t, true) + " (Auftrag)",
                        UseStichtag = true,
                        Titel = EnumFunctions.GetEnumDescription(t, true),
                        UniqueSelectName = val,
                        Kategorie = "Zuständigkeiten",
                        SQLField = "(SELECT Names FROM @Zuständigkeiten WHERE ID = auf.ID AND Art = " + (int)t + " AND zArt = 3)",
                        ZuständigkeitsArt = 3,
                        JOIN = new[] { "TV", "LEFT OUTER JOIN QBASE.Auftraege as auf ON tv.AuftragID = auf.ID AND auf.TechdatenGeloescht = 0 AND auf.TechdatenArchiviert = 0 " }
                    };
                    plist.Add(new TeilnehmerListenPropertyCheck(Page, zkprop, a) { Parameter = new object[] { (int)t }, ParameterIndex = (int)t });
                }
                else if ((int)t < 250)
                {
                    val = "gzk" + (int)t;
                    a = new CustomDataAttribute
                    {
                        SortOrder = ++order,
                        Name = EnumFunctions.GetEnumDescription(t, true) + " (Gruppen)",
                        Titel = EnumFunctions.GetEnumDescription(t, true),
                        UniqueSelectName = val,
                        Kategorie = "Zuständigkeiten",
                        SQLField = "(SELECT Names FROM @Zuständigkeiten WHERE ID = ps.ID AND Art = " + (int)t + " AND zArt = 4)",
                        SQLFieldTV = "(SELECT Names FROM @Zuständigkeiten WHERE ID = tv.ID AND Art = " + (int)t + " AND zArt = 4)",
                        ZuständigkeitsArt = 4
                    };
                    plist.Add(new TeilnehmerListenPropertyCheck(Page, zkprop, a) { Parameter = new object[] { (int)t }, ParameterIndex = (int)t });
                }
            }
        }
        #endregion
    }
}
