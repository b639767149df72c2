/*
 * Provides an editor whose action opens a directory object picker dialog and writes the picked
 * object or objects into EditValue. Six dependency properties hold the picker settings.
 * ActionExecute copies them into a new dialog on every run, so a changed setting takes effect on
 * the next click. Cancelling the dialog leaves EditValue as it was.
 */
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core.Native;
using Raldero.Components.ActiveDirectoryObjectPicker;

namespace Raldero.Components.Editors
{
    public class AdObjectEdit : ActionEditBase
    {
        #region Dependency Properties
        /// <summary>
        /// Defaults: all object types allowed, users preselected, search starting in the joined
        /// domain, advanced view shown, single selection, and the domain controller check
        /// performed.
        /// </summary>
        public static readonly DependencyProperty AllowedObjectTypesProperty =
            DependencyProperty.Register("AllowedObjectTypes", typeof(ObjectTypes), typeof(AdObjectEdit),
            new FrameworkPropertyMetadata(ObjectTypes.All));

        public static readonly DependencyProperty DefaultObjectTypesProperty =
            DependencyProperty.Register("DefaultObjectTypes", typeof(ObjectTypes), typeof(AdObjectEdit),
            new FrameworkPropertyMetadata(ObjectTypes.Users));

        public static readonly DependencyProperty DefaultLocationsProperty =
            DependencyProperty.Register("DefaultLocations", typeof(Locations), typeof(AdObjectEdit),
            new FrameworkPropertyMetadata(Locations.JoinedDomain));

        public static readonly DependencyProperty ShowAdvancedViewProperty =
            DependencyProperty.Register("ShowAdvancedView", typeof(bool), typeof(AdObjectEdit),
            new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty AllowMultiSelectProperty =
            DependencyProperty.Register("AllowMultiSelect", typeof(bool), typeof(AdObjectEdit),
            new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty SkipDomainControllerCheckProperty =
            DependencyProperty.Register("SkipDomainControllerCheck", typeof(bool), typeof(AdObjectEdit),
            new FrameworkPropertyMetadata(false));
        #endregion

        static AdObjectEdit()
        {
            // Points the default style key at this type so the theme's implicit style for
            // AdObjectEdit applies instead of the base editor's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AdObjectEdit), new FrameworkPropertyMetadata(typeof(AdObjectEdit)));
        }

        public AdObjectEdit()
        {
            // FindResource throws if the key cannot be found, so this glyph resource must be
            // reachable when the editor is constructed.
            ActionGlyph = FindResource("database-lookup-small");
        }

        public override bool ActionCanExecute()
        {
            return true;
        }

        public override void ActionExecute()
        {
            // A fresh dialog is built from the current property values each time, so no picker
            // state carries over between clicks.
            var picker = new DirectoryObjectPickerDialog
            {
                AllowedObjectTypes = AllowedObjectTypes,
                DefaultObjectTypes = DefaultObjectTypes,
                DefaultLocations = DefaultLocations,
                MultiSelect = AllowMultiSelect,
                ShowAdvancedView = ShowAdvancedView,
                SkipDomainControllerCheck = SkipDomainControllerCheck
            };

            // Requests the SID, common name, name and e-mail attributes with each picked object.
            picker.AttributesToFetch.Add("objectSid");
            picker.AttributesToFetch.Add("cn");
            picker.AttributesToFetch.Add("name");
            picker.AttributesToFetch.Add("mail");

            // ShowDialog returns a nullable bool, and only an explicit true writes the value. The
            // owner is the nearest ancestor Window.
            if (picker.ShowDialog(LayoutHelper.FindParentObject<Window>(this)) == true)
            {
                // The type of EditValue follows AllowMultiSelect: it is the selected collection
                // when true and a single object otherwise, so bindings must expect the matching
                // type.
                if (AllowMultiSelect)
                    EditValue = picker.SelectedObjects;
                else
                    EditValue = picker.SelectedObject;
            }
        }

        #region Dependency property Accessors
        /// <summary>
        /// These accessors only wrap GetValue and SetValue. Bindings and styles set the dependency
        /// properties without passing through them.
        /// </summary>
        public ObjectTypes AllowedObjectTypes
        {
            get { return (ObjectTypes)GetValue(AllowedObjectTypesProperty); }
            set { SetValue(AllowedObjectTypesProperty, value); }
        }

        public ObjectTypes DefaultObjectTypes
        {
            get { return (ObjectTypes)GetValue(DefaultObjectTypesProperty); }
            set { SetValue(DefaultObjectTypesProperty, value); }
        }

        public Locations DefaultLocations
        {
            get { return (Locations)GetValue(DefaultLocationsProperty); }
            set { SetValue(DefaultLocationsProperty, value); }
        }

        public bool ShowAdvancedView
        {
            get { return (bool)GetValue(ShowAdvancedViewProperty); }
            set { SetValue(ShowAdvancedViewProperty, value); }
        }

        public bool AllowMultiSelect
        {
            get { return (bool)GetValue(AllowMultiSelectProperty); }
            set { SetValue(AllowMultiSelectProperty, value); }
        }

        public bool SkipDomainControllerCheck
        {
            get { return (bool)GetValue(SkipDomainControllerCheckProperty); }
            set { SetValue(SkipDomainControllerCheckProperty, value); }
        }
        #endregion
    }
}
