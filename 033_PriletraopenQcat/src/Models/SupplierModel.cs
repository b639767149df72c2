using System.Collections.Generic;
using Priletra.life.data.EntityClasses;
using Priletra.openQcat.Enumerations;

namespace Priletra.openQcat.Models {
    /// <summary>
    /// The course supplier of a KURSNET catalogue: the client (Mandant) with its KURSNET reference
    /// numbers, its information URL and the contacts with their roles.
    /// </summary>
    public class SupplierModel {
        public SupplierModel(Mandanten Client, string SupplierId, string InsituationNo, string CompanyNo, string InfoUrl, Dictionary<PersonenBase, AnsprechpartnerRollen> Contacts, KursnetAgreement Agreement = null) {
            this.Client = Client;
            this.SupplierId = SupplierId;
            this.InsituationNo = InsituationNo;
            this.CompanyNo = CompanyNo;
            this.InfoUrl = InfoUrl;
            this.Contacts = Contacts;
            this.Agreement = Agreement;
        }

        public Mandanten Client { get; }
        public string SupplierId { get; }
        public string InsituationNo { get; }
        public string CompanyNo { get; }
        public string InfoUrl { get; }
        public string[] Keywords { get; set; }
        public Dictionary<PersonenBase, AnsprechpartnerRollen> Contacts { get; }
        /// <summary>The account's consents, sent in the catalogue header.</summary>
        public KursnetAgreement Agreement { get; }
    }
}
