/*
 * Edits attendance for the participants of a course register entry, listed in participant order,
 * and offers one command that sets every participant's attendance at once.
 */
using System;
using System.Linq;
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class KursbucheintragAwEditViewModel : ViewModelBase
    {
        public KursbucheintragAwEditViewModel(KurseTnRegViewModel[] Tn)
        {
            SetAllAwCommand = new RelayCommand(SetAllAwCommandExecuted);

            // OrderBy yields a new array, so the caller's array keeps its own order.
            this.Tn = Tn.OrderBy(x => x.Teilnehmer).ToArray();
        }
        public KurseTnRegViewModel[] Tn { get; }
        public RelayCommand SetAllAwCommand { get; private set; }
        
        void SetAllAwCommandExecuted(object Args)
        {
            string Parameter = Args?.ToString();
            // NONE clears every attendance to null and AW marks everyone as present; both log the
            // parameter. Any other value, including a null parameter, throws
            // NotImplementedException.
            if (Parameter == "NONE")
            {
                foreach (var item in Tn)
                    item.Anwesenheit = null;
                Log.Info("KursbucheintragAwEditViewModel::SetAllAwCommandExecuted - Parameter " + Parameter);
            }
            else if (Parameter == "AW")
            {
                foreach (var item in Tn)
                    item.Anwesenheit = UnterrichtAnwesenheitenStatus.Anwesend;
                Log.Info("KursbucheintragAwEditViewModel::SetAllAwCommandExecuted - Parameter " + Parameter);
            }
            else 
                throw new NotImplementedException("KursbucheintragAwEditViewModel::SetAllAwCommandExecuted - Parameter not supported");
        }
    
    protected override bool ChangeTrackingEnabled => false;
    }
}
