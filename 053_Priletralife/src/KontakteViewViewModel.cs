/*
 * Lists the parent page's contacts and offers one action, OPENDOCUMENTS. That action shows a busy
 * message, reloads the selected contact from the database and opens it in a new tab of the library
 * page. Item watching, selection and filter columns come from the generic base, which is
 * configured here with the parent property name "Kontakte" and its KontaktMerkmale.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Commands;
using Raldero.Components.GridControl;
using Raldero.Infrastructure.Messages;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Navigation;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Priletra.life
{
	public class KontakteViewViewModel : KontakteViewViewModelBase<KontaktDataModel>
	{
		public override ObservableCollection<KontaktDataModel> Items => ParentViewModel?.Kontakte;

		public RelayCommand<string> ActionCommand { get; }

		public KontakteViewViewModel() : base("Kontakte", x => x.KontaktMerkmale)
		{
			this.ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
		}

		private void ActionCommandExecuted(string parameter)
		{
			if (parameter == "OPENDOCUMENTS")
				StartOpenDocuments();
			else
				throw new NotImplementedException($"Parameter {parameter} is not implemented!");
		}

		private bool ActionCommandCanExecute(string parameter)
		{
			// The command is enabled only with a selected contact while the parent page is not
			// modal. Every other parameter disables it.
			if (parameter == "OPENDOCUMENTS")
				return SelectedItem != null && !ParentViewModel.Page.IsModal;
			return false;
		}

		private async void StartOpenDocuments()
		{
			this.SetBusy("Dokumente werden geöffnet...");

			// The busy message stays up across the await. It is cleared only after navigation has
			// been started.
			var model = await LoadContactAsync(SelectedItem.ID);
			NavigationProvider.NavigateToPage<BibliothekPage>(BibliothekPage.getTitle([model]), Priletra.Navigator.PageManager.NewTabOption.NewTab, model);

			this.ClearBusy();
		}

		private async Task<Kontakte> LoadContactAsync(int id)
		{
			await using var connection = ConnectionManager.NewDataContext();
			// AsNoTracking yields an entity detached from this short-lived context, which is
			// disposed on return. SingleAsync throws unless exactly one row has the ID.
			return await connection.Kontakte.AsNoTracking().SingleAsync(x => x.ID == id);
		}
	}
}
