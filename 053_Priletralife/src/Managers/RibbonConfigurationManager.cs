/*
 * Builds, copies and shows or hides the items of a customizable ribbon, and stores ribbon profiles
 * as text. A licence check picks the category managers. Each of them builds its items, then
 * returns a default category, and custom pages are added at the end. Commands in a saved profile
 * are rebuilt from the available default commands, and then each category, group and command is
 * shown or hidden by checking its condition against the current order, participant and user
 * groups. The order configs and the user's group ids are cached in fields between calls, and one
 * static XmlSerializer turns a ProfileDescription into Base64 XML and back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Managers {
    public class RibbonConfigurationManager {
        /// <summary>
        /// Default items that ApplyCommandDetails uses as templates. A custom page command is keyed
        /// by its CustomPageIdentifier and any other command by its Identifier as a string. Entries
        /// are copied before use, so the stored defaults stay unchanged.
        /// </summary>
        internal System.Collections.Generic.Dictionary<string, Raldero.Components.Ribbon.Customization.RibbonItemBase> AvailableRibbonCommands = new System.Collections.Generic.Dictionary<string, Raldero.Components.Ribbon.Customization.RibbonItemBase>();
        /// <summary>
        /// Set once per instance by InitializeSpecificManagers. Its order is the order of the
        /// default categories.
        /// </summary>
        private IEnumerable<RibbonCategoryManagerBase> SpecificManagers;
        /// <summary>
        /// Config of the order last loaded as the active order, reused while
        /// AuftragContainer.AktivAuftragID stays the same.
        /// </summary>
        private data.EntityClasses.AuftraegeKonfig? OrderConfig;
        /// <summary>
        /// Config of the active registration's order. It is the same object as OrderConfig when
        /// both orders match, and it keeps its last value when there is no registration with an
        /// order.
        /// </summary>
        private data.EntityClasses.AuftraegeKonfig? TnOrderConfig;
        /// <summary>
        /// Null until EnsureActUserGroupIds first runs, then kept for the lifetime of the instance.
        /// </summary>
        private IEnumerable<int> ActUserGroupIds;
        /// <summary>
        /// Runs only while SpecificManagers is null, so a later change in licensing has no effect
        /// on this instance. With the club module licensed and the fact module not, the list has
        /// five managers; in every other case it has twelve. Each manager gets this instance.
        /// </summary>
        private void InitializeSpecificManagers() { if (SpecificManagers is null) { if (Licensing.IsLicensed(Licensing.Modules.club) && !Licensing.IsLicensed(Licensing.Modules.fact)) { SpecificManagers = [new RibbonCategoryMaManager(this), new RibbonCategoryMglManager(this), new RibbonCategorySpecialClubManager(this), new RibbonCategoryDocumentManager(this), new RibbonCategoryCashManager(this)]; } else { SpecificManagers = [new RibbonCategoryTnManager(this), new RibbonCategoryMaManager(this), new RibbonCategoryFallManager(this), new RibbonCategoryMglManager(this), new RibbonCategoryQualificationManager(this), new RibbonCategoryDataAndListsManager(this), new RibbonCategoryOrganisationManager(this), new RibbonCategoryOrderManager(this), new RibbonCategoryDocumentManager(this), new RibbonCategoryClubManager(this), new RibbonCategoryCashManager(this), new RibbonCategorySupportManager(this)]; } } }
        /// <summary>
        /// BuildRibbonItems runs on every manager before any CreateDefaultRibbonCategory call, so
        /// all items exist before the first category is created. A manager that returns null adds
        /// no category. Custom page categories always come after the manager categories.
        /// </summary>
        public async Task<IEnumerable<Raldero.Components.Ribbon.Customization.RibbonCategory>> BuildDefaultRibbonAsync() { InitializeSpecificManagers(); BuildAllRibbonCommands(); var RibbonCategories = new List<Raldero.Components.Ribbon.Customization.RibbonCategory>(); foreach (var ManagerItem in SpecificManagers) { var NewRibbonCategory = ManagerItem.CreateDefaultRibbonCategory(); if (NewRibbonCategory is not null) RibbonCategories.Add(NewRibbonCategory); } await BuildDefaultCustomRibbonAsync(RibbonCategories); return RibbonCategories; }
        /// <summary>
        /// Appends the custom page categories to the caller's list in place; an empty result leaves
        /// the list unchanged.
        /// </summary>
        internal async Task BuildDefaultCustomRibbonAsync(List<Raldero.Components.Ribbon.Customization.RibbonCategory> RibbonCategories) { var CustomPageManager = new RibbonCategoryCustomPageManager(this); var CategoryList = await CustomPageManager.CreateDefaultCustomRibbonCategoriesAsync(); if (CategoryList.Any()) RibbonCategories.AddRange(CategoryList); }
        internal async Task<IEnumerable<Ribbon.Customization.RibbonProfileViewModel>> LoadAvailableProfilesAsync(int MandantId) {
            await using var db = ConnectionManager.NewDataContext("LoadAvailableProfilesAsync");
            // Takes profiles that are not deleted and belong either to no mandant (shared) or to
            // the given one, and only those with State 2 or 4. They are sorted by profile name and
            // read without change tracking.
            var Profiles = await db.RibbonConfiguration.AsNoTracking().Where(d => d.TechDaten.Geloescht == false && (d.MandantID == null || d.MandantID.Value == MandantId) && (d.State == 2 || d.State == 4)).OrderBy(d => d.Profilname).ToArrayAsync();
            // Select is deferred, so each enumeration of the result creates new view models.
            return Profiles.Select(x => new Ribbon.Customization.RibbonProfileViewModel(x)); }
        /// <summary>
        /// Turns the stored commands of a profile into fresh copies of the available defaults and
        /// recurses into command holders. The result is a new ObservableCollection that the caller
        /// can change without affecting AvailableRibbonCommands.
        /// </summary>
        internal ObservableCollection<Raldero.Components.Ribbon.Customization.RibbonItemBase> ApplyCommandDetails(IEnumerable<Raldero.Components.Ribbon.Customization.RibbonItemBase> Commands) {
            var RetVal = new ObservableCollection<Raldero.Components.Ribbon.Customization.RibbonItemBase>();
            // Reset on every pass of the loop, so a lookup that fails on one item never reuses the
            // previous item's default.
            Raldero.Components.Ribbon.Customization.RibbonItemBase DefaultObject = null;
            // A custom page command is looked up by its page identifier and every other command by
            // its numeric identifier as a string. The stored default is copied, so the dictionary
            // entry is never changed. The saved profile's children, condition and caption are then
            // applied on top of the copy. A command that is not found is skipped, and an item
            // without an identifier (a separator) is copied itself. Child commands whose
            // identifiers are not among the available commands are filtered out before the recursion.
            foreach (var CurrentCommand in Commands) { if (CurrentCommand is Raldero.Components.Ribbon.Customization.IRibbonItemIdentifier CurrentCommandItem) { string ItemKey; if (CurrentCommandItem is Raldero.Components.Ribbon.Customization.CustomPageRibbonCommand CustomPageCommand) ItemKey = CustomPageCommand.CustomPageIdentifier; else ItemKey = CurrentCommandItem.Identifier.ToString(); if (AvailableRibbonCommands.TryGetValue(ItemKey, out var DefaultObjectTemp)) { DefaultObject = DefaultObjectTemp; } else { DefaultObject = null; Log.Error("RibbonConfigurationManager::ApplyCommandDetails - Command not found! ID:" + ItemKey); } } else DefaultObject = CurrentCommand; if (DefaultObject is not null) { var CopiedCommand = CopyItems([DefaultObject]).Single(); if (CopiedCommand is Raldero.Components.Ribbon.Customization.ICommandHolder CommandHolder && CurrentCommand is Raldero.Components.Ribbon.Customization.ICommandHolder CurrentCommandHolder) CommandHolder.Commands = ApplyCommandDetails(CurrentCommandHolder.Commands.Where(c => c is not Raldero.Components.Ribbon.Customization.IRibbonItemIdentifier CommandItem || AvailableRibbonCommands.ContainsKey(CommandItem.Identifier.ToString()))); if (CurrentCommand.PresentationConditions != null) CopiedCommand.PresentationConditions = CriteriaOperator.Parse(CurrentCommand.PresentationConditions.LegacyToString()); if (!String.IsNullOrEmpty(CurrentCommand.Caption) && String.CompareOrdinal(CopiedCommand.Caption, CurrentCommand.Caption) != 0) CopiedCommand.Caption = String.Copy(CurrentCommand.Caption); RetVal.Add(CopiedCommand); } }
            // Items come back in input order, minus the commands that could not be resolved.
            return RetVal;
        }
        /// <summary>
        /// Copies each item with ShallowCopy and then replaces its child collection with copies
        /// made by the same method, so a copy shares no child collection with its source at any
        /// depth. Every copy has IsDefault set to false. Null input or an empty sequence gives an
        /// empty result, and null entries are dropped. The first matching case wins: categories
        /// copy their groups, configuration groups copy their categories, and other command holders
        /// copy their commands. OfType drops any copied child that is not of the expected type.
        /// </summary>
        internal static IEnumerable<Raldero.Components.Ribbon.Customization.RibbonItemBase> CopyItems(IEnumerable<Raldero.Components.Ribbon.Customization.RibbonItemBase> ItemsToCopy) { if (ItemsToCopy == null || !ItemsToCopy.Any()) return []; var CopiedItems = ItemsToCopy.Where(x => x != null).Select(x => x.ShallowCopy()).ToArray(); foreach (var Item in CopiedItems) { Item.IsDefault = false; switch (Item) { case Raldero.Components.Ribbon.Customization.RibbonCategory CurrentCategory: { CurrentCategory.Groups = new ObservableCollection<Raldero.Components.Ribbon.Customization.RibbonGroup>(CopyItems(CurrentCategory.Groups).OfType<Raldero.Components.Ribbon.Customization.RibbonGroup>()); break; } case Raldero.Components.Ribbon.Customization.RibbonConfigurationGroupViewModel CurrentConfigGroup: { CurrentConfigGroup.Categories = new ObservableCollection<Raldero.Components.Ribbon.Customization.RibbonCategory>(CopyItems(CurrentConfigGroup.Categories).OfType<Raldero.Components.Ribbon.Customization.RibbonCategory>()); break; } case Raldero.Components.Ribbon.Customization.ICommandHolder CommandHolderItem: { CommandHolderItem.Commands = new ObservableCollection<Raldero.Components.Ribbon.Customization.RibbonItemBase>(CopyItems(CommandHolderItem.Commands)); break; } default: { break; } } } return CopiedItems; }
        private void PrepareRibbonCommandsForSearch() { }
        /// <summary>
        /// Returns the cached config when it already belongs to the requested order and queries the
        /// database otherwise. The query gives null when no row exists, and SingleOrDefaultAsync
        /// throws when more than one row has that AuftragID.
        /// </summary>
        private async Task<data.EntityClasses.AuftraegeKonfig?> LoadOrGetOrderConfig(data.EntityClasses.AuftraegeKonfig? CurrentConfig, int AuftragID) { if (CurrentConfig is not null && CurrentConfig.AuftragID == AuftragID) return CurrentConfig; await using var db = ConnectionManager.NewDataContext("RibbonConfigurationManager::LoadOrderConfig()"); return await db.AuftraegeKonfig.Where(x => x.AuftragID == AuftragID).SingleOrDefaultAsync(); }
        /// <summary>
        /// Sets IsVisible on profiles and on ribbon items from their PresentationConditions. It
        /// then invokes EndAction, which is the only signal that the pass has finished.
        /// </summary>
        internal async void EvaluatePresentationConditions(IEnumerable<Raldero.Components.Ribbon.Customization.RibbonCategory> Categories, IEnumerable<Ribbon.Customization.RibbonProfileViewModel> Profiles = null, Action EndAction = null) {
            OrderConfig = await LoadOrGetOrderConfig(OrderConfig, AuftragContainer.AktivAuftragID);
            // The active registration supplies the participant's order type and the config used
            // for the ActualTn* values.
            var CurrentTn = MainModule.TeilnehmerOperations.GetActiveRegistration();
            // When the registration's order is also the active order, the config is shared with no
            // second query; otherwise it is loaded through the cache.
            if (CurrentTn is not null && CurrentTn.AuftragID.HasValue) { if (AuftragContainer.AktivAuftragID == CurrentTn.AuftragID) TnOrderConfig = OrderConfig; else TnOrderConfig = await LoadOrGetOrderConfig(TnOrderConfig, (int)CurrentTn.AuftragID); }
            // A missing order config gives false for every flag, and a missing participant or
            // order gives a participant order type of 0. CurrentPersonType must have a value at
            // this point.
            var PresentationInfo = new Ribbon.Customization.RibbonPresentationInfo { ActualOrderType = AuftragContainer.AktivAuftragTypID, ActualPersonType = TeilnehmerFilter.TnFilterListe.CurrentPersonType!.Value, ActualOrderUseEmaw = OrderConfig?.IsEmawActive ?? false, ActualOrderUseInGe = OrderConfig?.IsInGeActive ?? false, ActualOrderUseKursnet = OrderConfig?.IsKursNetActive ?? false, ActualOrderUseLBR = OrderConfig?.IsLbrActive ?? false, ActualTnOrderType = CurrentTn?.Auftrag?.TypID ?? 0, ActualTnOrderUseEmaw = TnOrderConfig?.IsEmawActive ?? false, ActualTnOrderUseInGe = TnOrderConfig?.IsInGeActive ?? false, ActualTnOrderUseKursnet = TnOrderConfig?.IsKursNetActive ?? false, ActualTnOrderUseLBR = TnOrderConfig?.IsLbrActive ?? false };
            await EnsureActUserGroupIds();
            // One entry holds the state without a group, and each group id of the user adds a copy
            // with ActualGroupId set. For example, group ids 3 and 7 give three entries, so a
            // condition on the group id can match through any one of them.
            var PresentationInfos = new List<Ribbon.Customization.RibbonPresentationInfo>([PresentationInfo]); if (ActUserGroupIds is not null && ActUserGroupIds.Any()) foreach (var GroupId in ActUserGroupIds) PresentationInfos.Add(new Ribbon.Customization.RibbonPresentationInfo { ActualGroupId = GroupId, ActualOrderType = PresentationInfo.ActualOrderType, ActualPersonType = PresentationInfo.ActualPersonType, ActualOrderUseEmaw = PresentationInfo.ActualOrderUseEmaw, ActualOrderUseInGe = PresentationInfo.ActualOrderUseInGe, ActualOrderUseKursnet = PresentationInfo.ActualOrderUseKursnet, ActualOrderUseLBR = PresentationInfo.ActualOrderUseLBR, ActualTnOrderType = PresentationInfo.ActualTnOrderType, ActualTnOrderUseEmaw = PresentationInfo.ActualTnOrderUseEmaw, ActualTnOrderUseInGe = PresentationInfo.ActualTnOrderUseInGe, ActualTnOrderUseKursnet = PresentationInfo.ActualTnOrderUseKursnet, ActualTnOrderUseLBR = PresentationInfo.ActualTnOrderUseLBR });
            // Property descriptors of RibbonPresentationInfo let the evaluator resolve the names
            // used in the conditions. They are gathered once and used for every item.
            var PropCollection = new PropertyDescriptorCollection([.. TypeDescriptor.GetProperties(typeof(Ribbon.Customization.RibbonPresentationInfo)).OfType<PropertyDescriptor>()]);
            if (Profiles != null) { foreach (var Item in Profiles) EvaluateIsVisible(PresentationInfos, PropCollection, Item); }
            // Evaluates categories, their groups and the direct commands of each group; commands
            // nested inside other commands are not visited here. The categories are copied to an
            // array before the loop.
            foreach (var Category in Categories.ToArray()) { EvaluateIsVisible(PresentationInfos, PropCollection, Category); foreach (var Group in Category.Groups) { EvaluateIsVisible(PresentationInfos, PropCollection, Group); foreach (var Command in Group.Commands) EvaluateIsVisible(PresentationInfos, PropCollection, Command); } }
            EndAction?.Invoke();
        }
        /// <summary>
        /// Runs only while ActUserGroupIds is null. It takes the user's first participation entry
        /// that is not deleted or archived, where 0 means none was found. The groups are first read
        /// by person; when a participation exists they are replaced by that participation's groups.
        /// With dynamic groups enabled, the dynamic group ids for the user and the participation
        /// are added.
        /// </summary>
        private async Task EnsureActUserGroupIds() { if (ActUserGroupIds == null) { int ActUserId = MainModule.ActUser.UserId, TeilnahmeId; await using var db = ConnectionManager.NewDataContext("RibbonConfigurationManager::EnsureActUserGroupIds"); TeilnahmeId = await db.Teilnahmeverlauf.Where(d => d.TeilnehmerID.HasValue && d.TeilnehmerID.Value == ActUserId && d.TechDaten.Geloescht == false && d.TechDaten.Archiviert == false).Select(d => d.ID).FirstOrDefaultAsync(); ActUserGroupIds = await TokenManager.GetGruppenByPersonIdQuery(db, ActUserId).Select(d => d.KategorieID).ToArrayAsync(); if (TeilnahmeId > 0) { ActUserGroupIds = await TokenManager.GetGruppenByTeilnahmeIdQuery(db, TeilnahmeId).Select(d => d.KategorieID).ToArrayAsync(); } if (App.ClientDbSettings.DynamicGroupsEnabled) { ActUserGroupIds = ActUserGroupIds.Concat(DynGruppen.GetGruppenByIDs(ActUserId, TeilnahmeId).Select(d => d.ID)); } } }
        /// <summary>
        /// An item is visible when its condition matches at least one presentation info. IsVisible
        /// is set only when the value changes. An item without a condition keeps its current
        /// visibility.
        /// </summary>
        private void EvaluateIsVisible(IEnumerable<Ribbon.Customization.RibbonPresentationInfo> PresentationInfos, PropertyDescriptorCollection PropCollection, Raldero.Components.Ribbon.Customization.ISupportPresentationConditions Item) { if (Item.PresentationConditions != null) { var NewIsVisible = new ExpressionEvaluator(PropCollection, Item.PresentationConditions, false).Filter(PresentationInfos)!.Count > 0; if (Item.IsVisible != NewIsVisible) Item.IsVisible = NewIsVisible; } }
        /// <summary>
        /// Runs on every BuildDefaultRibbonAsync call, so each call rebuilds the items of every
        /// manager.
        /// </summary>
        private void BuildAllRibbonCommands() { foreach (var ManagerItem in SpecificManagers) ManagerItem.BuildRibbonItems(); }
        //========================================================================================================================================================================
        //  Profile Serializer
        //========================================================================================================================================================================
        private static XmlSerializer XmlSerializer;
        // ------- Serialization -------
        internal static string SerializeProfileDescription(string ProfileName, Ribbon.Customization.ProfileDescription ProfileDescription) {
            // The serializer is created on first use and then shared by all serialization and
            // deserialization calls.
            InitSerializer();
            // Writes the description as indented XML into memory. Disposing the writer flushes it,
            // and ToArray reads the whole buffer no matter where the stream position is. The bytes
            // are returned as Base64 so the profile can be stored as text.
            try { using (var Ms = new MemoryStream()) { var Settings = new XmlWriterSettings { Indent = true }; using (var W = XmlWriter.Create(Ms, Settings)) { XmlSerializer.Serialize(W, ProfileDescription); Ms.Flush(); Ms.Position = 0; } return Convert.ToBase64String(Ms.ToArray()); } } catch (Exception) { throw; }
        }
        // ------- DeSerialization -------
        internal static Task<Ribbon.Customization.ProfileDescription> DeserializeProfileAsync(string ProfileName, string ProfileDescription) => Task.Run(() => DeserializeProfile(ProfileName, ProfileDescription));
        /// <summary>
        /// DeserializeProfileAsync runs this on the thread pool through Task.Run.
        /// </summary>
        private static Ribbon.Customization.ProfileDescription DeserializeProfile(string ProfileName, string ProfileDescription) => DeserializeProfileDescription(ProfileName, ProfileDescription);
        /// <summary>
        /// Decodes the Base64 text and then reads the XML. Any failure, whether a bad Base64 string
        /// or XML that no longer matches the types, is wrapped in an exception whose message names
        /// the profile, with the original as its inner exception.
        /// </summary>
        private static Ribbon.Customization.ProfileDescription DeserializeProfileDescription(string ProfileName, string ProfileDescription) { InitSerializer(); try { using (var Ms = new MemoryStream(Convert.FromBase64String(ProfileDescription))) { return (Ribbon.Customization.ProfileDescription)XmlSerializer.Deserialize(XmlReader.Create(Ms)); } } catch (Exception e) { throw new Exception($"Das Profil '{ProfileName}' konnte nicht geladen werden. Es ist entweder nicht oder nicht mehr kompatibel mit dieser Programmversion.", e); } }
        private static void InitSerializer() {
            if (XmlSerializer is null) {
                // XmlSerializer can only write and read the derived item types in a profile when
                // they are listed here, so every item type that can appear in a ProfileDescription
                // needs to be in this list.
                XmlSerializer = new XmlSerializer(typeof(Ribbon.Customization.ProfileDescription), new Type[] {
                // Groups
                typeof(Raldero.Components.Ribbon.Customization.RibbonCategory),
                typeof(Raldero.Components.Ribbon.Customization.RibbonGroup),
                typeof(Ribbon.Customization.RibbonActualOrderGroup),
                typeof(Ribbon.Customization.RibbonActualPersonGroup),
                typeof(Ribbon.Customization.RibbonActualFiscalYearGroup),
                typeof(Ribbon.Customization.RibbonOnlineLibrariesGroup),
                // Prototypes
                typeof(Raldero.Components.Ribbon.Customization.RibbonCommand),
                typeof(Raldero.Components.Ribbon.Customization.RibbonSplitCommand),
                typeof(Raldero.Components.Ribbon.Customization.RibbonSubCommand),
                typeof(Raldero.Components.Ribbon.Customization.RibbonStaticItem),
                typeof(Raldero.Components.Ribbon.Customization.ActualPersonPaneItem),
                typeof(Raldero.Components.Ribbon.Customization.ActualOrderPaneItem),
                typeof(Raldero.Components.Ribbon.Customization.ActualFiscalYearPaneItem),
                typeof(Raldero.Components.Ribbon.Customization.RibbonGallery),
                typeof(CriteriaOperator),
                typeof(Raldero.Components.Ribbon.Customization.RibbonSeperator),
                typeof(Ribbon.Customization.DefaultCategory),
                typeof(Raldero.Components.Ribbon.Customization.CustomPageRibbonCommand)
            });
            }
        }
    }
}
