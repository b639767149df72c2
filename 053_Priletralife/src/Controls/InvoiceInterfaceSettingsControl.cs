/*
 * View model and converter for an editor that maps a flags enum of invoice output options to
 * separate bool properties and back. The options are print, PDF document, ZUGFeRD and XRechnung,
 * each e-invoice kind with its versions and CII/UBL syntax. ImportViewValue loads a flags value
 * into the properties through ResolveProperties, which also fills in defaults. UpdateValue
 * rebuilds a flags value from the properties and reports it through EditValueChanged. The
 * IsXRechnung and IsZugferd change hooks keep the two e-invoice kinds mutually exclusive.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using DevExpress.Mvvm;
using Priletra.life.Managers;
using Raldero.Components.Commands;
using Raldero.Components.Models;
using Raldero.Components.UI;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;
using Raldero.Types.Enums;

namespace Priletra.life.Controls;


public class InvoiceInterfaceSettingsEditViewModel : ViewModelBase
{
	public override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
	{
		base.OnPropertyChanged(sender, e);
	}

	/// <summary>
	/// Each e-invoice kind keeps its own syntax choice, and both start as CII only.
	/// ResolveProperties and UpdateValue use the model of the active kind.
	/// </summary>
	public InvoiceModels XrModel { get; } = new("XrModelGroup") { IsCII = true, IsUBL = false };
	public InvoiceModels ZfModel { get; } = new("ZfModelGroup") { IsCII = true, IsUBL = false };
		
	public bool IsPdfDocActive
	{
		get => GetValue<bool>(nameof(IsPdfDocActive));
		set => SetValue(value, nameof(IsPdfDocActive));
	}


	/// <summary>
	/// True when either kind is on. Setting it true selects XRechnung, and setting it false clears
	/// both. It has no stored value, so the kind hooks raise its change notification.
	/// </summary>
	public bool IsEinvoice
	{
		get => IsXRechnung || IsZugferd;
		set
		{
			if(value) 
			{
				IsZugferd = false;
				IsXRechnung = true;
			}
			else
			{
				IsZugferd = false;
				IsXRechnung = false;
			}
		}
	}

	public bool IsXRechnung
	{
		get => GetValue<bool>(nameof(IsXRechnung));
		set => SetValue(value, () => OnIsXRechungChanged(), nameof(IsXRechnung));
	}
	/// <summary>
	/// Turning XRechnung on sets version V12 and syntax CII when none is chosen, then switches
	/// ZUGFeRD off. The IsEinvoice notification is raised in both directions.
	/// </summary>
	private void OnIsXRechungChanged()
	{
		if(IsXRechnung)
		{
			if(!IsXRechnungV12 && !IsXRechnungV30)
			{
				IsXRechnungV12 = true;
			}
			if(!XrModel.IsUBL && !XrModel.IsCII)
			{  
				XrModel.IsCII = true;  
			}
			// If ZUGFeRD was on, its hook now runs with IsZugferd false and only re-raises
			// IsEinvoice, so the two hooks do not call each other in a loop.
			IsZugferd = false;
		}  
		Changed(nameof(IsEinvoice));
	}

	public bool IsPrintActive
	{
		get => GetValue<bool>(nameof(IsPrintActive));
		set => SetValue(value, nameof(IsPrintActive));
	}

	public bool IsXRechnungV12
	{
		get => GetValue<bool>(nameof(IsXRechnungV12));
		set => SetValue(value,  nameof(IsXRechnungV12));
	}

	public bool IsXRechnungV30
	{
		get => GetValue<bool>(nameof(IsXRechnungV30));
		set => SetValue(value,  nameof(IsXRechnungV30));
	}

	public bool IsZugferd
	{
		get => GetValue<bool>(nameof(IsZugferd));
		set => SetValue(value, () => OnIsZugferdChanged(),nameof(IsZugferd));
	}
	private void OnIsZugferdChanged()
	{
		if(IsZugferd)
		{
			if(!IsZUGV10 && !IsZUGV20 && !IsZUGV23)
			{
				IsZUGV23 = true;
			}
			if(!ZfModel.IsUBL && !ZfModel.IsCII)
			{
				ZfModel.IsCII = true;
			}
			IsXRechnung = false;
		}
		Changed(nameof(IsEinvoice));
	}

	public bool IsZUGV10
	{
		get => GetValue<bool>(nameof(IsZUGV10));
		set => SetValue(value, nameof(IsZUGV10));
	}

	public bool IsZUGV20
	{
		get => GetValue<bool>(nameof(IsZUGV20));
		set => SetValue(value, nameof(IsZUGV20));
	}

	public bool IsZUGV23
	{
		get => GetValue<bool>(nameof(IsZUGV23));
		set => SetValue(value, nameof(IsZUGV23));
	}
	/// <summary>
	/// True only while ImportViewValue is applying a loaded value.
	/// </summary>
	public bool IsInternalChange { get; set; } = false;
	public Action<RechnungenSchnittstellenArt> EditValueChanged { get; set; }

	internal void ResolveProperties(RechnungenSchnittstellenArt art)
	{
		// The value is upgraded in place first, so the properties reflect the upgraded flags
		// rather than the stored ones.
		InvoiceManager.Instance.UpgradeInterfaceType(art: ref art);
		// Each property is written only when it differs, so its change hook does not fire for
		// nothing. The order matters because the kind hooks can set versions and clear the other
		// kind.
		if(IsPrintActive != art.HasFlag(RechnungenSchnittstellenArt.Druck))
		{
			IsPrintActive = art.HasFlag(RechnungenSchnittstellenArt.Druck);
		}
		if(IsPdfDocActive != art.HasFlag(RechnungenSchnittstellenArt.PDFDokument))
		{
			IsPdfDocActive = art.HasFlag(RechnungenSchnittstellenArt.PDFDokument);
		}
		if(IsZugferd != art.HasFlag(RechnungenSchnittstellenArt.Zugferd))
		{
			IsZugferd = art.HasFlag(RechnungenSchnittstellenArt.Zugferd);
		}
		if(IsZUGV23 != art.HasFlag(RechnungenSchnittstellenArt.ZugferdV23))
		{
			IsZUGV23 = art.HasFlag(RechnungenSchnittstellenArt.ZugferdV23);
		}
		if(IsZUGV20 != art.HasFlag(RechnungenSchnittstellenArt.ZugferdV2))
		{
			IsZUGV20 = art.HasFlag(RechnungenSchnittstellenArt.ZugferdV2);
		}
		if(IsZUGV10 != art.HasFlag(RechnungenSchnittstellenArt.ZugferdV1))
		{
			IsZUGV10 = art.HasFlag(RechnungenSchnittstellenArt.ZugferdV1);
		}
		if(IsXRechnung != art.HasFlag(RechnungenSchnittstellenArt.XRechnung))
		{
			IsXRechnung = art.HasFlag(RechnungenSchnittstellenArt.XRechnung);
		}
		if(IsXRechnungV12 != art.HasFlag(RechnungenSchnittstellenArt.XRechnungV12))
		{
			IsXRechnungV12 = art.HasFlag(RechnungenSchnittstellenArt.XRechnungV12);
		}
		if(IsXRechnungV30 != art.HasFlag(RechnungenSchnittstellenArt.XRechnungV30))
		{
			IsXRechnungV30 = art.HasFlag(RechnungenSchnittstellenArt.XRechnungV30);
		}
		// Syntax flags go to the model of the active kind; with neither kind on, they go to the
		// ZUGFeRD model.
		InvoiceModels models = IsXRechnung ? XrModel : ZfModel;
		if(models.IsUBL != art.HasFlag(RechnungenSchnittstellenArt.FormatUblV21))
		{
			models.IsUBL = art.HasFlag(RechnungenSchnittstellenArt.FormatUblV21);
		}
		if(models.IsCII != art.HasFlag(RechnungenSchnittstellenArt.FormatCii))
		{
			models.IsCII = art.HasFlag(RechnungenSchnittstellenArt.FormatCii);
		}
		// After loading, the newest versions are forced: XRechnung gets V30 added and keeps V12 if
		// set, and ZUGFeRD gets V23 and CII only. For example, ZUGFeRD with ZugferdV1 loads with
		// both IsZUGV10 and IsZUGV23 true.
		if (IsXRechnung)
		{
			IsXRechnungV30 = true;
		}
		if (IsZugferd)
		{
			IsZUGV23 = true;
			models.IsCII = true;
			models.IsUBL = false;
		}
		// Makes sure at least one syntax is chosen, with CII as the default.
		if (!models.IsUBL && !models.IsCII)
		{
			models.IsCII = true;
		}
	}
	
	internal void UpdateValue()
	{
		RechnungenSchnittstellenArt value = default;
		if(IsPdfDocActive)
		{
			value |= RechnungenSchnittstellenArt.PDFDokument;
		}
		if(IsPrintActive)
		{
			value |= RechnungenSchnittstellenArt.Druck;
		}
		if(IsZugferd)
		{
			value |= RechnungenSchnittstellenArt.Zugferd;
			// Only one ZUGFeRD version flag is written, the first one set in the order V10, V20,
			// V23. With V10 and V23 both on, only ZugferdV1 is written. ZUGFeRD always adds CII.
			if(IsZUGV10)
			{
				value |= RechnungenSchnittstellenArt.ZugferdV1;
			}
			else if(IsZUGV20)
			{
				value |= RechnungenSchnittstellenArt.ZugferdV2;
			}
			else if(IsZUGV23)
			{
				value |= RechnungenSchnittstellenArt.ZugferdV23;
			}
  
			value |= RechnungenSchnittstellenArt.FormatCii;
		}
		if(IsXRechnung)
		{
			value |= RechnungenSchnittstellenArt.XRechnung;
			// XRechnung versions and syntaxes are not exclusive, so both V12 and V30, or both UBL
			// and CII, can be written.
			if(IsXRechnungV12)
			{
				value |= RechnungenSchnittstellenArt.XRechnungV12;
			}
			if(IsXRechnungV30)
			{
				value |= RechnungenSchnittstellenArt.XRechnungV30;
			}

			if(XrModel.IsUBL)
			{
				value |= RechnungenSchnittstellenArt.FormatUblV21;
			}
			if(XrModel.IsCII)
			{
				value |= RechnungenSchnittstellenArt.FormatCii;
			}
		}
		// Delivered through the callback, which must be assigned before this runs.
		EditValueChanged(value);
	}

	internal void ImportViewValue(RechnungenSchnittstellenArt art)
	{
		IsInternalChange = true;
		ResolveProperties(art);
		IsInternalChange = false;
	}

	protected override bool ChangeTrackingEnabled => false;

	public bool DoValidate(object editValue)
	{
		return true;
	}
}


public class InvoiceInterfaceSettingsToBoolConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		ArgumentNullException.ThrowIfNull(value);
		ArgumentNullException.ThrowIfNull(parameter);

		// Converts to true when the bound value has every bit of the parameter flag. A value of
		// another type gives false, and a null value or parameter throws.
		if ((value is RechnungenSchnittstellenArt enumValue))
		{
			return enumValue.HasFlag((Enum)parameter);
		}
		else
		{
			return false;
		}
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{   
		ArgumentNullException.ThrowIfNull(value);
		ArgumentNullException.ThrowIfNull(parameter);

		RechnungenSchnittstellenArt enumValue = (RechnungenSchnittstellenArt)parameter;
		if (value is bool b)
		{
			// True returns the flag itself, and false returns its bitwise complement.
			return b ? enumValue : ~enumValue;
		}
		else
		{
			// Anything other than a bool is rejected.
			throw new ArgumentOutOfRangeException(nameof(value), value, null);
		}
	}


}
