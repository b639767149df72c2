/*
 * Holds one absence entry: a period, a reason and a day count. Each setter raises Changed. Setting
 * Zeitraum also rebuilds DisplayZeitraum, a copy of the period meant for showing.
 */
using Priletra.life.Enumerations;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Attributes;
using Priletra.life.Types;

namespace Priletra.life.Pages.Finanzen.Reisekosten;

public class FehlzeitViewModelBase : Raldero.Components.UI.ViewModelBase
{
	ZeitraumType? _Zeitraum;

	public ZeitraumType? Zeitraum
	{
		get => _Zeitraum;
		set
		{
			_Zeitraum = value;

			Changed();

			UpdateDisplayZeitraum();
		}
	}

	ZeitraumType? _DisplayZeitraum;

	[DontShowInReport]
	public ZeitraumType? DisplayZeitraum
	{
		get
		{
			// Builds the value lazily on first read. While Zeitraum is null the value stays null,
			// so every read recomputes it.
			if(_DisplayZeitraum == null)
			{ 
				UpdateDisplayZeitraum();
			}

			return _DisplayZeitraum;
		}
		set
		{
			_DisplayZeitraum = value;

			Changed();
		}
	}

	internal void UpdateDisplayZeitraum()
	{
		if (_Zeitraum == null)
		{
			_DisplayZeitraum = null;
			return;
		}
		// A single-day period drops its end. For example, Von and Bis both on the same day give
		// (Von, null), so only one date is shown.
		_DisplayZeitraum = new ZeitraumType(_Zeitraum.Von, _Zeitraum.Von == _Zeitraum.Bis ? null : _Zeitraum.Bis);
	}

	string? _Grund;
	public string? Grund
	{
		get => _Grund;
		set
		{
			_Grund = value;

			Changed();
		}
	}

	int? _Tage;
	public int? Tage
	{
		get => _Tage;
		set
		{
			_Tage = value;

			Changed();
		}
	}

	protected override bool ChangeTrackingEnabled => false;
}
