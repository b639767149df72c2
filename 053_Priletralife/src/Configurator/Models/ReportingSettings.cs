/*
 * Report settings of a configurator page: the templates the page supports and how its main table
 * is handed to the reporting system. ReportingSettings keeps AutoMasterMode in the view model's
 * value store, with change tracking turned on. New templates come from
 * TemplateInstanceInitializerAttribute, which opens the template manager after its data has
 * loaded. It then copies the chosen template's id, type, name and description into a
 * TemplateModel. TemplateCollection and TemplateModel provide short display texts.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using DevExpress.Mvvm.DataAnnotations;
using Priletra.life.Components;
using Raldero.Components.UI;
using Priletra.life.Content.Library;
using Priletra.life.Content.Library.Templates;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Attributes;
using static Priletra.common.MainClass;
// ReSharper disable SimplifyConditionalTernaryExpression

namespace Priletra.life.Configurator.Models
{
    [Serializable]
    public class ReportingSettings : ViewModelBase
    {
        #region Reportformulare

        [DisplayName("Formulare")]
        [Description("Hier können Sie Formularvorlagen angeben, die von dieser Seite unterstützt werden sollen. Die Formulare werden mit dem Vorlagenmanager konfiguriert.")]
        [TemplateInstanceInitializer]
        public TemplateCollection Templates { get; private set; } = new();

        #endregion

        #region Reportmodus

        /// <summary>
        /// DefaultValue only marks Auto as the default for designers and serialization; it does not
        /// assign the value.
        /// </summary>
        [DisplayName("Haupttabellenmodus")]
        [Description("Gibt an, wie die Daten der Haupttabelle (Master-/Detailtabellen-Ansatz) vom Auswertungssystem behandelt werden. Eine Änderung dieser Eigenschaft kann zu Problemen in vorhanden Auswertungsdefinitionen führen, wenn diese nicht überarbeitet werden. Der Standard ist \"Automatisch\".")]
        [DefaultValue(ReportAutoMasterMode.Auto)]
        public ReportAutoMasterMode AutoMasterMode
        {
            get => GetValue<ReportAutoMasterMode>(nameof(AutoMasterMode));
            set => SetValue(value, nameof(AutoMasterMode));
        }

        /// <summary>
        /// The explicit numbers keep each mode's underlying value fixed, even if members are
        /// reordered.
        /// </summary>
        public enum ReportAutoMasterMode
        {
            [Display2(Name = "Automatisch", Description = "Der Modus wird automatisch eingestellt. Wenn diese Seite eine Tabelle ist, wird der Modus auf \"Als Felder\" und im Formularmodus auf \"Als Variablen\" eingestellt.")]
            Auto = 0,
            [Display2(Name = "Als Variablen", Description = "Die Haupttabelle wird unter den Variablen und Untertabellen in den Feldern aufgeführt. Nach jedem Datensatz wird das Dokument zurückgesetzt. Einsatzgebiete: z.B. Rechnungen.")]
            Variables = 1,
            [Display2(Name = "Als Felder", Description = "Die Haupttabelle und Untertabellen werden unter den Feldern aufgeführt. Damit ist der Einsatz des Berichtscontainers im Reportdesigner möglich. Einsatzgebiete: z.B. Liste von Rechnungen.")]
            Fields = 2,
        }

        #endregion

        #region Methoden und Überschreibungen

        /// <summary>
        /// The settings object deliberately has an empty text representation.
        /// </summary>
        public override string ToString()
        {
            return "";
        }

        protected override bool ChangeTrackingEnabled => true;

        #endregion
    }

    [Serializable]
    public class TemplateCollection : ObservableCollection<TemplateModel>
    {
        #region Methoden und Überschreibungen

        /// <inheritdoc/>
        public override string ToString()
        {
            // Count is passed to SelectCase together with three texts for no template, one
            // template and several templates.
            return Count.SelectCase(
                "keine Vorlage",
                "eine Vorlage",
                "{} Vorlagen"
            );
        }

        #endregion
    }

    public class TemplateInstanceInitializerAttribute : NewItemInstanceInitializerAttribute
    {
        #region Konstruktoren

        /// <summary>
        /// The base is given TemplateModel as the type of the items to create.
        /// </summary>
        public TemplateInstanceInitializerAttribute() : base(typeof(TemplateModel))
        {
            
        }

        #endregion

        #region Methoden und Überschreibungen

        /// <inheritdoc/>
        public override object CreateInstance()
        {
            // The manager's data is loaded synchronously, so its list is filled before the window
            // opens.
            var vm = new TemplateManagerPageViewModel(true, TemplateUsageType.PageConfig);
            AsyncHelper.RunSync(vm.LoadDataAsync);
            // When nothing is selected after OpenTemplate returns, null is returned instead of a
            // model.
            App.MainWindow.OpenTemplate(vm, false);
            if (vm.SelectedItem == null)
                return null;

            return new TemplateModel
            {
                TemplateId = vm.SelectedItem.ID ?? throw new NullReferenceException("Das sollte nie passieren!"),
                Type = vm.SelectedItem.Type,
                Name = vm.SelectedItem.Bezeichnung,
                Description = vm.SelectedItem.Bemerkungen
            };
        }

        #endregion
    }

    /// <summary>
    /// ExpandableObjectConverter lets property grids unfold the model's properties.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TemplateModel
    {
        #region Eigenschaften

        /// <summary>
        /// ReadOnly keeps the id and the type from being edited in property editors, while name and
        /// description stay editable.
        /// </summary>
        [DisplayName("Vorlagen-Id")]
        [Description("Eine intern verwendete Nummer der Vorlagendefinition.")]
        [ReadOnly(true)]
        public int TemplateId { get; set; }

        [DisplayName("Vorlagentyp")]
        [Description("Der Typ der Vorlage, der gleichzeitig das Ausgabeformat bestimmt.")]
        [ReadOnly(true)]
        public TemplateType Type { get; set; }

        [DisplayName("Name")]
        [Description("Die Bezeichnung für die Vorlage. Diese wird nur einmal beim Hinzufügen der Vorlage kopiert und aktualisiert sich nicht automatisch. Sie kann hier geändert werden.")]
        public string Name { get; set; }

        [DisplayName("Beschreibung")]
        [Description("Zusätzliche Angaben und Bemerkungen zur Vorlage. Diese wird nur einmal beim Hinzufügen der Vorlage kopiert und aktualisiert sich nicht automatisch. Sie kann hier geändert werden.")]
        [PropertyEditor("MemoTemplate")]
        public string Description { get; set; }

        #endregion
        
        #region Methoden und Überschreibungen

        public override string ToString() => $"{Name} ({TemplateId}";

        #endregion
    }
}
