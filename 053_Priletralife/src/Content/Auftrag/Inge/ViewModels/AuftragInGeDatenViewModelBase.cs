/*
 * Shared base for the InGe order view models that holds the fields common to every course kind.
 * Each property is kept in the SingleDbDataItemViewModel value store under its name. ReadValues
 * copies the entity's columns in, and WriteValues hands each one back through WriteValue with a
 * setter lambda. The enhanced-properties object read from EnhancedProps backs KontoId, so
 * Properties must be loaded before KontoId is used. The derived classes map their own enum columns
 * first and then call these methods.
 */
using System;
using Raldero.Infrastructure.DataAccess;
using Priletra.life.data.EntityClasses;
namespace Priletra.life.Content.Auftrag.InGe.ViewModels;

public abstract class AuftragInGeDatenViewModelBase : SingleDbDataItemViewModel<AuftraegeInGeDaten> {
	public AuftragInGeDatenViewModelBase(AuftraegeInGeDaten originalItem) : base(originalItem) {

	}

	public int AuftragID {
		get { return GetValue<int>(nameof(AuftragID)); }
		set { SetValue(value, nameof(AuftragID)); }
	}
	public bool? TeilnahmeFahrtkostenmodell {
		get { return GetValue<bool?>(nameof(TeilnahmeFahrtkostenmodell)); }
		set { SetValue(value, nameof(TeilnahmeFahrtkostenmodell)); }
	}
	public bool? IsDtz {
		get { return GetValue<bool?>(nameof(IsDtz)); }
		set { SetValue(value, nameof(IsDtz)); }
	}
	public bool KompAS {
		get { return GetValue<bool>(nameof(KompAS)); }
		set { SetValue(value, nameof(KompAS)); }
	}
	public bool MinVergütung {
		get { return GetValue<bool>(nameof(MinVergütung)); }
		set { SetValue(value, nameof(MinVergütung)); }
	}
	public bool Vergabe {
		get { return GetValue<bool>(nameof(Vergabe)); }
		set { SetValue(value, nameof(Vergabe)); }
	}
	public decimal? VergabeErstattungssatz {
		get { return GetValue<decimal?>(nameof(VergabeErstattungssatz)); }
		set { SetValue(value, nameof(VergabeErstattungssatz)); }
	}
	public DateTime? Meldedatum {
		get { return GetValue<DateTime?>(nameof(Meldedatum)); }
		set { SetValue(value, nameof(Meldedatum)); }
	}
	public DateTime? Prüfungstag {
		get { return GetValue<DateTime?>(nameof(Prüfungstag)); }
		set { SetValue(value, nameof(Prüfungstag)); }
	}
	public string Eigenschaften {
		get { return GetValue<string>(nameof(Eigenschaften)); }
		set { SetValue(value, nameof(Eigenschaften)); }
	}
	public double? UeGesamt {
		get { return GetValue<double?>(nameof(UeGesamt)); }
		set { SetValue(value, nameof(UeGesamt)); }
	}
	public string Kurskennung {
		get { return GetValue<string>(nameof(Kurskennung)); }
		set { SetValue(value, nameof(Kurskennung)); }
	}
	public DateTime? MeldungDatum {
		get { return GetValue<DateTime?>(nameof(MeldungDatum)); }
		set { SetValue(value, nameof(MeldungDatum)); }
	}
	public string MeldungUser {
		get { return GetValue<string>(nameof(MeldungUser)); }
		set { SetValue(value, nameof(MeldungUser)); }
	}
	public string DtzAuftragsnummer {
		get { return GetValue<string>(nameof(DtzAuftragsnummer)); }
		set { SetValue(value, nameof(DtzAuftragsnummer)); }
	}
	public string DtzBogennummer {
		get { return GetValue<string>(nameof(DtzBogennummer)); }
		set { SetValue(value, nameof(DtzBogennummer)); }
	}

	/// <summary>
	/// KontoId has no entry of its own in the value store: it reads and writes Properties.KontoId,
	/// so a null Properties throws, and the setter raises the change notice itself.
	/// </summary>
	public int? KontoId {
		get { return Properties.KontoId; }
		set { Properties.KontoId = value; Changed(nameof(KontoId)); }
	}

