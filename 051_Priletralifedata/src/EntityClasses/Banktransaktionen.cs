/*
 * Represents a bank transaction belonging to a client (Mandant), with sent and confirmed amounts,
 * remittance fields, and SEPA party, account and agent data for creditor and debtor. It keeps the
 * raw protocol and SEPA XML as byte arrays. Transactions form a parent/child tree through
 * ParentBanktransaktionID, ParentBanktransaktion and ClientBanktransaktionen. The class also
 * supplies the import metadata required by IImportable.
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
    public class Banktransaktionen : CommonEntityBase, ISupportTechDaten, IImportable, ISupportClientReference<int>, ISupportClientReference
    {
        /// <summary>
        /// Constant import name and category strings seen by import tooling.
        /// </summary>
        [NotMapped]
        public string ImportName { get { return "Banktransaktionen"; } }

        [NotMapped]
        public string ImportCategory { get { return "Finanzen"; } }

		public Banktransaktionen()
        {
			// Only the child-transaction list is initialised, so new instances expose an empty
			// list rather than null.
			ClientBanktransaktionen = new List<Banktransaktionen>();
		}

		[DataMember()]
		[Key()]
		public int ID { get; set; }

		/// <summary>
		/// Required foreign key behind Mandant.
		/// </summary>
		[DataMember()]
		public int MandantID { get; set; }

		/// <summary>
		/// Both bank-account keys are nullable, so either side may be stored only as the SEPA
		/// fields below without a linked Bankverbindungen row.
		/// </summary>
		[DataMember()]
		public int? DebitorBankverbindungID { get; set; }

		[DataMember()]
		public int? KreditorBankverbindungID { get; set; }

		[DataMember()]
		public int Auftragstyp { get; set; }

		[DataMember()]
		public int Status { get; set; }

		[DataMember()]
		public string Bezeichnung { get; set; }

		/// <summary>
		/// The amount sent and the amount confirmed are kept separately, so they can differ.
		/// </summary>
		[DataMember()]
		public AmountType BetragGesendet { get; set; }

		[DataMember()]
		public AmountType BetragBestätigt { get; set; }

		[DataMember()]
		public string VerwendungszweckSchlüssel { get; set; }

		[DataMember()]
		public string Verwendungszweck { get; set; }

		[DataMember()]
		public string Textschlüssel { get; set; }

		[DataMember()]
		public string Textschlüsselergänzung { get; set; }

		[DataMember()]
		public string Checknummer { get; set; }

		[DataMember()]
		public string MandatIdentifikation { get; set; }

		[DataMember()]
		public string TransaktionsIdentifikation { get; set; }

		[DataMember()]
		public string BankTransaktionsCode { get; set; }

		/// <summary>
		/// Creditor and debtor each carry party, account and financial-institution data in separate
		/// value types.
		/// </summary>
		[DataMember()]
		public SepaPartyIdentification Kreditor { get; set; }

		[DataMember()]
		public SepaPartyIdentification Debitor { get; set; }

		[DataMember()]
		public SepaAccount KreditorKonto { get; set; }

		[DataMember()]
		public SepaAccount DebitorKonto { get; set; }

		[DataMember()]
		public SepaFinancialInstitutionIdentification KreditorAgent { get; set; }

		[DataMember()]
		public SepaFinancialInstitutionIdentification DebitorAgent { get; set; }

		[DataMember()]
		public string EndToEndId { get; set; }

		/// <summary>
		/// Raw binary payloads stored with the row. They are nulls until set.
		/// </summary>
		[DataMember()]
		public byte[] Transaktionsprotokoll { get; set; }

		[DataMember()]
		public byte[] SepaXml { get; set; }

		[DataMember()]
		public string Bemerkungen { get; set; }

		[DataMember()]
		public TechDatenType TechDaten { get; set; }

		/// <summary>
		/// Nullable self-reference. A null value marks a top-level transaction, and the parent's
		/// ClientBanktransaktionen holds the rows pointing to it.
		/// </summary>
		[DataMember()]
		public int? ParentBanktransaktionID { get; set; }

		/// <summary>
		/// Flag stored alongside the tree links. Nothing in this class ties it to whether
		/// ClientBanktransaktionen is empty.
		/// </summary>
		[DataMember()]
		public bool IstSammler { get; set; }

		[Browsable(false)]
		[DataMember()]
		public virtual Mandanten Mandant { get; set; }

		[Browsable(false)]
		[DataMember()]
		public virtual Banktransaktionen ParentBanktransaktion { get; set; }

		[DataMember()]
		public virtual List<Banktransaktionen> ClientBanktransaktionen { get; set; }

		[Browsable(false)]
		[DataMember()]
		public virtual Bankverbindungen DebitorBankverbindung { get; set; }

		[Browsable(false)]
		[DataMember()]
		public virtual Bankverbindungen KreditorBankverbindung { get; set; }
	}
}
