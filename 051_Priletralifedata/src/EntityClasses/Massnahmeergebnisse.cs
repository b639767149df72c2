using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using Raldero.Enums;
namespace Priletra.life.data.EntityClasses {
	/// <summary>
	/// Resultat einer Massnahme
	/// </summary>
	[Serializable]
	[DataContract(IsReference=true)]
	public class Massnahmeergebnisse : CommonEntityBase, Priletra.life.data.EntityClasses.ISupportTechDaten, Priletra.life.data.EntityClasses.ISupportsEnhancedProperties, Priletra.life.data.EntityClasses.IImportable   {



		/// <summary>
		/// A public parameterless constructor lets the serializer and the data layer create empty
		/// instances before they fill the properties.
		/// </summary>
		public Massnahmeergebnisse()
		{ 
		}

		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		public string ImportName
		{
			// Returned as a fixed literal and marked NotMapped, so the import name is never stored
			// as a column and is the same for every instance.
			get => "Ergebnisse";
		}

		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		public string ImportCategory
		{
			// Groups this entity with the other qualification imports; it is also NotMapped and
			// constant.
			get => "Qualifizierung";
		}

		/// <summary> Primary key</summary>
		[DataMember()]
		[System.ComponentModel.DataAnnotations.Key]
		public int ID { get; set; }

		/// <summary>
		/// Not nullable, so every result belongs to a participation; a new instance holds 0 until
		/// the key is set.
		/// </summary>
		[DataMember()]
		public int TeilnahmeverlaufID { get; set; }

		/// <summary>
		/// Nullable because a result may refer to the whole participation rather than to one of its
		/// stages.
		/// </summary>
		[DataMember()]
		public int? TeilnahmeverlaufAbschnittID { get; set; }

		/// <summary> Ziel erreicht? Angabe Ja/Nein</summary>
		[DataMember()]
		public bool? MassnahmzielErreicht { get; set; }

		/// <summary> Angabe der dem Massnahmeergebnis zugrundeliegenden Vermittlungsart</summary>
		[DataMember()]
		public int? Vermittlungsart { get; set; }

		/// <summary> Begruendung</summary>
		[DataMember()]
		public string VermittlungBegruendung { get; set; }

		/// <summary> Angabe des Datum der Vermittlung im Rahmen der Massnahme</summary>
		[DataMember()]
		public DateTime? VermittlungDatum { get; set; }

		/// <summary> Angabe des Betriebes, in den etwa vermittelt wurde</summary>
		[DataMember()]
		public int? VermittlungBetriebID { get; set; }

		/// <summary> Angabe des Datum, an dem die vermittelte Tätigkeit beginnt.</summary>
		[DataMember()]
		public DateTime? VermittlungWirksamAb { get; set; }

		/// <summary> In dieser Variable soll festgehalten werden, ob und ggf. mit welchen Stärken und Schwächen der Teilnehmer/die Tei- lnehmerin vermittlungsfähig ist.</summary>
		[DataMember()]
		public string AussagenVermittlungsfaehigkeit { get; set; }

		/// <summary> In dieser Variable soll der Verbleib des Teilnehmers/ der Teilnehmerin nach dem Ausscheiden aus der Maßnahme festgehalten werden.</summary>
		[DataMember()]
		public string AussagenVerbleib { get; set; }

		/// <summary> Angabe der auszuübenden Tätigkeit</summary>
		[DataMember()]
		public string Taetigkeit { get; set; }

		/// <summary>
		/// Technical record data required by ISupportTechDaten; it is serialized together with the
		/// business fields.
		/// </summary>
		[DataMember()]
		public data.ValueTypeClasses.TechDatenType TechDaten { get; set; }

		/// <summary> Fremdschluessel des Verbleibsgrundes</summary>
		[DataMember()]
		public int? VerbleibsgrundID { get; set; }

		/// <summary> Fremdschluessel des Beendigungsgrundes</summary>
		[DataMember()]
		public int? BeendigungsgrundID { get; set; }

		/// <summary> Angabe des Status der Nachverfolgung mit Bezug zur Vermittlung</summary>
		[DataMember()]
		public int? PostVermittlungsstatus { get; set; }

		/// <summary> Bemerkung über den Post-Vermittlungsstatus</summary>
		[DataMember()]
		public string PostVermittlungBemerkung { get; set; }

		/// <summary> Begruendung, falls Ziel nicht erreicht</summary>
		[DataMember()]
		public string ZielNichtErreichtGrund { get; set; }

