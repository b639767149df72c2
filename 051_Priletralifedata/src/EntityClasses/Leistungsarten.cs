#pragma warning disable CS1591  // Fehlender XML-Kommentar für öffentlich sichtbaren Typ oder Element

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// Eine Art, die den zu bestellenden Leistungsfaktor als Teil eines Auftrags  darstellt, indem man die Nummer eines bestimmten Produkts und den Faktor möglicher  Transaktionen angibt.
	/// </summary>
	[Serializable]
	[DataContract(IsReference=true)]
	public class Leistungsarten : CommonEntityBase, ISupportTechDaten, ISupportClientReference, ISupportClientReference<int>
	{
		#region Konstruktor
		/// <summary>
		/// Only the three booking collections are created here, so navigation code can add to them
		/// directly. Unlike Leistungen, this constructor does not create TechDaten.
		/// </summary>
		public Leistungsarten()
		{
			this.AufträgeLeistungsfaktoren = new List<AufträgeLeistungsfaktoren>();
			this.BuchungslistenBuchungen = new List<BuchungslistenBuchungen>();
			this.BuchungslistenLeistungsarten = new List<BuchungslistenLeistungsarten>();
		}
		#endregion
		/// <summary>
		/// ID is the primary key. MandantID ties each Leistungsart to one tenant. Because it is a
		/// non-nullable int, it is 0 until assigned, as is SteuerartID.
		/// </summary>
		[DataMember]
		[System.ComponentModel.DataAnnotations.Key]
		public int ID { get; set; }/// <summary>
		/// Gib die Mandant-Id an.
		/// </summary>
		[DataMember] public int MandantID { get; set; }/// <summary>
		/// Eine ganz kurze Übersicht oder Zusammenfassung des Inhalts.
		/// </summary>
		[DataMember] public string Bezeichnung { get; set; }
		/// <summary>
		/// Gib den Steuerart an.
		/// </summary>
		[DataMember] public int SteuerartID { get; set; }/// <summary>
		/// Gib die Seite des Sachkontos an.
		/// </summary>
		[DataMember] public string SH { get; set; }/// <summary>
		/// Gib das Konto an, auf das im Finanzsystem gebucht wird.
		/// </summary>
		[DataMember] public Nullable<int> Konto { get; set; }/// <summary>
		/// Gib die Kostenstelle an, auf das im Finanzsystem gebucht wird.
		/// </summary>
		[DataMember] public Nullable<int> Kostenstelle { get; set; }/// <summary>
		/// Gib den Kostenträger an, auf das im Finanzsystem gebucht wird.
		/// </summary>
		[DataMember] public Nullable<int> Kostenträger { get; set; }/// <summary>
		/// Technische Daten
		/// </summary>
		[DataMember] public ValueTypeClasses.TechDatenType TechDaten { get; set; }
		/// <summary>
		/// Gib den Mandant an.Ein Mandant ist einer oder mehrere Nutzer, die als Träger, Organisationsteile oder Mitarbeitende  mehrere Netzwerkkonten und Benutzerkonten haben.Am Mandanten werden Kostenträger und Einmalbetreuungsaufwendungen zugeordnet.
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Mandanten Mandant { get; set; }
		/// <summary>
		/// These three collections carry no Browsable(false), unlike Mandant and Steuerart, so they
		/// appear in property grids and designers.
		/// </summary>
		[DataMember]
		public virtual System.Collections.Generic.List<AufträgeLeistungsfaktoren> AufträgeLeistungsfaktoren { get; set; }
		[DataMember]
		public virtual System.Collections.Generic.List<BuchungslistenBuchungen> BuchungslistenBuchungen { get; set; }
		[DataMember]
		public virtual System.Collections.Generic.List<BuchungslistenLeistungsarten> BuchungslistenLeistungsarten { get; set; }/// <summary>
		/// Gib die Steuerart an. Die Steuerart ist das Haupt-Steuerkonto auf das gebucht wird.
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Steuerarten Steuerart { get; set; }
	}
}
