/*
 * Ribbon items hold a DevExpress criteria condition, a visibility flag and a call that sets their
 * initial visibility.
 */
using DevExpress.Data.Filtering;

namespace Raldero.Components.Ribbon.Customization
{
    public interface ISupportPresentationConditions
    {
        CriteriaOperator PresentationConditions { get; set; }
        bool IsVisible { get; set; }

        void SetInitialVisibility();
    }
}
