/*
 * Defines a serializable entity for a tax type. It holds the rate, validity period, technical data
 * and a tenant key, plus virtual navigation properties to the tenant and to the products, order
 * costs, accounts, service types and invoice lines linked to it. `DataContract(IsReference =
 * true)` makes the serializer keep object identity, so the two-way references between these
 * entities serialize without copies or endless loops. The constructor gives every collection an
 * empty list.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	///Steuerarten (z.B. 19 MwSt., Vorsteuer)
	/// </summary>
	#region Class Steuerarten
	[Serializable()]
	[DataContract(IsReference = true)]

	public class Steuerarten : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, ISupportClientReference, ISupportClientReference<int>
	{
		#region Class Member Declarations
		/// <inheritdoc />
		[DataMember]
		[Key]
		public int ID { get; set; }
		/// <inheritdoc />
		[DataMember]
		public int MandantID { get; set; }
		/// <inheritdoc />
		[DataMember]
		public string Bezeichnung { get; set; }
		/// <inheritdoc />
		[DataMember]
		public string Kuerzel { get; set; }
		/// <inheritdoc />
		[DataMember]
		public double Satz { get; set; }
		/// <inheritdoc />
		[DataMember]
		public ZeitraumType Gueltigkeit { get; set; }
		/// <inheritdoc />
		[DataMember]
		public TechDatenType TechDaten { get; set; }
		/// <inheritdoc />
		[DataMember]
		public int Funktion { get; set; }

		/// <inheritdoc />
		[DataMember]
		public string Eigenschaften { get; set; }

		#endregion

		#region Class Relations
		/// <summary>
		/// Navigation to the owning tenant, hidden from property grids by `Browsable(false)`.
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Mandanten Mandant { get; set; } // Steuerarten_Mandanten
		[DataMember()]
		public virtual List<Produkte> Produkte { get; set; }
		/// <summary>
		/// The list's element type is `AufträgeKosten`, whatever the property name suggests.
		/// </summary>
		[DataMember()]
		public virtual List<AufträgeKosten> AufträgeLeistungen { get; set; }
		[DataMember()]
		public virtual List<Konten> Konten { get; set; }
		[DataMember()]
		public virtual List<Leistungsarten> Leistungsarten { get; set; }
		[DataMember()]
		public virtual List<Rechnungspositionen> Rechnungspositionen { get; set; }
		#endregion

		#region Class Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="Steuerarten"/> class.
		/// </summary>
		public Steuerarten()
		{
			// Without these lists, a freshly built instance would have null collections, and
			// adding an item would throw.
			this.Produkte = new List<Produkte>();
			this.AufträgeLeistungen = new List<AufträgeKosten>();
			this.Konten = new List<Konten>();
			this.Leistungsarten = new List<Leistungsarten>();
			this.Rechnungspositionen = new List<Rechnungspositionen>();

		}
		#endregion

	}
	#endregion

}
