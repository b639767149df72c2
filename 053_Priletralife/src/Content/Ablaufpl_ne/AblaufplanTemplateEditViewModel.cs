/*
 * Adds an order-type choice to the Ablaufplan editor. Each change of AuftragstypId is written into
 * Data.Properties. The row with that ID is then read from a fresh data context, and its Kuerzel is
 * mapped to the Auftragstyp enum.
 */
using Priletra.life.Managers;
using Priletra.life.Types.ViewModel;
using Microsoft.EntityFrameworkCore;
using Reflection = System.Reflection;

namespace Priletra.life.Content.Ablaufpläne
{
	public class AblaufplanTemplateEditViewModel : AblaufplanEditViewModel
	{
        public AblaufplanTemplateEditViewModel(AblaufplänePageViewModel parent, IAblaufplanViewModel data) : base(parent, data)
		{
            // The ID is seeded directly into the backing store, so the change callback and its
            // database lookup do not run at construction.
            SetValue(Data.Properties.AuftragstypId, nameof(AuftragstypId));
		}

		public int AuftragstypId { get => GetValue<int>(); set => SetValue<int>(value, () => OnAuftragstypIdChanged()); }

        /// <summary>
        /// Async void: exceptions from the lookup are not returned to any caller; they are logged
        /// here.
        /// </summary>
        private async void OnAuftragstypIdChanged()
        {
            Data.Properties.AuftragstypId = AuftragstypId;
            try
            {
                Data.Properties.Auftragstyp = await LoadAuftragstypEnumTypeAsync();
            }
            catch (Exception ex)
            {
                Log.Info("AblaufplanTemplateEditViewModel::OnAuftragstypIdChanged()-Exception: " + ex.Message);
            }
        }

        private async Task<Raldero.Types.Enums.Auftragstyp> LoadAuftragstypEnumTypeAsync()
        {
            await using var db = ConnectionManager.NewDataContext("LoadAuftragstypEnumTypeAsync");

            // SingleAsync throws if no row or more than one row has this ID. The caller only logs
            // that, leaving Auftragstyp unchanged while AuftragstypId is already updated.
            var item = await db.AuftraegeTypen.AsNoTracking().SingleAsync(x => x.ID == AuftragstypId);

            return AufträgeManager.GetOrderTypeEnum(item.Kuerzel);
        }
    }
}
