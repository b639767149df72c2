/*
 * Edits a display condition as a DevExpress filter criteria for the given ToolPresentationInfos.
 * The criteria is held as a CriteriaOperator and converted to and from text by two helpers, so it
 * can be stored as a string. ApplyFilterAction is a callback that outside code supplies.
 */
using DevExpress.Data.Filtering;
using DevExpress.Mvvm;

namespace Priletra.life.Configurator
{
	public class DisplayConditionEditViewModel : Raldero.Components.UI.ViewModelBase
    {

        public DisplayConditionEditViewModel (ToolPresentationInfos toolPresentationInfoData)
        {
            ToolPresentationInfoData = toolPresentationInfoData;
        }

        public ToolPresentationInfos ToolPresentationInfoData
        {
            get { return GetValue<ToolPresentationInfos>(); }
            set { SetValue(value);}
        }


        public CriteriaOperator FilterCriteria
        {
            get { return GetValue<CriteriaOperator>(); }
            set { SetValue(value); }
        }
        internal string? GetFilterCriteriaString()
        {
            // Returns null when no criteria is set.
            return FilterCriteria?.ToString();
        }
        internal void SetFilterCriteriaByString(string filterString)
        {
            // Replaces the current criteria with the parsed text; a malformed string makes
            // CriteriaOperator.Parse throw.
            FilterCriteria = CriteriaOperator.Parse(filterString);
        }


        public Action ApplyFilterAction
        {
            get { return GetValue<Action>(); }
            set { SetValue(value); }
        }



        protected override bool ChangeTrackingEnabled => false;
    }
}
