/*
 * Holds the caption, description and EmawFilter value for one filter choice. Each setter stores
 * the new value and then calls Changed, with no equality check, so assigning an unchanged value
 * still calls it.
 */
using Raldero.Components.UI;
using Priletra.life.data;

namespace Priletra.life
{
    public class EmawFilterItemView : ViewModelBase
    {
        private string _Caption;
        public string Caption
        {
            get { return _Caption; }
            set
            {
                _Caption = value;
                Changed();
            }
        }

        private string _Description;
        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                Changed();
            }
        }

        private EmawFilter _FilterType;
        public EmawFilter FilterType
        {
            get { return _FilterType; }
            set
            {
                _FilterType = value;
                Changed();
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
