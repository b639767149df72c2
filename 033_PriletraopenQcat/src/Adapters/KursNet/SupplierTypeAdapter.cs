/*
 * Builds the openQcat typeSUPPLIER element from a SupplierModel, reading the client's addresses,
 * bank details, organisation form and contacts. Banking, the address and each contact are handed
 * to BankingTypeAdapater, AddressTypeAdapter and ContactTypeAdapter. Identifiers, name, keywords
 * and the info URL are set directly. No state is kept, so each call returns a new object.
 */
using System.Linq;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.openQcat.Enumerations;
using Priletra.openQcat.Models;
using Priletra.openQcat.Models.V1_1;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;

namespace Priletra.openQcat.Adapters.KursNet
{
    internal class SupplierTypeAdapter
    {
        #region Internal Methods

        internal static typeSUPPLIER Adapt(SupplierModel Supplier)
        {
            // Single throws InvalidOperationException when no address has
            // IstKorrespondenzanschrift set, or when more than one has. The client must therefore
            // have exactly one correspondence address before adapting.
            FirmenAdressen address = Supplier.Client.Adressen.Single(x => x.IstKorrespondenzanschrift);

            var supplier = new typeSUPPLIER();

            supplier.SUPPLIER_ID = new typeSUPPLIER_ID[] {
                new typeSUPPLIER_ID{
                    type = typeSUPPLIER_IDType.supplier_specific,
                    Value = Supplier.SupplierId
                }
            };

            supplier.SUPPLIER_NAME = Supplier.Client.ToName(NameType.NameFormat.DirectMailNameForAdultsCompany);

            // A null BildungOrganisationsform becomes 0, so type is "0" and the description is
            // taken for Organisationsform.keineAngabe. A stored 2 gives type "2" with the
            // description of PrivateBildungseinrichtung.
            supplier.EXTENDED_INFO = new typeSUPPLIEREXTENDED_INFO
            {
                INSTITUTION_NUMBER = Supplier.InsituationNo.TrimString(8),
                STANDARD_COMPANY_NUMBER = Supplier.CompanyNo,
                ORGANIZATIONAL_FORM = new typeSUPPLIEREXTENDED_INFOORGANIZATIONAL_FORM
                {
                    type = ((int)Supplier.Client.BildungOrganisationsform.GetValueOrDefault()).ToString(),
                    Value = EnumHelper<Organisationsform>.GetDescription((Organisationsform)Supplier.Client.BildungOrganisationsform.GetValueOrDefault())
                },
                BANKING = BankingTypeAdapater.Adapt(Supplier.Client.Bankverbindungen),
                input_type = "2"
            };

            supplier.KEYWORD = Supplier.Keywords;

            // A null, empty or whitespace InfoUrl leaves MIME_INFO null rather than emitting an
            // empty MIME element.
            supplier.MIME_INFO = string.IsNullOrWhiteSpace(Supplier.InfoUrl) ? null : new typeMIME_INFOMIME_ELEMENT[] {
                new typeMIME_INFOMIME_ELEMENT
                {
                    MIME_SOURCE = Supplier.InfoUrl
                }
            };

            supplier.ADDRESS = AddressTypeAdapter.Adapt(address);

            // Each key/value pair of Contacts becomes one CONTACT entry, kept in the collection's
            // enumeration order.
            supplier.CONTACT = Supplier.Contacts.Select(x => ContactTypeAdapter.Adapt(x.Key, x.Value)).ToArray();

            return supplier;
        }

        #endregion Internal Methods
    }
}
