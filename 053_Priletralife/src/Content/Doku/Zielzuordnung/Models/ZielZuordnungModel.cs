/*
 * Holds one public selection flag, set by the constructor and writable afterwards.
 */
namespace Priletra.life.Content.Doku.Zielzuordnung.Models
{
    public class ZielZuordnungModel
    {
        #region Properties

        public bool IsSelected;

        #endregion

        #region ctor

        public ZielZuordnungModel(bool isSelected)
        {
            IsSelected = isSelected;
        }
        #endregion
    }
}
