using System.Linq;
using DevExpress.Mvvm;

namespace BelveNor.EmawSim.ViewModels;
/// <summary>
///     ViewModel für einen Träger im Trägerbestand
/// </summary>
public class TrägerViewModel : ViewModelBase
{
	#region Fields

	public bool IsNeu;

	#endregion


	#region public/internal Properties and Indexers

	/// <summary>
	/// Trf holds three '/'-separated parts; a missing part is left out. Example "12/345/1" gives
	/// "FFFFFFFF-FFFF-FFFF-FFFF-FF" + "1" + "012" + "000345".
	/// </summary>
	public string CoSachId => "FFFFFFFF-FFFF-FFFF-FFFF-FF" + Trf?.Split('/').ElementAtOrDefault(2)?.PadLeft(1, '0') +
							Trf?.Split('/')[0].PadLeft(3, '0') + Trf?.Split('/').ElementAtOrDefault(1)?.PadLeft(6, '0');

	public bool IsOld => !IsNeu;

	public string Bezeichnung
	{
		get => GetValue<string>();
		set => SetValue(value);
	}
	public string Zusatz
	{
		get => GetValue<string>();
		set => SetValue(value);
	}

	public string Trf
	{
		get => GetValue<string>();
		set
		{
			// Blank input is ignored, so the previous Trf and CoSachId stay in place.
			if (string.IsNullOrWhiteSpace(value)) return;

			SetValue(value);
			// CoSachId is derived from Trf and needs its own notification.
			RaisePropertyChanged(nameof(CoSachId));
		}
	}
	#endregion

}
