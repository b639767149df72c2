using Raldero.Infrastructure.BaseClasses;
using DevExpress.Mvvm;
using Raldero.Infrastructure.Messages;
using System.Collections.ObjectModel;
using System.Linq;

namespace Priletra.life.Configurator
{
    /// <summary>
    /// Read-only dialog listing the active pages of the given data categories for the current
    /// user's tenant; saving is always refused.
    /// </summary>
    public class SelectCustomPageDialogViewModel : ListDataItemsViewModel<CustomPageDescModel>
    {


        readonly DataCategories[] ValidDataCategories;
        /// <summary>
        /// A null array is stored as given, and the category filter in the query would then fail.
        /// </summary>
        public SelectCustomPageDialogViewModel(DataCategories[]? ValidDataCategories)
        {
            this.ValidDataCategories = ValidDataCategories;
        }


        public override void LoadData(LoadEventMessage data)
        {
            SetBusy("Seiten werden abgerufen...");
            LoadDataAsync((Data) =>
                LoadDataAsyncEnded(Data));
        }

        /// <summary>
        /// async void: an exception here is not returned to LoadData, and the busy state is then
        /// never cleared.
        /// </summary>
        private async void LoadDataAsync(Action<CustomPageDescModel[]> EndAction)
        {
            await using var Context = ConnectionManager.NewDataContext();
            var CustomPages = await Task.Run(() =>
            {
                List<CustomPageDescModel> ReturnCustomPages = new();

                // The query runs on a worker thread via Task.Run; EndAction is called after the
                // await returns.
                foreach (var customPage in Context.PageConfiguration
                    .Where(x => ValidDataCategories.Contains(x.DataCategory))
                    .Where(x => ((x.MandantID ?? -1) == Priletra.life.Identity.IdentityManager.ClientId))
                    .Where(x => x.State == Raldero.Types.Enums.CustomPageStates.Active)

                    )
                {
                    ReturnCustomPages.Add(new CustomPageDescModel()
                    {
                        Id = customPage.ID,
                        DataCategory = (DataCategories)customPage.DataCategory,
                        Name = customPage.PageTitle,
                        Description = customPage.UserInfoText
                    });
                }

                return ReturnCustomPages.ToArray();
            });

            EndAction(CustomPages);
        }

        /// <summary>
        /// Selects the first page, or null when the list is empty, before clearing the busy state.
        /// </summary>
        public void LoadDataAsyncEnded (CustomPageDescModel[] Data)
        {
            Items = new ObservableCollection<CustomPageDescModel>(Data);
            SelectedItem = Items.FirstOrDefault();
            ClearBusy();
        }

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return false;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            return false;
        }
    }




    public class CustomPageDescModel : Raldero.Components.UI.ViewModelBase
    {
        public string Name { get; set; }

        /// <summary>
        /// The setter throws FormatException for text that is not a valid Guid.
        /// </summary>
        public string IdText
        {
            get
            {
                return this.Id.ToString();
			}
            set
            {
                this.Id = Guid.Parse(value);
            }
        }

        public Guid Id { get; set; }

		public string Description { get; set; }
        public DataCategories DataCategory { get; set; }

		protected override bool ChangeTrackingEnabled => false;
	}
}
