/*
 * Creates a year entry that copies DisplayYear and the date range from an EvaluationYearModel.
 * Months starts empty, and the constructor does not fill it.
 */
using System.Collections.Generic;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
	public class ConsumptionYearViewModel : ConsumptionViewModelBase
	{
		public List<ConsumptionMonthViewModel> Months { get; set; } = [];

		public ConsumptionYearViewModel(EvaluationYearModel YearModel) : base()
		{
			DisplayText = YearModel.DisplayYear;
			StartDate = YearModel.StartDate;
			EndDate = YearModel.EndDate;
		}
	}
}
