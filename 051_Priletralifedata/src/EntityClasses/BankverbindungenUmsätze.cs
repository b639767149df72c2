/*
 * Describes one bank account transaction row as a data entity, carrying its balances, references,
 * counterparty details and technical data for serialization and storage. It implements IImportable
 * with fixed display strings and ISupportTechDaten through the TechDaten property. It links to one
 * Bankverbindungen, an optional Dokumente through BelegID, and a list of RechnungenZahlungen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;



using Priletra.life.data.Extensions;



namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// IsReference=true makes the data contract serializer write an object reached twice in the
	/// graph once and then refer to it, rather than copying it at each place.
	/// </summary>
	[System.SerializableAttribute()]
	[DataContractAttribute(IsReference=true)]
	public class BankverbindungenUmsätze : Priletra.life.data.EntityClasses.CommonEntityBase, Priletra.life.data.EntityClasses.ISupportTechDaten, Priletra.life.data.EntityClasses.IImportable
	{
		/// <summary>
		/// Starting with an empty list lets callers add RechnungenZahlungen right away without a
		/// null check; the public setter can still replace it, including with null.
		/// </summary>
		public BankverbindungenUmsätze()
		{
			this.RechnungenZahlungen = new List<RechnungenZahlungen>();
		}

		#region IImportable implementation

		/// <summary>
		/// NotMapped keeps these fixed import labels out of the storage schema, since they are the
		/// same constant strings for every instance.
		/// </summary>
		[NotMapped]
		public string ImportName { get => "Bankverbindungen (Kontoumsätze)"; }
		[NotMapped]
		public string ImportCategory { get => "Allgemein"; }

		#endregion

		#region Properties

		/// <summary>
		/// Key marks ID as the primary key of the entity.
		/// </summary>
		[DataMember()]
		[Key()]
		public int ID { get; set; }
		[DataMember()]
		public int BankverbindungID { get; set; }
		[DataMember()]
		public string Auftragsreferenz { get; set; }
		[DataMember()]
		public string Bezugsreferenz { get; set; }
		[DataMember()]
		public string Kontobezeichnung { get; set; }
		[DataMember()]
		public string AuszugsnummerORG { get; set; }
		[DataMember()]
		public Nullable<int> Auszugsnummer { get; set; }
		[DataMember()]
		public Nullable<int> Blattnummer { get; set; }
		[DataMember()]
		public SaldoType Anfangssaldo { get; set; }
		[DataMember()]
		public DateTime Valuta { get; set; }
		[DataMember()]
		public SaldoType Umsatz { get; set; }
		[DataMember()]
		public bool UmsatzIstStorno { get; set; }
		[DataMember()]
		public string Buchungsschlüssel { get; set; }
		[DataMember()]
		public string Referenz { get; set; }
		[DataMember()]
		public string Bankreferenz { get; set; }
		[DataMember()]
		public SaldoType Ursprungsumsatz { get; set; }
		[DataMember()]
		public Nullable<int> GeschäftsvorfallCode { get; set; }
		[DataMember()]
		public string Buchungstext { get; set; }
		[DataMember()]
		public string Primanotennummer { get; set; }
		[DataMember()]
		public string Verwendungszweck { get; set; }
		[DataMember()]
		public string AuftraggeberBankkennung { get; set; }
		[DataMember()]
		public string AuftraggeberKontonummer { get; set; }
		[DataMember()]
		public string AuftraggeberName { get; set; }
		[DataMember()]
		public string Textschlüsselergänzung { get; set; }
		[DataMember()]
		public SaldoType Schlusssaldo { get; set; }
		[DataMember()]
		public SaldoType AktuellerValutensaldo { get; set; }
		[DataMember()]
		public SaldoType ZukünftigerValutensaldo { get; set; }
		[DataMember()]
		public TechDatenType TechDaten { get; set; }
		[DataMember()]
		public int Tageslaufnummer { get; set; }
		[DataMember()]
		public bool Geprüft { get; set; }
		[DataMember()]
		public string Vermerk { get; set; }
		[DataMember()]
		public Nullable<int> AuszugJahr { get; set; }
		/// <summary>
		/// Nullable, so a transaction may have no linked document; pairs by name with the Beleg
		/// navigation property below.
		/// </summary>
		[DataMember()]
		public Nullable<int> BelegID { get; set; }
		[DataMember()]
		public string CreditorId { get; set; }
		[DataMember()]
		public string EndToEndId { get; set; }
		/// <summary>
		/// Nullable bool gives three states, so null means no value was set, distinct from false.
		/// </summary>
		[DataMember()]
		public Nullable<bool> IsDebit { get; set; }
		[DataMember()]
		public Nullable<bool> IsReversal { get; set; }
		[DataMember()]
		public string MandateId { get; set; }
		[DataMember()]
		public string OwnerRef { get; set; }
		[DataMember()]
		public string SupplementaryDetails { get; set; }
		[DataMember()]
		public string UltimateOriginatorName { get; set; }
		[DataMember()]
		public string UltimatePayeePayerName { get; set; }

		#endregion

		#region Navigation properties

		/// <summary>
		/// Browsable(false) hides this navigation from property grids and designers; virtual lets a
		/// framework override the getter and setter.
		/// </summary>
		[DataMember()]
		[Browsable(false)]
		public virtual Dokumente Beleg { get; set; }
		[DataMember()]
		[Browsable(false)]
		public virtual Bankverbindungen Bankverbindung { get; set; }
		/// <summary>
		/// Unlike the two navigations above, this list has no Browsable(false), so designers still
		/// show it.
		/// </summary>
		[DataMember()]
		public virtual List<Priletra.life.data.EntityClasses.RechnungenZahlungen> RechnungenZahlungen { get; set; }

		#endregion
	}
}
