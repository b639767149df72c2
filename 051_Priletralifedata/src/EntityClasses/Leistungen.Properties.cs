#pragma warning disable CS1591  // Fehlender XML-Kommentar für öffentlich sichtbaren Typ oder Element

using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// Leistung
	/// </summary>
	[Serializable]
	[DataContract(IsReference=true)]
	public partial class Leistungen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<EnhancedProperties.LeistungEnhancedProperties>, ISupportsEnhancedProperties, IImportable
	{
		/// <summary>
		/// The type is marked IsReference, so Gruppe/GruppierteLeistungen and
		/// OriginalLeistung/Änderungen, which point back at Leistungen, serialize by reference
		/// instead of looping. Eigenschaften is the raw text behind EnhancedProps. Changing it
		/// makes the next EnhancedProps read parse it again, because that cache is keyed on this
		/// string's hash.
		/// </summary>
		[DataMember] public string Eigenschaften { get; set; }
		/// <summary>
		/// The Key attribute marks ID as the primary key. TeilnahmeverlaufID, OriginalLeistungId,
		/// GruppeId, ProduktId, PersonID and AuftragID are nullable, so a Leistung can exist
		/// without any of these references.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Key]
		[DataMember] public int ID { get; set; }
		/// <summary>
		/// Gib die <see cref="Teilnahmeverlauf" />-Id an, z. B. bei Angabe einer Bescheinigung.
		/// </summary>
		[DataMember] public Nullable<int> TeilnahmeverlaufID { get; set; }
		/// <summary>
		/// Gib die Originalleistungs-Id an, falls die Leistung eine Kopie oder  Änderung ist.
		/// </summary>
		[DataMember] public Nullable<int> OriginalLeistungId { get; set; }
		/// <summary>
		/// Gib die Bezeichnung der Leistung an.
		/// </summary>
		[DataMember] public string Bezeichnung { get; set; }
		/// <summary>
		/// Gib den LBR-Abrechnungscode an.
		/// </summary>
		[DataMember] public string LbrCode { get; set; }
		/// <summary>
		/// Gib die LBR-Dauer in Stunden an.
		/// </summary>
		[DataMember] public string LbrDauer { get; set; }
		/// <summary>
		/// Gib die LBR-Anzahl an Teilnehmenden an.
		/// </summary>
		[DataMember] public string LbrAnzahl { get; set; }
		/// <summary>
		/// Gib die Art der LBR-Buchung an.
		/// </summary>
		[DataMember] public string LbrArt { get; set; }
		/// <summary>
		/// Zeigt den Übermittlungsstatus z. B. einer Bescheinigung an.
		/// </summary>
		[DataMember] public Nullable<int> LbrÜbermittlungStatus { get; set; }
		/// <summary>
		/// Zeigt den Zeitpunkt der Übermittlung z. B. einer Bescheinigung an.
		/// </summary>
		[DataMember] public Nullable<System.DateTime> LbrÜbermittlungZeit { get; set; }
		/// <summary>
		/// Zeigt den User der Übermittlung z. B. einer Bescheinigung an.
		/// </summary>
		[DataMember] public string LbrÜbermittlungUser { get; set; }
		/// <summary>
		/// Zeigt die DocumentID der Übermittlung z. B. einer Bescheinigung an.
		/// </summary>
		[DataMember] public Nullable<int> LbrÜbermittlungDocumentID { get; set; }
		/// <summary>
		/// Gib einen Text mit Bemerkungen oder Beschreibungen der Leistung an.
		/// </summary>
		[DataMember] public string Bemerkungen { get; set; }/// <summary>Gib die Art der Leistung an.</summary>
		/// <summary>
		/// Art is a non-nullable int, unlike most fields here, so it holds 0 until assigned. Dauer
		/// and Zeitraum below are value-type wrappers rather than plain numbers.
		/// </summary>
		[DataMember] public int Art { get; set; }
		/// <summary>
		/// Gib den Zeitraum in Tagen an.
		/// </summary>
		[DataMember] public ValueTypeClasses.RelativerZeitraumType Dauer { get; set; }
		/// <summary>
		/// Gib die Id der <see cref="Gruppierung" />-Leistung an, falls die Leistung Teil  einer <see cref="Gruppierung" /> ist.
		/// </summary>
		[DataMember] public Nullable<int> GruppeId { get; set; }
		/// <summary>
		/// Gib die Produkt-Id an.
		/// </summary>
		[DataMember] public Nullable<int> ProduktId { get; set; }
		/// <summary>
		/// Gib die Quelle der Leistung an.
		/// </summary>
		[DataMember] public Nullable<int> Quelle { get; set; }
		/// <summary>
		/// QuelleID has no summary. It sits beside Quelle as a second nullable int, and either may
		/// be null without the other. Status is also nullable, so a Leistung may have no
		/// ContingentState at all.
		/// </summary>
		[DataMember] public Nullable<int> QuelleID { get; set; }/// <summary>
		/// Gib den Zeitraum der Leistung an.
		/// </summary>
		[DataMember] public ValueTypeClasses.ZeitraumType Zeitraum { get; set; }
		/// <summary>
		/// Gib die <see cref="PersonenBase" />-Id der zugeordneten Person an.
		/// </summary>
		[DataMember] public Nullable<int> PersonID { get; set; }
		/// <summary>
		/// Gib die <see cref="Auftraege" />-Id der zugeordneten aufgeben.
		/// </summary>
		[DataMember] public Nullable<int> AuftragID { get; set; }
		/// <summary>
		/// Gib die Sachkontobuch-Id an.
		/// </summary>
		[DataMember] public Nullable<Guid> CoSachId { get; set; }
		/// <summary>
		/// Gib die Initial-Ereignis-Id an.
		/// </summary>
		[DataMember] public Nullable<Guid> EreignisIdIntial { get; set; }
		/// <summary>
		/// Gib die Reaktion-Ereignis-Id an.
		/// </summary>
		[DataMember] public Nullable<Guid> EreignisIdReaktion { get; set; }
		/// <summary>
		/// Gib die Bezugs-Ereignis-Id an.
		/// </summary>
		[DataMember] public Nullable<Guid> EreignisIdBezug { get; set; }/// <summary>
		/// Der aktuelle Status der Leistung.
		/// </summary>
		[DataMember] public Nullable<Raldero.Types.Enums.ContingentState> Status { get; set; }/// <summary>
		/// Technische Daten
		/// </summary>
		[DataMember] public ValueTypeClasses.TechDatenType TechDaten { get; set; }
		/// <summary>
		/// Gib den Auftrag an.Der Auftrag ist angegeben, falls die Leistung während einer  Beauftragung erstellt wurde.
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Auftraege Auftrag { get; set; }
		/// <summary>
		/// Gib die Person an.Die Person ist Ausgangspunkt zur Erstellung der Leistung, z. B.  bei Teilnehmern.
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual PersonenBase Person { get; set; }
		/// <summary>
		/// Gib das Produkt an, sofern die Leistung Ausgangspunkt des Produktes ist, z. B.  in einer Produktbeschaffung.
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Produkte Produkt { get; set; }
		/// <summary>
		/// Gib den Teilnahmeverlauf an. Die Leistung wird als Bescheinigung an einem Teilnahmeverlauf erstellt.
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
		/// <summary>
		/// Gib die Gruppenleistung an, sofern die Leistung Teil einer Gruppierung ist, z. B.  eines Angebots mit den Teilleistungen.
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Leistungen Gruppe { get; set; }
		/// <summary>
		/// Gib die Liste aller <see cref="Gruppierung" /> mit Teilleistungen an.
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual System.Collections.Generic.List<Leistungen> GruppierteLeistungen { get; set; }
		/// <summary>
		/// Gib die Originalleistung an, sofern die Leistung nur eine Änderung der Ursprungsleistung  ist. Die Leistung ist dann nur eine Kopie zur Dokumentation.
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Leistungen OriginalLeistung { get; set; }
		/// <summary>
		/// Gib die Liste aller geänderten Kopien an. Z. B. kann eine Leistung 20 Stunden lang  sein. Die Leistung wird dann auf 10 Stunden geändert. Die ursprüngliche Leistung  wird dann kopiert, um die Details der Änderung nachvollziehen zu können.
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual System.Collections.Generic.List<Leistungen> Änderungen { get; set; }
	}
}
