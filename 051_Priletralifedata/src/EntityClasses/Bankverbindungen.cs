/*
 * Describes a bank account owned by a company or a person, with account data, a usage type, a
 * validity period and Eigenschaften text. It also stores online-sync state: sync time, last
 * balance and its date, currency, and last statement number and year. Its transaction lists
 * separate the rows where it is the debtor account from those where it is the creditor account. It
 * is also listed for import under fixed name and category strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
	[Serializable]    
	[DataContract(IsReference=true)]
    public class Bankverbindungen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, IImportable
    {
        [NotMapped]
        public string ImportName { get { return "Bankverbindungen"; } }
        [NotMapped]
        public string ImportCategory { get { return "Allgemein"; } }

        public Bankverbindungen()
        {
			// All three collections start empty so new instances never expose null.
			BankingaufträgeDebitoren = new List<Banktransaktionen>();
			BankingaufträgeKreditoren = new List<Banktransaktionen>();
			Umsätze = new List<BankverbindungenUmsätze>();
		}

		[DataMember()]
		[Key()]
		public int ID { get; set; }

		[DataMember()]
		public string Bezeichnung { get; set; }

		/// <summary>
		/// FirmaID and PersonID are both nullable, and nothing here requires exactly one of them to
		/// be set.
		/// </summary>
		[DataMember()]
		public int? FirmaID { get; set; }

		[DataMember()]
		public TechDatenType TechDaten { get; set; }

		[DataMember()]
		public int? PersonID { get; set; }

		[DataMember()]
		public BankkontoType Konto { get; set; }

		[DataMember()]
		public int? NutzungsartID { get; set; }

		/// <summary>
		/// The online-sync fields are all nullable and remain null until a sync stores values.
		/// </summary>
		[DataMember()]
		public bool IsOnlineKonto { get; set; }

		[DataMember()]
		public DateTime? LastOnlineSync { get; set; }

		[DataMember()]
		public decimal? LastSaldo { get; set; }

		[DataMember()]
		public DateTime? LastSaldoDate { get; set; }

		[DataMember()]
		public string Currency { get; set; }

		/// <summary>
		/// The statement number and year are kept as a pair.
		/// </summary>
		[DataMember()]
		public int? LastStatementNo { get; set; }

		[DataMember()]
		public int? LastStatementYear { get; set; }

		[DataMember()]
		public ZeitraumType Gültigkeit { get; set; }

		[DataMember()]
		public string Eigenschaften { get; set; }

		[Browsable(false)]
		[DataMember()]
		public virtual FirmenBase Firma { get; set; }

		[Browsable(false)]
		[DataMember()]
		public virtual PersonenBase Person { get; set; }

		/// <summary>
		/// Transactions whose DebitorBankverbindungID points here. The next list holds those whose
		/// KreditorBankverbindungID does.
		/// </summary>
		[DataMember()]
		public virtual List<Banktransaktionen> BankingaufträgeDebitoren { get; set; }

		[DataMember()]
		public virtual List<Banktransaktionen> BankingaufträgeKreditoren { get; set; }

		[DataMember()]
		public virtual List<BankverbindungenUmsätze> Umsätze { get; set; }
    }
}
