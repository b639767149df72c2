/*
 * Base for view models that can be selected: IsSelected notifies through Changed only when the
 * value actually changes, and Select and Unselect go through the same setter.
 */
namespace Priletra.common
{
    public abstract class SelectableViewModel : ViewModelBase
    {
        private bool _IsSelected;

        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                if (_IsSelected != value)
                {
                    _IsSelected = value;
                    Changed(nameof(IsSelected), true);
                }
            }
        }

        public void Select() => IsSelected = true;

        public void Unselect() => IsSelected = false;
    }
}
