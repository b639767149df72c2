/*
 * Keeps the Feinziele list shown on the page and forwards the add, duplicate, edit, delete, copy
 * and appointment actions to the data controller, mirroring the controller's results in Items.
 */
using System.Linq;

using Priletra.life.Content.Doku.Feinziele.Controller;

using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.Doku.Feinziele.ViewModels
{
	public partial class FeinzieleDataViewModel : ListDataItemsViewModel<FeinzielViewModel>, ISupportsTagsList
	{
		private readonly FeinzieleViewModel Parent;
		internal readonly FeinzieleDataController Controller;

		/// <summary>Copies the selected entries to other participants (the controller asks which).</summary>
		internal void StartCopyToTn() => Controller.StartCopyToTnAsync(SelectedItems.ToArray(), null);

		public FeinzieleDataViewModel(
			FeinzieleViewModel parent,
			FeinzieleDataController controller)
		{
			Parent = parent;
			Controller = controller;
		}

		/// <summary>
		/// The controller decides whether an entry is created; a null result leaves the list
		/// unchanged. StartDuplicate passes the selected item as the template.
		/// </summary>
		internal async void StartAdd(FeinzielViewModel template = null)
		{
			var item = await Controller.StartAddAsync(template);
			if (item != null)
				Items.Add(item);
		}

		internal void StartDuplicate()
		{
			StartAdd(SelectedItem);
		}

		internal void StartEdit()
		{
			Controller.StartEditAsync(SelectedItem);
		}

		internal async void StartDelete()
		{
			// Items are removed one by one as the controller yields them, so any entry it does not
			// return stays in the list.
			await foreach (var item in Controller.StartDeleteAsync(SelectedItems.ToArray()))
				Items.Remove(item);
		}

		internal void StartAddTermin()
		{
			Controller.StartAddReminderAppointment(SelectedItem);
		}

		/// <summary>
		/// Replaces the whole Items collection rather than adding to it, then tells the parent that
		/// the tag list may have changed. ClearBusy sits in finally, so a failed load still removes
		/// the busy message.
		/// </summary>
		public override async void LoadData(LoadEventMessage data)
		{
			Parent.SetBusy("Feinziele werden abgerufen...");
			try
			{
				var loadedItems = await Controller.LoadDataAsync(data);
				Items = new System.Collections.ObjectModel.ObservableCollection<FeinzielViewModel>(loadedItems);
				Parent.Changed(nameof(ISupportsTagsList.AvailableTags));
			}
			finally
			{
				Parent.ClearBusy();
			}
		}

		public override bool LoadDataRequested(LoadEventMessage data)
		{
			return true;
		}

		public override bool SaveDataRequested(SaveEventMessage data)
		{
			return true;
		}

		/// <summary>
		/// Reports success without writing anything itself.
		/// </summary>
		public override bool SaveData(SaveEventMessage data)
		{
			return true;
		}

		public CategoryDisplayViewModel[] AvailableTags
		{
			get { return Controller.AvailableTags; }
			set { Controller.AvailableTags = value; }
		}
	}
}
