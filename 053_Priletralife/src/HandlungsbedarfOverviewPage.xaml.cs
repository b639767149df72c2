/*
 * Builds a page in code with a Handlungsbedarf filter combo box above a grid, and a busy indicator
 * spanning both rows. The constructor builds these controls, then points two resource view sources
 * at the local item collection and at Responsibilities. LoadDataAsyncBegin shows the busy
 * indicator and empties both collections before loading.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.Communication;
using Priletra.Communication.Desktop;
using Priletra.life.enums;
using Priletra.Navigator;
using Raldero.Components;
using Raldero.Components.Editors;
using Raldero.Components.GridControl;
using Raldero.Infrastructure.Infrastructure;
using Raldero.Types.Enums;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using Res = Priletra.life.Resources.Strings;

namespace Priletra.life
{
    public partial class HandlungsbedarfOverviewPage : BasePage
    {
        /// <summary>
        /// As an ObservableCollection, clearing or filling it notifies views bound through
        /// HandlungsbedarfVS without reassigning Source.
        /// </summary>
        private readonly ObservableCollection<CustomHandlungsbedarf> StoredHandlungsbedarfListe = [];
        private readonly CollectionViewSource HandlungsbedarfVS;

        internal System.Windows.Controls.Grid Main;
        internal ComboBoxEdit HandlungsbedarfFilter;
        internal Raldero.Components.GridControl.GridControl DataListGrid;
        internal seltania.controlsWPF.BusyIndicator BusyIndicator;

		/// <summary>
		/// Both overloads ignore their arguments and return Person.
		/// </summary>
		public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
		{
			return PageRightZuständigkeitart.Person;
		}

		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Person;
		}

        public HandlungsbedarfOverviewPage()
		{
			InitializeComponent();

			// This lookup works only because InitializeComponent has already added the resource;
			// otherwise FindResource throws.
			HandlungsbedarfVS = (CollectionViewSource)FindResource(nameof(HandlungsbedarfVS));
			HandlungsbedarfVS.Source = StoredHandlungsbedarfListe;

			((CollectionViewSource)FindResource("ResponsibilityViewSource")).Source = Responsibilities;
		}

		private void InitializeComponent()
		{
			Resources.Add("HandlungsbedarfVS", new CollectionViewSource());
			Resources.Add("ResponsibilityViewSource", new CollectionViewSource());

			Main = new System.Windows.Controls.Grid();
			Main.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = GridLength.Auto });
			Main.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

			HandlungsbedarfFilter = new ComboBoxEdit();
			System.Windows.Controls.Grid.SetRow(HandlungsbedarfFilter, 0);
			Main.Children.Add(HandlungsbedarfFilter);

			DataListGrid = new Raldero.Components.GridControl.GridControl();
			System.Windows.Controls.Grid.SetRow(DataListGrid, 1);
			Main.Children.Add(DataListGrid);

			BusyIndicator = new seltania.controlsWPF.BusyIndicator();
			System.Windows.Controls.Grid.SetRowSpan(BusyIndicator, 2);
			Main.Children.Add(BusyIndicator);

			Content = Main;
		}

		public static string GetTitel(params object[] parameter) => "Handlungsbedarfe";

		protected override void ActivateActionMenu()
		{
			AddMenuItem(CloseAndSaveActionMenu, Res.Close, Icons.Back);
		}

		protected override bool LoadDataAsyncBegin(object Argument)
		{
			BusyIndicator.BusyContent = "Handlungsbedarfe werden abgerufen...";
			BusyIndicator.IsBusy = true;

			// Clearing first keeps a reload from appending to the previous results.
			StoredHandlungsbedarfListe.Clear();
			Responsibilities.Clear();

			return true;
		}
	}
}
