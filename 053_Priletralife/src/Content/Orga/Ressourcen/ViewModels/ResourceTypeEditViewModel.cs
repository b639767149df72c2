/*
 * Drives the editor for one resource type. It holds the ResourceTypeViewModel being edited, lets
 * the user pick its internal type, and adds or removes the field entries in ResourceType.Fields.
 * Choosing an internal type that has a default field configuration asks for confirmation, then
 * replaces all fields with the configured defaults. Fields come either from a selection dialog or
 * from those defaults; both are resolved against Listings.Filterfelder and wrapped as
 * ResourceTypeFieldViewModel with EditParent pointing back here. After every change to the field
 * list, GroupedFields and AddFieldVisibility are raised so the grouped display is rebuilt.
 */
using Raldero.Components.BaseClasses;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Raldero.Enums;
using Raldero.Types.Enums;
using Microsoft.EntityFrameworkCore;
using System;
using System.Data;
using System.Security;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Windows;

using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Content.Orga.Ressourcen.Views;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using FieldEditList;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Orga.Ressourcen.ViewModels
{
    public class ResourceTypeEditViewModel : Raldero.Components.UI.ViewModelBase
    {
        public RelayCommand AddFieldCommand { get; }
        bool AddFieldCommandCanExecute() => true;
        void AddFieldCommandExecuted() => AddFieldsByDialog();

        public RelayCommand<ResourceTypeFieldViewModel> DeleteFieldCommand { get; }
        /// <summary>
        /// A null parameter disables the command, and default fields (Typ is Standard) can never be
        /// deleted through it.
        /// </summary>
        bool DeleteFieldCommandCanExecute(ResourceTypeFieldViewModel relatedField) => relatedField != null && relatedField.IsDefaultField == false;

        /// <summary>
        /// For a type already stored (Id above 0), it checks whether any resource of this type that
        /// is not marked deleted holds an entry for this field; unsaved types skip the query. A
        /// used field is removed only if the user answers Yes to the warning, whose default is No.
        /// An unused field is removed without asking.
        /// </summary>
        private async void DeleteFieldCommandExecuted(ResourceTypeFieldViewModel relatedField)
        {
            var result = true;
            bool isFieldUsed = false;
            if (ResourceType.Id > 0)
            {
                // A fresh context is created for this one read-only query and is disposed in the
                // finally block even if the query throws.
                var db = ConnectionManager.NewDataContext(nameof(DeleteFieldCommandExecuted));
                try
                {
                    isFieldUsed = await db.Ressourcen.AsNoTracking().AnyAsync(x => x.RessourcenartID == ResourceType.Id
                                                                                && x.TechDaten.Geloescht == false
                                                                                && x.FilterfelderEinträge.Any(y => y.RessourcenartEintragFilterfeldID == relatedField.ID));
                }
                finally
                {
                    if (db != null) await db.DisposeAsync();
                }
            }
            if (isFieldUsed)
            {
                if (Msg.Show("Feld löschen",
                                 "Löschen nicht möglich",
                                 "Das Feld wird bereits in einer oder mehreren Ressourcen verwendet.<br/><br/>Wenn Sie das Feld löschen, gehen die Einträge verloren, die in den Ressourcen getätigt wurden.<br/><br/>Wollen Sie den Feld trotzdem löschen?",
                                 MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes)
                    result = true;
                else
                    result = false;
            }

            if (result)
                RemoveField(relatedField);
        }

        private void AddFieldsByDialog()
        {
            // The callback adds fields only when the dialog returns a sequence of
            // AttributeItemViewModel; any other return value, such as null, leaves the list
            // unchanged.
            Dialog.ShowSelectDialog<object>(typeof(MerkmaleConfigPage), "Merkmal(e) auswählen", ReturnValue =>
            {
                if (ReturnValue is IEnumerable<AttributeItemViewModel> items)
                    AddFields(items);
            }, Params: new object[] { typeof(ResourcesPage) });
        }

        /// <summary>
        /// Collects removed fields that were flagged MarkedAsDeleted; fields without that flag are
        /// only dropped from ResourceType.Fields.
        /// </summary>
        List<ResourceTypeFieldViewModel> DeletedFields = new List<ResourceTypeFieldViewModel>();

        /// <summary>
        /// Art is set through SetValue rather than its setter, so opening the editor neither shows
        /// the default-field prompt nor replaces the existing fields. Each existing field gets
        /// EditParent set to this editor.
        /// </summary>
        public ResourceTypeEditViewModel(ResourceTypeViewModel ResourceType) : base()
        {
            this.ResourceType = ResourceType;
            SetValue(ResourceType.InternalType, nameof(Art));
            foreach (var item in ResourceType.Fields)
            {
                item.EditParent = this;
            }

            AddFieldCommand = new RelayCommand(nameof(AddFieldCommand), AddFieldCommandExecuted, AddFieldCommandCanExecute);
            DeleteFieldCommand = new RelayCommand<ResourceTypeFieldViewModel>(nameof(DeleteFieldCommand), DeleteFieldCommandExecuted, DeleteFieldCommandCanExecute);
        }

        public ResourceTypeViewModel ResourceType
        {
            get { return GetValue<ResourceTypeViewModel>(); }
            set { SetValue(value); }
        }


        public Visibility AddFieldVisibility
        {
            get
            {
                // The add-field button is shown only while the type has no fields and collapses as
                // soon as any field exists.
                if (ResourceType.Fields.Any())
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        public IList GroupedFields
        {
            get
            {
                // Fields are sorted by group order, then by field order, before grouping. GroupBy
                // keeps the order in which keys first appear, so groups follow their earliest
                // sorted member. Fields with no Gruppierung land in a group headed "Weitere
                // Merkmale", and each group item also carries this editor as Parent.
                return ResourceType.Fields
                    .OrderBy(x => x.Gruppensortierung)
                    .ThenBy(x => x.Feldsortierung)
                    .GroupBy(x => x.Gruppierung ?? "Weitere Merkmale")
                    .Select(Group => new
                    {
                        Header = Group.Key,
                        Group = Group
                    })
                        .Select(a => new { a.Header, a.Group, Parent = this })
                        .ToArray();
            }
        }

        public InternalResourceType Art
        {
            get { return GetValue<InternalResourceType>(); }
            set
            {
                // If the user declines the prompt, the value is not stored, so Art keeps its old
                // value and the fields stay as they are.
                if (OnArtChanging(value) == true)
                    SetValue(value, OnArtChanged);
            }
        }

        bool OnArtChanging(InternalResourceType NewValue)
        {
            // Only internal types with an entry in the default field configuration trigger the
            // prompt, and the extra warning about removal appears only when fields already exist.
            // Any other type is accepted without asking.
            if (MerkmaleManager.GetDefaultResourceFieldnameConfiguration().ContainsKey(NewValue))
            {
                return Msg.Show("Ressourcenart bearbeiten",
                                "Standard-Felder übernehmen",
                                "Die gewählte Ressourcenart beinhaltet Standard-Felder, die im Folgenden übernommen werden." + (ResourceType.Fields.Any() ? "<br/><br/>Die bereits vorhandenen Felder werden bei diesem Vorgang entfernt." : "") + "<br/><br/>Wollen Sie fortfahren?",
                                MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes;
            }
            return true;
        }

        void OnArtChanged()
        {
            // Keeps the edited ResourceType in step with Art before its fields are rebuilt.
            ResourceType.InternalType = Art;
            ApplyDefaultFields();
        }

        void ApplyDefaultFields()
        {
            if (MerkmaleManager.GetDefaultResourceFieldnameConfiguration().ContainsKey(Art))
            {
                // All current fields are cleared, including non-default ones, without adding them
                // to DeletedFields, before the defaults are added.
                ResourceType.Fields.Clear();

                var DefaultFieldNames = MerkmaleManager.GetDefaultResourceFieldnameConfiguration()[Art];

                // Defaults are matched by Feldname. Names with no entry in Listings.Filterfelder
                // are skipped, and the fields are added in listing order, not in configuration
                // order.
                var DefaultFields = Priletra.life.Enumerations.Listings.Filterfelder.Where(x => DefaultFieldNames.Contains(x.Feldname)).ToArray();
                AddFields(DefaultFields);
            }
        }

        public void RemoveField(ResourceTypeFieldViewModel Entry)
        {
            if (Entry.MarkedAsDeleted)
                DeletedFields.Add(Entry);
            ResourceType.Fields.Remove(Entry);
            RaisePropertiesChanged("GroupedFields", "AddFieldVisibility");
        }

        public void AddFields(IEnumerable<AttributeItemViewModel> Entries)
        {
            // Only the IDs of the selected items are used. Each ID is resolved to its
            // Listings.Filterfelder entry, so IDs missing from the listing are dropped and the
            // result follows listing order.
            var Ids = Entries.Select(x => x.ID);
            var AddedFields = Priletra.life.Enumerations.Listings.Filterfelder.Where(x => Ids.Contains(x.ID)).ToArray();
            AddFields(AddedFields);
        }

        public void AddFields(IEnumerable<Filterfelder> Entries)
        {
            foreach (var field in Entries)
            {
                // Each field gets a new, unsaved link entry whose Eintrag starts as the field's
                // Standardwert, or as an empty string when that is null.
                var entry = new FilterfelderRessourcenarten()
                {
                    Eintrag = field.Standardwert ?? string.Empty,
                    FilterfeldID = field.ID
                };
                ResourceType.Fields.Add(new ResourceTypeFieldViewModel(ResourceType, entry, field) { EditParent = this });
            }
            // Change notifications are raised once after the loop rather than once per field.
            RaisePropertiesChanged("GroupedFields", "AddFieldVisibility");
        }

        protected override bool ChangeTrackingEnabled => false;
    }

    /// <summary>
    /// Represents one field of a resource type together with its link entry, ResourceTypFieldEntry.
    /// The entered value is held in Eintrag and, split at semicolons, in SelectedTokenValues.
    /// </summary>
    public class ResourceTypeFieldViewModel : AttributeItemViewModel
    {
        public FilterfelderRessourcenarten ResourceTypFieldEntry { get; set; }

        public ResourceTypeFieldViewModel(ResourceTypeViewModel ParentResourceType, FilterfelderRessourcenarten ResourceTypFieldEntry, Filterfelder Filterfeld) : base(Filterfeld)
        {
            this.ParentResourceType = ParentResourceType;
            this.ResourceTypFieldEntry = ResourceTypFieldEntry;
            // Eintrag must be set before ReadSelectedTokenValues, which splits it into the token
            // list.
            this.Eintrag = ResourceTypFieldEntry.Eintrag;
            ReadSelectedTokenValues();
        }

        public ResourceTypeViewModel ParentResourceType
        {
            get { return GetValue<ResourceTypeViewModel>(); }
            set { SetValue(value); }
        }

        public ResourceTypeEditViewModel EditParent
        {
            get { return GetValue<ResourceTypeEditViewModel>(); }
            set { SetValue(value); }
        }



        /// <summary>
        /// Wert des Filters wenn er nicht per Token ermittelt werden kann.
        /// </summary>
        public override String Eintrag
        {
            get { return GetValue<String>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Rebuilds Eintrag by joining the tokens with ';', so tokens "a" and "b" give "a;b"; a
        /// null token list leaves Eintrag unchanged.
        /// </summary>
        protected override void WriteSelectedTokenValues()
        {
            if (SelectedTokenValues != null)
                Eintrag = string.Join(';', SelectedTokenValues);
        }

        /// <summary>
        /// Splits Eintrag at ';' into the token list: "a;b" gives "a" and "b", and "" gives one
        /// empty token. A null Eintrag leaves the list as it is.
        /// </summary>
        protected override void ReadSelectedTokenValues()
        {
            if (Eintrag != null)
                SetValue(Eintrag.Split(';').OfType<object>().ToList(), nameof(SelectedTokenValues));
        }

        /// <summary>
        /// Copies Eintrag into the given entry only when the two differ, storing an empty string
        /// instead of null, then rebuilds Eintrag from SelectedTokenValues.
        /// </summary>
        public void WriteValues(FilterfelderRessourcenarten Item)
        {
            if (!Equals(Eintrag, Item.Eintrag))
            {
                Item.Eintrag = Eintrag ?? string.Empty;
            }
            WriteSelectedTokenValues();
        }

        /// <summary>
        /// Standard fields cannot be deleted via DeleteFieldCommand, and the edit flags below are
        /// the inverse of this value.
        /// </summary>
        public bool IsDefaultField
        {
            get { return this.Typ == AttributeCreatedType.Standard; }
        }


        public bool IsEditVisible
        {
            get { return IsDefaultField == false; }
        }

        public Visibility EditVisibility
        {
            get { return IsDefaultField.ToVisibilityReverse(); }
        }

        public bool MarkedAsDeleted { get; set; }
    }
}
