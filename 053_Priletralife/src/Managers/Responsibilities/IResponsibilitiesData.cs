/*
 * Contract for data hosted by a ResponsibilitiesViewModel parent. The data is loaded and saved
 * through event messages and exposes a grid settings name, an item count and action menu items.
 */
using Raldero.Components;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Managers.Responsibilities
{
    public interface IResponsibilitiesData
    {
        ResponsibilitiesViewModel Parent { get; set; }
        string GridSettingsName { get; }
        Type SourceEntityType { get; }
        void LoadData(LoadEventMessage data);
        bool SaveData(SaveEventMessage data);
        public int ItemsCount { get; }

        ActionItemBase[] ActionMenuItems { get; }

    }

}
