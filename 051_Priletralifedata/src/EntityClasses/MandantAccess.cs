#pragma warning disable CS1591  // Fehlender XML-Kommentar für öffentlich sichtbaren Typ oder Element

using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// Der Benutzerzugriff für einen Mandanten.- Zugriff zum Mandanten - nur für Mitarbeitende.
	/// </summary>
	[Serializable]
	[DataContract(IsReference=true)]
	public class MandantAccess : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, ISupportClientReference, ISupportClientReference<int>
	{
		#region Konstruktor
		/// <summary>
		/// Nothing is initialized here, unlike Leistungen, which creates its TechDaten in its
		/// constructor. Mandant and User stay null until set or loaded.
		/// </summary>
		public MandantAccess()
		{
		}
		#endregion
		/// <summary>
		/// Eigenschaften backs ISupportsEnhancedProperties. This class keeps no EnhancedProps cache
		/// of its own, unlike Leistungen.
		/// </summary>
		[DataMember] public string Eigenschaften { get; set; }
		/// <summary>
		/// ID is the key, and each row links one UserID to one MandantID. IsAdmin is stored per
		/// row, so it belongs to that user–tenant pairing rather than to the user as a whole.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Key]
		[DataMember] public int ID { get; set; }/// <summary>
		/// Gib den Id des <see cref="Mandanten"/> an.
		/// </summary>
		[DataMember] public int MandantID { get; set; }/// <summary>
		/// Gib den Id zur Zuordnung an.
		/// </summary>
		[DataMember] public int UserID { get; set; }/// <summary>
		/// Gib den Zeitraum der Gültigkeit an.
		/// </summary>
		[DataMember] public ValueTypeClasses.ZeitraumType Gültigkeit { get; set; }
		/// <summary>
		/// Gib einen Text mit Bemerkungen oder Beschreibungen des Objekts an.
		/// </summary>
		[DataMember] public string Bemerkungen { get; set; }/// <summary>
		/// Technische Daten
		/// </summary>
		[DataMember] public ValueTypeClasses.TechDatenType TechDaten { get; set; }/// <summary>
		/// Gib an, ob der Benutzer ein Administrator ist. Als Administrator stehen dem  Benutzer zusätzliche Module in der Anwendung<see cref="Mandanten"/> zur Verfügung.
		/// </summary>
		[DataMember] public bool IsAdmin { get; set; }
		/// <summary>
		/// Gib den Mandant an.Ein Mandant ist einer oder mehrere Nutzer, die als Träger, Organisationsteile oder Mitarbeitende  mehrere Netzwerkkonten und Benutzerkonten haben.Am Mandanten werden Kostenträger und Einmalbetreuungsaufwendungen zugeordnet.
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Mandanten Mandant { get; set; }
		/// <summary>
		/// Gib den Benutzer an.
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual User User { get; set; }
	}
}