		/// <summary> Kurz-Beurteilung der erbrachten Leistung</summary>
		[DataMember()]
		public string Kurzbeurteilung { get; set; }

		/// <summary> Merker: Endeswert-Feststellung erfolgt für Arbeitssuchend</summary>
		[DataMember()]
		public bool? EsfArbeitssuchend { get; set; }

		/// <summary> Merker: Endeswert-Feststellung erfolgt für Bildung</summary>
		[DataMember()]
		public bool? EsfBildung { get; set; }

		/// <summary> Merker: Endeswert-Feststellung erfolgt für Qualifizierung</summary>
		[DataMember()]
		public bool? EsfQualifizierung { get; set; }

		/// <summary> Merker: Endeswert-Feststellung erfolgt für Arbeit</summary>
		[DataMember()]
		public bool? EsfArbeit { get; set; }

		/// <summary> Arbeitslosigkeit im Erstattungszeitraum für &gt; 80 % der vergütungsfähigen Tage</summary>
		[DataMember()]
		public string RvEW { get; set; }

		/// <summary>
		/// The placement fields below are nullable, so an unplaced participant leaves them all
		/// null.
		/// </summary>
		[DataMember()]
		public Ausbildungsform? VermittlungAusbildungsform { get; set; }

		[DataMember()]
		public VermittlungArbeitszeitform? VermittlungArbeitszeitform { get; set; }

		[DataMember()]
		public string VermittlungAuftragstyp { get; set; }

		/// <summary> Welches Vorgehen wird gewünscht und mit der Bundesagentur für Arbeit abgestimmt?</summary>
		[DataMember()]
		public WeitereVorgehensweise? WeiteresVorgehen { get; set; }

		/// <summary> Freitextfeld, falls "sonstiges"</summary>
		[DataMember()]
		public string VerbleibsgrundText { get; set; }

		/// <summary> Freitextfeld, falls "sonstiges"</summary>
		[DataMember()]
		public string BeendigungsgrundText { get; set; }

		/// <summary> Abstimmung Anschlussmaßnahme mit dem Integrationsfachdienst oder der Schwerbehindertenvertretung</summary>
		[DataMember()]
		public bool? Bool1 { get; set; }

		/// <summary> Weiterbildung oder Umschulung vor Abschluss der Maßnahme</summary>
		[DataMember()]
		public bool? Bool2 { get; set; }

		/// <summary> Freies boolean-Merk-Feld 3</summary>
		[DataMember()]
		public bool? Bool3 { get; set; }

		/// <summary> Abzustimmende Maßnahmeform</summary>
		[DataMember()]
		public string String1 { get; set; }

		/// <summary> Empfehlung der Einschaltung von Fachdiensten im Bereich Arbeitsagentur</summary>
		[DataMember()]
		public string String2 { get; set; }

		[DataMember()]
		public string String3 { get; set; }

		[DataMember()]
		public string Ergebnis { get; set; }

		/// <summary> Attribut mit erweiterten Eigenschaften</summary>
		[DataMember()]
		public string Eigenschaften { get; set; }

		/// <summary>
		/// Navigation properties are virtual so the data layer can override them. IsReference on
		/// the contract keeps shared or back-pointing objects as references when they are
		/// serialized.
		/// </summary>
		[DataMember()]
		[System.ComponentModel.Browsable(false)]
		public virtual Beendigungsgruende Beendigungsgrund { get; set; }

		/// <summary>
		/// Browsable(false) hides these navigations from designers and property grids, which show
		/// only the scalar fields.
		/// </summary>
		[DataMember()]
		[System.ComponentModel.Browsable(false)]
		public virtual Verbleibsgruende Verbleibsgrund { get; set; }

		/// <summary>
		/// The contact is reached only through this navigation; this class holds no matching key
		/// property.
		/// </summary>
		[DataMember()]
		[System.ComponentModel.Browsable(false)]
		public virtual Kontakte Kontakt { get; set; }

		/// <summary>
		/// Should stay consistent with TeilnahmeverlaufID; if the two disagree, which one wins
		/// depends on the data layer.
		/// </summary>
		[DataMember()]
		[System.ComponentModel.Browsable(false)]
		public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }

		/// <summary>
		/// Optional in the same way as TeilnahmeverlaufAbschnittID, and null when that key is null.
		/// </summary>
		[DataMember()]
		[System.ComponentModel.Browsable(false)]
		public virtual TeilnahmeverlaufsStufen TeilnahmeverlaufAbschnitt { get; set; }
	}
}
