/*
 * Moves a custom page's settings between its view model properties and its stored database entry,
 * and keeps the page icon on current resource keys. It also decides whether each tool's view
 * condition is met and tells every tool, nested ones included, to re-check. ApplyDbEntryToModel
 * loads the entry, and ApplyModelToDbEntry writes back only the values that differ, taking the
 * ribbon category and group from the parent and grandparent. BeginViewConditionUpdate opens
 * nestable scopes; while any scope is open, ResolveViewConditions only marks a pending run, which
 * the outermost scope's disposal then performs once. The scope depth and pending flag are shared
 * state, changed only under viewConditionUpdateLock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Text.Json;
using System.Threading;
using Priletra.life.data;
using Priletra.life.Data0;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Types;
using Priletra.life.Types.Enums;
using Raldero.Types.Enums;
using Priletra.life.Configurator;
using Priletra.life.Configurator.Data;
using Priletra.life.Configurator.Models;
using Priletra.life.Configurator.Tools;


using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Exceptions;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Mvvm.Native;
using System.ComponentModel;
using static Priletra.life.Enumerations.Listings;
using DevExpress.Utils;
using Priletra.Resources.WKZ2008;


namespace Priletra.life.Configurator
{
    public partial class CustomPageModel : Raldero.Components.UI.ViewModelBase, IContainerTool, ITreeViewable, ISupportTable
    {
        /// <summary>
        /// Public static arrays, shared by all instances and changeable by any caller; the last two
        /// category lists hold the same three members.
        /// </summary>
        public static DataCategories[] NoPageDesCategories = new DataCategories[] { DataCategories.PersonenListeProfil, DataCategories.Ressourcenart };
        public static DataCategories[] NoTnListCategories = new DataCategories[] { DataCategories.PersonenListeProfil, DataCategories.Ressourcenart, DataCategories.EigeneSeite };
        public static DataCategories[] ForceTableLayoutCategories = new DataCategories[] { DataCategories.PersonenListeProfil, DataCategories.Ressourcenart, DataCategories.EigeneSeite };
        protected internal static CustomPageStates[] NotEditableStates = new CustomPageStates[] { CustomPageStates.Deleted, CustomPageStates.Release, CustomPageStates.Undefiniert };
        protected internal static CustomPageStates[] EditableStates = new CustomPageStates[] { CustomPageStates.Changed, CustomPageStates.Created };
        protected internal static CustomPageStates[] EditingStates = new CustomPageStates[] { CustomPageStates.Undefiniert, CustomPageStates.Deleted };


        /// <summary>
        /// DataCategory and PageLayout are stored as ints and cast to their enums without a range
        /// check. PageInternalName is not loaded here, although ApplyModelToDbEntry writes it.
        /// </summary>
        private void ApplyDbEntryToModel()
        {
            TableID = DbEntry.ID;
            RibbonTitle = DbEntry.RibbonTitle;
            PageTitle = DbEntry.PageTitle;
            PageToolTip = DbEntry.PageToolTip;
            PageDescription = DbEntry.PageDescription;
            State = DbEntry.State;
            DataCategory = (DataCategories)DbEntry.DataCategory;
            PageLayout = (PageLayouts)DbEntry.PageLayout;
            AvailableFormula = DbEntry.AvailableFormula;
            AppVersion = DbEntry.LastSaveAppVersion;
            TechDaten = DbEntry.TechDaten;

            // Replace removes every "-small", not only a trailing one, so "save-small" becomes
            // "save"; a null stored icon leaves the current Icon as it is.
            if (DbEntry.Icon != null)
            {
                Icon = DbEntry.Icon.Replace("-small", "");
            }
        }
        /// <summary>
        /// Each field is assigned only when it differs, so unchanged values are never reassigned.
        /// The stored state comes from NewState, not from the model's State property.
        /// </summary>
        private void ApplyModelToDbEntry(CustomPageStates NewState)
        {

            if (DbEntry.ID != TableID)
            {
                DbEntry.ID = TableID;
            }

            // Global pages carry no client id; other pages are tied to the current
            // IdentityManager.ClientId. GetValueOrDefault turns a null MandantID into 0 before the
            // comparison.
            if (IsGlobal)
            {
                if (DbEntry.MandantID != null)
                {
                    DbEntry.MandantID = null;
                }
            }
            else
            {
                if (DbEntry.MandantID.GetValueOrDefault() != IdentityManager.ClientId)
                {
                    DbEntry.MandantID = IdentityManager.ClientId;
                }
            }



            if (DbEntry.RibbonTitle != RibbonTitle)
            {
                DbEntry.RibbonTitle = RibbonTitle;
            }
            if (DbEntry.PageTitle != PageTitle)
            {
                DbEntry.PageTitle = PageTitle;
            }
            if (DbEntry.PageInternalName != PageInternalName)
            {
                DbEntry.PageInternalName = PageInternalName;
            }
            if (DbEntry.PageToolTip != PageToolTip)
            {
                DbEntry.PageToolTip = PageToolTip;
            }
            if (DbEntry.PageDescription != PageDescription)
            {
                DbEntry.PageDescription = PageDescription;
            }
            if (DbEntry.State != NewState)
            {
                DbEntry.State = NewState;
            }
            if (DbEntry.DataCategory != (int)DataCategory)
            {
                DbEntry.DataCategory = (int)DataCategory;
            }
            if (DbEntry.PageLayout != (int)PageLayout)
            {
                DbEntry.PageLayout = (int)PageLayout;
            }
            if (DbEntry.AvailableFormula != AvailableFormula)
            {
                DbEntry.AvailableFormula = AvailableFormula;
            }
            if (DbEntry.LastSaveAppVersion != AppVersion)
            {
                DbEntry.LastSaveAppVersion = AppVersion;
            }
            if (DbEntry.Icon != Icon)
            {
                DbEntry.Icon = Icon;
            }
            // A null model TechDaten leaves the entry's TechDaten untouched; otherwise the entry's
            // TechDaten object must already exist, because its fields are set one by one.
            if (TechDaten != null)
            {
                if (DbEntry.TechDaten.Geloescht != TechDaten.Geloescht)
                {
                    DbEntry.TechDaten.Geloescht = TechDaten.Geloescht;
                }
                if (DbEntry.TechDaten.GeloeschtDatum != TechDaten.GeloeschtDatum)
                {
                    DbEntry.TechDaten.GeloeschtDatum = TechDaten.GeloeschtDatum;
                }
                if (DbEntry.TechDaten.GeloeschtUser != TechDaten.GeloeschtUser)
                {
                    DbEntry.TechDaten.GeloeschtUser = TechDaten.GeloeschtUser;
                }
                if (DbEntry.TechDaten.Archiviert != TechDaten.Archiviert)
                {
                    DbEntry.TechDaten.Archiviert = TechDaten.Archiviert;
                }
                if (DbEntry.TechDaten.ArchiviertDatum != TechDaten.ArchiviertDatum)
                {
                    DbEntry.TechDaten.ArchiviertDatum = TechDaten.ArchiviertDatum;
                }
                if (DbEntry.TechDaten.ArchiviertUser != TechDaten.ArchiviertUser)
                {
                    DbEntry.TechDaten.ArchiviertUser = TechDaten.ArchiviertUser;
                }
                if (DbEntry.TechDaten.GeaendertDatum != TechDaten.GeaendertDatum)
                {
                    DbEntry.TechDaten.GeaendertDatum = TechDaten.GeaendertDatum;
                }
                if (DbEntry.TechDaten.GeaendertUser != TechDaten.GeaendertUser)
                {
                    DbEntry.TechDaten.GeaendertUser = TechDaten.GeaendertUser;
                }
            }


            // Ribbon data is only rewritten when the page sits under both a group (Parent) and a
            // category (Parent.Parent). For sort orders 2, 1 and 5 it stores the JSON of a
            // RibbonConfig with CategorySortOrder 2, GroupSortOrder 1 and PageSortOrder 5,
            // compared as a string with the stored text.
            if (Parent?.Parent != null)
            {
                var config = SetRibbonConfig(Parent.Parent.Reihenfolge, Parent.Reihenfolge, Reihenfolge);
                if (DbEntry.RibbonProperties != config)
                {
                    DbEntry.RibbonProperties = config;
                }

                if (DbEntry.RibbonCategory != Parent.Parent.RibbonTitle)
                {
                    DbEntry.RibbonCategory = Parent.Parent.RibbonTitle;
                }
                if (DbEntry.RibbonGroup != Parent.RibbonTitle)
                {
                    DbEntry.RibbonGroup = Parent.RibbonTitle;
                }
            }

        }

        /// <summary>
        /// A null string or any deserialization error yields a new default RibbonConfig. JSON that
        /// is the literal null returns null from Deserialize, and that null is passed on to the
        /// caller.
        /// </summary>
        internal static RibbonConfig GetRibbonConfig(string JsonSettings)
        {
            try
            {
                if (JsonSettings != null)
                    return JsonSerializer.Deserialize<RibbonConfig>(JsonSettings);
            }
            catch (Exception)
            {
            }
            return new RibbonConfig();
        }
        internal static string SetRibbonConfig(int CategorySortOrder, int GroupSortOrder, int PageSortOrder)
        {
            var obj = new RibbonConfig()
            {
                CategorySortOrder = CategorySortOrder,
                GroupSortOrder = GroupSortOrder,
                PageSortOrder = PageSortOrder
            };
            return JsonSerializer.Serialize(obj);
        }

        /// <summary>
        /// An empty or null icon becomes "page". Otherwise only a trailing "-small" is stripped for
        /// the lookup: "save-small" is looked up as "save". If the key is not in the upgrade map,
        /// Icon is left unchanged, suffix included.
        /// </summary>
        private void CheckAndUpgradeIcon()
        {
            if (string.IsNullOrEmpty(Icon))
            {
                Icon = "page"; // Default icon
                return;
            }
            var iconBase = System.Text.RegularExpressions.Regex.Replace(Icon, "-small$", "");
            if (global::Raldero.Images.IconUpgradeHelper.OldToNewIconResourceKeys.TryGetValue(iconBase, out var newIcon))
            {
                Icon = newIcon;
            }
        }


        /// <summary>
        /// Only the page's direct tools are included, not tools inside containers, and a new object
        /// is built on every call.
        /// </summary>
        internal ToolPresentationInfos GetPresentationInfoData() =>
            new ToolPresentationInfos(this.Tools.OfType<IProvideViewConditionProperty>().ToArray());

        /// <summary>
        /// Changes to UserStateObject return at once; an Icon change runs the icon upgrade.
        /// </summary>
        private void CustomPageModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "UserStateObject")
            {
                return;
            }
            if (e.PropertyName == "Icon")
            {
                CheckAndUpgradeIcon();
            }
        }
        /// <summary>
        /// With no View the condition counts as met. The condition string is parsed by the
        /// DevExpress CriteriaOperator and evaluated against the presentation data's property
        /// descriptors. An unknown property path is logged and treated as met; any other error is
        /// rethrown. A result that is null or not a bool makes the cast throw.
        /// </summary>
        internal bool GetViewConditionResult(string viewCondition, ToolBase tool)
        {
            if (View == null)
                return true;
            try
            {
                Log.Debug($"Start resolving view condition for tool: {tool}");
                var presentationInfo = this.GetPresentationInfoData();
                var criteria = CriteriaOperator.Parse(viewCondition);
                var rVal = (bool)new ExpressionEvaluator(presentationInfo.PropertyDescriptors, criteria).Evaluate(presentationInfo.Data);
                Log.Debug($"End resolving view condition for tool: {tool}");
                return rVal;
            }
            catch (InvalidPropertyPathException ipp)
            {
                Log.Error(ipp, "Error view condition");
                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// While an update scope is open, the call is only recorded as pending. In table layout
        /// with the edit dialog open, the call is dropped and nothing is marked pending.
        /// </summary>
        public void ResolveViewConditions(ToolBase sender)
        {
            if (TryDeferViewConditionUpdate())
            {
                return;
            }

            if (PageLayout == PageLayouts.Tabelle && EditDialog?.IsWindowOpen == true)
            {
                return;
            }

            foreach (var tool in Flatten(this.Tools.ToArray()))
            {
                tool.ViewConditionChanged();
            }
        }
        /// <summary>
        /// All items of the list come first, then the descendants of each container, recursively:
        /// [A, C(B)] yields A, C, B. A container whose Tools is null or empty contributes only
        /// itself.
        /// </summary>
        IEnumerable<ToolBase> Flatten(ToolBase[] list) =>
            list.Concat(list.OfType<IContainerTool>().Where(x => x.Tools?.Any() == true).SelectMany(x => Flatten(x.Tools.ToArray())));

        /// <summary>
        /// Only top-level tools are notified; nested tools are not reached here.
        /// </summary>
        private void ThemeChanged(object sender, EventArgs e) => Tools.ForEach(x => x.OnThemeChanged());

        /// <summary>
        /// All references are set inside IdLock, so other code using the same lock never sees a
        /// half-updated set. A null auftragId becomes 0. TnIds is copied into a new list, so later
        /// changes to the caller's array have no effect here, and null stays null.
        /// </summary>
        public void SetReferences(int? personId, int? TnId, int[] TnIds, int? auftragId, DateTime? refBirthday)
        {
            using (IdLock.EnterScope())
            {
                PersonId = personId;
                PersonBirthday = refBirthday;
                this.TnId = TnId;
                this.TnIds = TnIds?.ToList();
                this.AuftragId = auftragId ?? 0;
            }
        }

        /// <summary>
        /// Scopes nest: each call raises the depth by one, and each returned scope lowers it once
        /// when disposed.
        /// </summary>
        internal IDisposable BeginViewConditionUpdate()
        {
            using (viewConditionUpdateLock.EnterScope())
            {
                viewConditionUpdateDepth++;
            }

            return new ViewConditionUpdateScope(this);
        }

        /// <summary>
        /// Returns false when no scope is open, so the caller resolves at once. Otherwise it sets
        /// the pending flag and the caller stops.
        /// </summary>
        bool TryDeferViewConditionUpdate()
        {
            using (viewConditionUpdateLock.EnterScope())
            {
                if (viewConditionUpdateDepth == 0)
                {
                    return false;
                }

                viewConditionsPending = true;
                return true;
            }
        }

        /// <summary>
        /// Only the disposal that brings the depth to 0 with work pending resolves. Example: Begin,
        /// Begin, Resolve (deferred), End (depth 1), End (depth 0, one resolve). The resolve runs
        /// after the lock is released, so tools are not re-evaluated while it is held.
        /// </summary>
        void EndViewConditionUpdate()
        {
            bool shouldResolve;
            using (viewConditionUpdateLock.EnterScope())
            {
                viewConditionUpdateDepth--;
                shouldResolve = viewConditionUpdateDepth == 0 && viewConditionsPending;
                if (shouldResolve)
                {
                    viewConditionsPending = false;
                }
            }

            if (shouldResolve)
            {
                ResolveViewConditions(null);
            }
        }

        sealed class ViewConditionUpdateScope : IDisposable
        {
            CustomPageModel owner;

            public ViewConditionUpdateScope(CustomPageModel page)
            {
                owner = page;
            }

            /// <summary>
            /// Swapping owner for null makes a second Dispose do nothing, so each scope lowers the
            /// depth exactly once, even when disposed from two threads.
            /// </summary>
            public void Dispose() => Interlocked.Exchange(ref owner, null)?.EndViewConditionUpdate();
        }
        /// <summary>
        /// Public static array of extra types, alongside the XmlSerializer namespace this file
        /// imports. It lists concrete WPF brush classes and MatrixTransform next to the
        /// configurator's own layout, file and template types.
        /// </summary>
        public static readonly Type[] SerializationAddTypes = new Type[] {
            typeof (SqlFieldDescription),
            typeof (TableLayoutSettings),
            typeof (FormLayoutSettings),
            typeof (FieldTableLayoutSettings),
            typeof (FieldFormLayoutSettings),
            typeof (FileEntryCollection),
            typeof (FileToolEntry),
            typeof (ZeitraumType),
            typeof(System.Windows.Media.SolidColorBrush),
            typeof(System.Windows.Media.DrawingBrush),
            typeof(System.Windows.Media.ImageBrush),
            typeof(System.Windows.Media.VisualBrush),
            typeof(System.Windows.Media.BitmapCacheBrush),
            typeof(System.Windows.Media.LinearGradientBrush),
            typeof(System.Windows.Media.RadialGradientBrush),
            typeof(System.Windows.Media.MatrixTransform),
            typeof(TemplateCollection)
        };
    }
}
