/*
 * Holds the member list shown on the members page together with the currently selected entry,
 * raising a change notification whenever the selection is replaced.
 */
using Priletra.life;
using Raldero.Components.UI;
using System.Collections.ObjectModel;

namespace Priletra.life;

public class MitgliederPageViewModel : ViewModelBase
{
    private MitgliederPage.MitgliederAnschrift _SelectedItem;
    public MitgliederPage.MitgliederAnschrift SelectedItem
    {
        get
        {
            return _SelectedItem;
        }
        set
        {
            _SelectedItem = value;
            // Notifies on every assignment, even when the same item is set again.
            Changed(nameof(SelectedItem));
        }
    }
    protected override bool ChangeTrackingEnabled { get { return false; } }


    public ObservableCollection<MitgliederPage.MitgliederAnschrift> Mitglieder { get; set; } = new ObservableCollection<MitgliederPage.MitgliederAnschrift>();
}
