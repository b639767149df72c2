/*
 * Hosts a page that lists text blocks and their categories, backed by a TextbausteinePageViewModel
 * that serves as its DataContext. Navigation reaches the view model through the constructors or
 * NavigatedTo, which funnel into StartEdit and pass an edit mode, an ID and an optional category
 * ID. The action menu is filled with the view model's own commands. Data loading happens
 * synchronously in LoadDataAsyncBegin, and the background and save overrides do no work.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Priletra.Navigator;
using Ql.life.resources;
using DevExpress.Xpf.Grid;
using System.ComponentModel;
using Raldero.connect.core.Clients;
using Raldero.Infrastructure.Security;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using Raldero.Types.Enums;
using Raldero.Infrastructure.BaseClasses;

namespace Priletra.life.Content.Orga
{
   /// <summary>
   /// Interaction logic for TextbausteinePage.xaml.
   /// </summary>
   public partial class TextbausteinePage : BasePage
   {
      /// <summary>
      /// The static routed commands are registered in the constructor's CommandBindings. The action
      /// menu instead uses the same-named command properties of the view model.
      /// </summary>
      public static RoutedCommand AddCommand = new RoutedCommand(
         "AddTextbausteinCommand|Textbaustein hinzufügen|Ermöglicht das Hinzufügen eines neuen Textbausteins.", typeof(TextbausteinePage));

      public static RoutedCommand EditCommand = new RoutedCommand(
         "EditTextbausteinCommand|Textbaustein bearbeiten|Ermöglicht das Bearbeiten eines vorhandenen Textbausteins.", typeof(TextbausteinePage));

      public static RoutedCommand DuplicateCommand = new RoutedCommand(
         "DuplicateTextbausteinCommand|Textbaustein duplizieren|Ermöglicht das Duplizieren eines vorhandenen Textbausteins.", typeof(TextbausteinePage));

      public static RoutedCommand DeleteCommand = new RoutedCommand(
         "RemoveTextbausteinCommand|Textbausteine löschen|Ermöglicht das Löschen von vorhandenen Textbausteinen.", typeof(TextbausteinePage));

      public static RoutedCommand AddCategoryCommand = new RoutedCommand(
         "AddCategoryCommand|Kategorie hinzufügen|Ermöglicht das Hinzufügen einer neuen Kategorie.", typeof(TextbausteinePage));

      public static RoutedCommand EditCategoryCommand = new RoutedCommand(
         "EditCategoryCommand|Kategorie bearbeiten|Ermöglicht das Bearbeiten einer vorhandenen Kategorie.", typeof(TextbausteinePage));

      public static RoutedCommand DeleteCategoryCommand = new RoutedCommand(
         "RemoveCategoryCommand|Kategorie löschen|Ermöglicht das Löschen einer vorhandenen Kategorie.", typeof(TextbausteinePage));

      /// <summary>
      /// Created once in the default constructor, which every other constructor chains to, so it is
      /// set before StartEdit runs.
      /// </summary>
      private readonly TextbausteinePageViewModel ViewModel;

      #region Constructors
      public TextbausteinePage() : base()
      {
         // Assigning the DataContext before InitializeComponent lets XAML bindings resolve against
         // the view model as soon as they are created.
         DataContext = ViewModel = new TextbausteinePageViewModel();
         InitializeComponent();

         // Adds one binding for each of the seven static commands to the page's CommandBindings.
         CommandBindings.AddRange(new[]{
            new CommandBinding(AddCommand),
            new CommandBinding(EditCommand),
            new CommandBinding(DuplicateCommand),
            new CommandBinding(DeleteCommand),
            new CommandBinding(AddCategoryCommand),
            new CommandBinding(EditCategoryCommand),
            new CommandBinding(DeleteCategoryCommand) });
      }
      /// <summary>
      /// Initializes a new instance of the <see cref="TextbausteinePage"/> class.
      /// </summary>
      public TextbausteinePage(string NavigationEditMode, int ID) : this()
      {
         StartEdit(NavigationEditMode, ID);
      }

      /// <summary>
      /// Same as the two-argument constructor, but also passes a category ID to the view model.
      /// </summary>
      public TextbausteinePage(string NavigationEditMode, int ID, int CategoryID) : this()
      {
         StartEdit(NavigationEditMode, ID, CategoryID);
      }

      /// <summary>
      /// Überschreibung um von außen den Page-Inhalt zu steuern (z.B. bei Hyperlinks zum Laden einzelner Records)
      /// </summary>
      /// <param name="Params">Die übergebenen Parameter, die von der Page ausgewertet werden können. Params[0]=EditMode, Params[1]=ID, optional Params[2]=CategoryID</param>
      public override void NavigatedTo(object[] Params)
      {
         // Only arrays of length 2 or 3 are handled, and any other length or null is ignored.
         // Params[1] and Params[2] must be boxed ints, or the casts throw InvalidCastException.
         // For example, {"x", 5} becomes StartEdit("x", 5, null).
         if (Params != null && Params.Length == 2)
         {
            //überprüfen der eingehenden Formparameter - EditMode, ID
            StartEdit(Params[0]?.ToString(), (int)Params[1]);
         }
         else if (Params != null && Params.Length == 3)
         {
            //überprüfen der eingehenden Formparameter - EditMode, ID, CategoryID
            StartEdit(Params[0]?.ToString(), (int)Params[1], (int)Params[2]);
         }
      }

      /// <summary>
      /// Standardisierte Methode für Seiten des gewünschten Ablaufs (durch NavigatedTo usw.) im Verlauf der
      /// Seitenaktion zu starten.
      /// </summary>
      /// <param name="NavigationEditMode">The Mode</param>
      /// <param name="ID">The ID</param>
      /// <param name="CategoryID">The category ID</param>
      private void StartEdit(string NavigationEditMode, int ID, int? CategoryID = null)
      {
         // The edit request always reaches the view model, whatever the page state.
         ViewModel.StartEdit(NavigationEditMode, ID, CategoryID);

         // A data refresh is started only while Init is false.
         if (!Init)
            RefreshData(null, true);
      }
      #endregion Constructors

      #region Overrides BasePage/NavigationPageCore

      /// <summary>
      /// Returns Undefiniert whatever name or flag it is given.
      /// </summary>
      public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
      {
         return PageRightZuständigkeitart.Undefiniert;
      }

      /// <summary>
      /// Also returns Undefiniert whatever ChangeRights is.
      /// </summary>
      public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
      {
         return PageRightZuständigkeitart.Undefiniert;
      }

      /// <summary>
      /// Items are added in this order, with category actions before text block actions.
      /// </summary>
      protected override void ActivateActionMenu()
      {
         AddMenuItem(CloseAndSaveActionMenu, "Schließen");
         AddMenuItem(ViewModel.AddCategoryCommand, "Neue Kategorie hinzufügen");
         AddMenuItem(ViewModel.EditCategoryCommand, "Gewählte Kategorie bearbeiten");
         AddMenuItem(ViewModel.DeleteCategoryCommand, "Gewählte Kategorie löschen");
         AddMenuItem(ViewModel.AddCommand, "Neuen Textbaustein hinzufügen");
         AddMenuItem(ViewModel.EditCommand, "Gewählten Textbaustein bearbeiten");
         AddMenuItem(ViewModel.DuplicateCommand, "Gewählten Textbaustein duplizieren");
         AddMenuItem(ViewModel.DeleteCommand, "Gewählte Textbausteine löschen");
      }
      #endregion Overrides BasePage/NavigationPageCore

      #region Overrides BasePage
      /// <summary>
      /// Loads the view model's data synchronously through the NavigationAwareDataViewModelBase
      /// type, then returns true.
      /// </summary>
      protected override bool LoadDataAsyncBegin(object Argument)
      {
         ((NavigationAwareDataViewModelBase)ViewModel).LoadData(null);
         return true;
      }

      protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
      {
         // Returns null, so LoadDataAsyncComplete receives no background result.
         return null;
      }

      protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
      {
      }

      protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
      {
         return true;
      }

      /// <summary>
      /// Reports success whatever Cancel and Closing are, and persists nothing here.
      /// </summary>
      protected override bool SaveData(bool Cancel, bool Closing = false)
      {
         return true;
      }
      #endregion Overrides BasePage
   }
}
