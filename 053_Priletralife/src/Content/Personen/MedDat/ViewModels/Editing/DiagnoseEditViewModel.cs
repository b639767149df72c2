/*
 * Edit view model over a DiagnoseViewModel, with change tracking switched off.
 */
using Priletra.life.Content.Doku;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using Priletra.life.Content.MedDat;

namespace Priletra.life.Content.Personen.MedDat.ViewModels.Editing;

public class DiagnoseEditViewModel : EntryBaseEditViewModel<DiagnoseViewModel, MedDatDiagnosen>
{
	public override DiagnoseViewModel Data { get => GetValue<DiagnoseViewModel>(); set => SetValue(value); }

	public bool IsBehinderung { get => GetValue<bool>(); set => SetValue(value); }

	protected override bool ChangeTrackingEnabled => false;

	public DiagnoseEditViewModel(DiagnoseViewModel data)
	{
		Data = data;

		// IsBehinderung is computed once here. It is true only for BehinderungAmtlichAnerkannt and
		// AmtlichAnerkannteSchwerbehindertenEigenschaft, and later changes to Data.Erkrankungsart
		// do not update it.
		IsBehinderung = Data.Erkrankungsart is ErkrankungsartenEnum.BehinderungAmtlichAnerkannt
			or ErkrankungsartenEnum.AmtlichAnerkannteSchwerbehindertenEigenschaft;
	}
}
