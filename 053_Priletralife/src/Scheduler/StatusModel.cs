/*
 * Holds one status entry (an ID, a caption and a brush) for binding; each setter stores its value
 * and then calls the base class's Changed with the property name, on every assignment, even when
 * the value is the same.
 */
using Raldero.Components.UI;
using System.Windows.Media;

namespace Priletra.life.Scheduler
{
    public class StatusModel : ContentViewModel
    {
        private Brush _Brush;
        private string _Caption;
        private int _ID;

        public StatusModel() { }

        public Brush Brush
        {
            get { return _Brush; }
            set
            {
                _Brush = value;
                Changed(nameof(Brush));
            }
        }

        public string Caption
        {
            get { return _Caption; }
            set
            {
                _Caption = value;
                Changed(nameof(Caption));
            }
        }

        public int ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
                Changed(nameof(ID));
            }
        }
    }
}
