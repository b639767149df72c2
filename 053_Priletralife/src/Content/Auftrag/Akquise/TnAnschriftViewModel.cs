/*
 * Binds one AdressenType value to a view. ReadValues copies street, house number, city, postcode,
 * delivery addition and PO box from the value into properties stored through GetValue and
 * SetValue, and WriteValues copies them back the other way. The constructor passes the value on to
 * the base class unchanged.
 */
using DevExpress.Xpf.Core;
using Priletra.life;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Data;
using Priletra.life.Tools;
using System.Runtime.CompilerServices;

namespace Priletra.life.Content.Auftrag.Akquise;
public class TnAnschriftViewModel : SingleDbValueTypeViewModel<AdressenType>
{
	public TnAnschriftViewModel(AdressenType dbItem) : base(dbItem)
	{
	}

	public string Straße { get => GetValue<string>(); set => SetValue(value); }

	public string HausNr { get => GetValue<string>(); set => SetValue(value); }

	public string Ort { get => GetValue<string>(); set => SetValue(value); }
	public string Plz { get => GetValue<string>(); set => SetValue(value); }

	public string Zustellzusatz { get => GetValue<string>(); set => SetValue(value); }

	public string Postfach { get => GetValue<string>(); set => SetValue(value); }

	public override void ReadValues(AdressenType Item)
	{
		Straße = Item.Straße;
		HausNr = Item.HausNr;
		Ort = Item.Ort;
		Plz = Item.Plz;
		Zustellzusatz = Item.Zustellzusatz;
		Postfach = Item.Postfach;
	}

	/// <summary>
	/// Each field is assigned only when object.Equals finds it changed, so an item whose values
	/// already match gets no setter call at all; two nulls count as equal.
	/// </summary>
	public override void WriteValues(AdressenType Item)
	{
		if (!object.Equals(Item.Straße, Straße)) Item.Straße = Straße;
		if (!object.Equals(Item.HausNr, HausNr)) Item.HausNr = HausNr;
		if (!object.Equals(Item.Ort, Ort)) Item.Ort = Ort;
		if (!object.Equals(Item.Plz, Plz)) Item.Plz = Plz;
		if (!object.Equals(Item.Zustellzusatz, Zustellzusatz)) Item.Zustellzusatz = Zustellzusatz;
		if (!object.Equals(Item.Postfach, Postfach)) Item.Postfach = Postfach;
	}

	public override bool SupportsTechDaten => false;
}
