/*
 * Creates a month entry whose label and date range are copied from an EvaluationMonthModel's
 * DisplayMonth, StartDate and EndDate.
 */
using Raldero.Components.UI;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
	public class ConsumptionMonthViewModel : ConsumptionViewModelBase
	{
		public ConsumptionMonthViewModel(EvaluationMonthModel MonthModel) : base()
		{
			DisplayText = MonthModel.DisplayMonth;
			StartDate = MonthModel.StartDate;
			EndDate = MonthModel.EndDate;
		}
	}
}