	public Priletra.life.data.EnhancedProperties.AuftraegeInGeDatenEnhancedProperties Properties {
		get { return GetValue<Priletra.life.data.EnhancedProperties.AuftraegeInGeDatenEnhancedProperties>(nameof(Properties)); }
		// Passes PropertiesChanged to SetValue, so replacing the whole object also announces
		// KontoId, whose value comes from it.
		set { SetValue(value, PropertiesChanged, nameof(Properties)); }
	}

	void PropertiesChanged() {
		Changed(nameof(KontoId));
	}

	/// <summary>
	/// Requires a non-null item, because every line here dereferences it.
	/// </summary>
	public override void ReadValues(AuftraegeInGeDaten item) {
		AuftragID = item.AuftragID;
		TeilnahmeFahrtkostenmodell = item.TeilnahmeFahrtkostenmodell;
		IsDtz = item.IsDtz;
		KompAS = item.KompAS;
		MinVergütung = item.MinVergütung;
		Vergabe = item.Vergabe;
		VergabeErstattungssatz = item.VergabeErstattungssatz;
		Meldedatum = item.Meldedatum;
		Prüfungstag = item.Prüfungstag;
		Eigenschaften = item.Eigenschaften;
		UeGesamt = item.UeGesamt;
		Kurskennung = item.Kurskennung;
		MeldungDatum = item.MeldungDatum;
		MeldungUser = item.MeldungUser;
		DtzAuftragsnummer = item.DtzAuftragsnummer;
		DtzBogennummer = item.DtzBogennummer;
		// Properties is set last, from EnhancedProps, and its change callback then refreshes
		// KontoId.
		Properties = item.EnhancedProps;
	}
	public override void WriteValues(AuftraegeInGeDaten item) {
		// Each call gets the view-model value, the entity's current value and a setter that writes
		// the column; these columns match ReadValues one for one.
		WriteValue(AuftragID, item.AuftragID, v => item.AuftragID = v);
		WriteValue(TeilnahmeFahrtkostenmodell, item.TeilnahmeFahrtkostenmodell, v => item.TeilnahmeFahrtkostenmodell = v);
		WriteValue(IsDtz, item.IsDtz, v => item.IsDtz = v);
		WriteValue(KompAS, item.KompAS, v => item.KompAS = v);
		WriteValue(MinVergütung, item.MinVergütung, v => item.MinVergütung = v);
		WriteValue(Vergabe, item.Vergabe, v => item.Vergabe = v);
		WriteValue(VergabeErstattungssatz, item.VergabeErstattungssatz, v => item.VergabeErstattungssatz = v);
		WriteValue(Meldedatum, item.Meldedatum, v => item.Meldedatum = v);
		WriteValue(Prüfungstag, item.Prüfungstag, v => item.Prüfungstag = v);
		WriteValue(Eigenschaften, item.Eigenschaften, v => item.Eigenschaften = v);
		WriteValue(UeGesamt, item.UeGesamt, v => item.UeGesamt = v);
		WriteValue(Kurskennung, item.Kurskennung, v => item.Kurskennung = v);
		WriteValue(MeldungDatum, item.MeldungDatum, v => item.MeldungDatum = v);
		WriteValue(MeldungUser, item.MeldungUser, v => item.MeldungUser = v);
		WriteValue(DtzAuftragsnummer, item.DtzAuftragsnummer, v => item.DtzAuftragsnummer = v);
		WriteValue(DtzBogennummer, item.DtzBogennummer, v => item.DtzBogennummer = v);

		// KontoId is not among the WriteValue calls, so it reaches the entity only here, stored
		// together with the rest of Properties by PropertyManager.SetPropertyString.
		data.EnhancedProperties.PropertyManager.SetPropertyString<AuftraegeInGeDaten, data.EnhancedProperties.AuftraegeInGeDatenEnhancedProperties>(item, Properties);
	}

	/// <summary>
	/// Both derived classes override this again, and both also return false.
	/// </summary>
	public override bool SupportsTechDaten => false;

}
