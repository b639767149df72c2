/*
 * Shows the responsibility entries for one person's medical master data, restricted to types
 * flagged IstRehaZust, and lets the user add, edit or delete them through a shared action command.
 * ProtectAction runs a fixed chain of permission checks and calls the action callback only if none
 * of them throws. New entries are created for the parent's SourceId, starting now. Loading runs
 * the base load first, then reads the person's non-deleted entries and the companies they
 * reference, and pairs each entry with its type and contact. Copying is shut off twice: COPY
 * cannot execute, and StartCopy throws.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.Collections;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Cases;
using Priletra.life.Managers.Permissions;
using Priletra.life.Managers.Responsibilities;

namespace Priletra.life.Content.MedDat
{
    public class MedDatResponsibilitiesDataViewModel : ResponsibilitiesDataViewModelBase<MedDataResponsiblityViewModel, MedDatZuständigkeiten>
    {
        #region ' Permissions '

        /// <summary>
        /// These permission ids are passed to PermissionManager in ProtectAction. The view id
        /// serves as the view check and as the owner of both command checks.
        /// </summary>
        public const string ViewPermissionId   = "D6627924-061C-4F6D-943A-E3E32351485B";
        public const string EditCommandPermissionId = "C7BD16AA-A294-4343-8161-76AC5C0597E5";
        public const string DeleteCommandPermissionId = "2A176AB1-C588-48B1-B043-CEC608BEAEC3";
        #endregion

        public MedDatResponsibilitiesDataViewModel(ResponsibilitiesViewModel parent)
            : base(parent)
        {
        }

        public override System.Type SourceEntityType => typeof(data.EntityClasses.MedDat);

        /// <summary>
        /// A new array is built on every read. Its parameters ADD, EDIT and DEL are the only
        /// actions ProtectAction accepts, and no COPY entry is offered.
        /// </summary>
        public override ActionItemBase[] ActionMenuItems {
            get {
                return new ActionItemBase[] {
                    new ActionItem("Zuständigkeit hinzufügen", "symbol-add-small", ActionCommand, "ADD"),
                    new ActionItem("Gewählten Eintrag bearbeiten...", "tool-pencil-small", ActionCommand, "EDIT"),
                    new ActionSeparatorItem(),
                    new ActionItem("Gewählten Eintrag löschen...", "trash-small", ActionCommand, "DEL")
                };
            }
        }

        protected override Expression<Func<Zustaendigkeiten, bool>> AdditionalTypePredicate {
            // Supplies z => z.IstRehaZust to the base class as the extra condition on
            // responsibility types.
            get { return z => z.IstRehaZust; }
        }

        internal override bool ActionCommandCanExecute(string parameter)
        {
            // COPY is refused here, and StartCopy also throws, so copying is blocked by the guard
            // and by the handler. Every other parameter is decided by the base class.
            if (parameter == "COPY") { 
                return false;
            }
            return base.ActionCommandCanExecute(parameter);
        }

        // Security
        internal override void ProtectAction(string actionName, Action callback)
        {
            // The page-level save right is checked first. Failing it throws a PermissionException,
            // so no later check or the callback runs.
            if (!PermissionManager.AllowSavePage<MedDatPage>()) {
                throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung, um diese Aktion auszuführen.");
            }

            PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess,
                                          ViewPermissionId);
            // ADD and EDIT share the edit command id, and DEL uses the delete id. Any other name
            // throws an ArgumentException before the callback.
            switch (actionName) {

                case "ADD":
                case "EDIT":
                    PermissionManager.ProtectCommand(ViewPermissionId,
                                                     EditCommandPermissionId);
                    break;

                case "DEL":
                    PermissionManager.ProtectCommand(ViewPermissionId,
                                                     DeleteCommandPermissionId);
                    break;

                default:
                    throw new ArgumentException("Parameter '" + actionName + "' is not supported !");
            }
            // Runs only after every check above has returned without throwing.
            callback();
        }

        internal override MedDataResponsiblityViewModel CreateNewItem(MedDataResponsiblityViewModel template = null)
        {
            // The new entity gets the parent's SourceId as PersonID and a period whose Von is the
            // current time. Bis is left unset.
            var origItem = new MedDatZuständigkeiten {
                PersonID = Parent.SourceId,
                Zeitraum = new data.ValueTypeClasses.ZeitraumType
                {
                    Von = DateTime.Now
                }
            };

            var newItem = new MedDataResponsiblityViewModel(origItem);
            // With a template, ReadValues is called on the new item with the template's original
            // entity, after the defaults above are in place.
            if (template != null) {
                newItem.ReadValues(template.OriginalItem);
            }

            return newItem;
        }

        internal override ResponsibilityEditViewModel<MedDatZuständigkeiten> CreateNewEditItem(MedDataResponsiblityViewModel item)
        {
            // The allowed types come from the base class for this specific item and are handed to
            // the edit view model.
            var allowedTypes = GetAllowedTypes(item);
            return new ResponsibilityEditViewModel<MedDatZuständigkeiten>(item, allowedTypes);
        }

        protected override void StartCopy(MedDataResponsiblityViewModel[] items)
        {
            throw new NotSupportedException("Kopieren wird für Zuständigkeiten der medizinischen Stammdaten nicht unterstützt.");
        }

        internal override async Task LoadDataAsync(data.QlDataContext db)
        {
            // The base load must finish first because Types is used below with Single. Single
            // throws if an entry's ZustaendigkeitID matches no type or more than one.
            await base.LoadDataAsync(db);

            // zugehörige Zuständigkeiten laden
            var dbEntityItems = await db.MedDatZuständigkeiten
                                           .AsNoTracking()
                                           .Where(x => x.TechDaten.Geloescht == false &&
                                                       x.PersonID == Parent.SourceId)
                                           .OrderBy(m => m.ID)
                                           .ToArrayAsync();

            // Entries without a contact are skipped and duplicate ids are merged, so each company
            // is requested once. For example, contacts 7, 7 and null give [7].
            var contactIds = dbEntityItems.Where(z => z.KontaktID.HasValue)
                                          .Select(z => z.KontaktID!.Value)
                                          .Distinct()
                                          .ToArray();
            var linkedContacts = await CaseManager.Instance.LoadCompaniesAsync(contactIds);

            // mit Daten füllen
            var items = dbEntityItems.Select(i => new MedDataResponsiblityViewModel(
                                                                    i,
                                                                    Types.Single(y => y.ID == i.ZustaendigkeitID),
                                                                    linkedContacts.SingleOrDefault(c => c.Id == i.KontaktID)))
                                       .ToArray();
            // The sort puts internal types first, and a missing type counts as internal. It then
            // sorts by Typ, using -1 when there is no type, then by Bezeichnung. For example, an
            // internal entry of Typ 2 comes before an external one of Typ 1.
            Items = new AdvancedObservableCollection<MedDataResponsiblityViewModel>(list => list.OrderByDescending(x => x.Type?.IstIntern ?? true)
                                                                                                         .ThenBy(x => x.Type != null ? (int?)x.Type.Typ : -1)
                                                                                                         .ThenBy(x => x.Bezeichnung), items);
        }
    }
}
