/*
 * Declares the page modes of MassnahmePageViewModel as a nested enum, converted through
 * HamburgerMenuArtConverter.
 */
using System.ComponentModel;
using BelveNor.Converter;
using BelveNor.EmawSim.PageParameter;
using BelveNor.EmawSim.Views;
using BelveNor.Services.PageNavigatorModule.Page;

namespace BelveNor.EmawSim.ViewModels;

/// <summary>
///     ViewModel für eine Maßnahme (Thema)
/// </summary>
public partial class MassnahmePageViewModel : PageViewModelBase<MassnahmePageView, MassnahmeParameter>
{
	#region MassnahmePageModus-Enum

	/// <summary>
	/// The member order sets the underlying values 0 to 3.
	/// </summary>
	[TypeConverter(typeof(HamburgerMenuArtConverter))]
	public enum MassnahmePageModus
	{
		Nachrichtenaustausch,
		VerlaufsNachrichten,
		MassnahmePostfach,
		TeilnehmerPostfach
	}

	#endregion
}
