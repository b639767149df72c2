/*
 * Carries the MassnahmeViewModel used to navigate to a measure page. The title comes from its
 * Caption and the log text from its number.
 */
using BelveNor.EmawSim.ViewModels;
using BelveNor.Services.PageNavigatorModule.Page;

namespace BelveNor.EmawSim.PageParameter;

/// <summary>
///     PageParameter für den Seitenaufruf einer Maßnahme (Thema).
/// </summary>
public class MassnahmeParameter : IPageParameter<MassnahmePageViewModel>
{
	public MassnahmeParameter(MassnahmeViewModel Massnahme) => this.Massnahme = Massnahme;

	#region public/internal Properties and Indexers

	public string Titel => Massnahme.Caption;

	public bool KeepNewTn { get; set; }

	public bool KeepNewEreignisse { get; set; }

	public MassnahmeViewModel Massnahme { get; }

	#endregion

	/// <summary>
	/// The clone keeps only Massnahme, so KeepNewTn and KeepNewEreignisse start again as false.
	/// </summary>
	IPageParameter IPageParameter.Clone() => new MassnahmeParameter(Massnahme);

	public override string ToString() => "Massnahme(" + Massnahme.GetNummerWithVz() + ")";
}
