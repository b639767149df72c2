/*
 * Builds an openQcat contact record from a person entity and a requested contact role. All
 * address, phone, fax, web and e-mail data come from the person's single correspondence address.
 * The postal address and e-mails are passed to AddressTypeAdapter and EmailsTypeAdapter, and phone
 * numbers go through Converter.NormalizePhoneNumber.
 */
using System;
using System.Linq;
using Priletra.openQcat.Models.V1_1;
using Raldero.Infrastructure;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.openQcat.Controllers;
using Priletra.openQcat.Enumerations;

namespace Priletra.openQcat.Adapters.KursNet
{
    internal class ContactTypeAdapter
    {
        /// <summary>
        /// Erzeugt aus einer VerantwortlichePerson und einer zusätzlichen Rollene-Angabe einen Ansprechpartner entsprechend des Quer-Schemas
        /// </summary>
        /// <param name="Person">Die verantwortliche Person</param>
        /// <param name="Rolle">Die gewünschte Rolle des Ansprechpartners</param>
        /// <returns>ContactType: Ansprechpartnerobjekt, Person in der gewünschten Rolle</returns>
        internal static typeCONTACT Adapt(PersonenBase Person, AnsprechpartnerRollen Rolle)
        {
            // Single throws unless exactly one address is flagged as correspondence address; both
            // zero and several such addresses fail here.
            PersonenAdressen mainAddress = Person.Adressen.Single(x => x.IstKorrespondenzanschrift);

            // For example, person ID 42 gives ID_DB "QLPERS.42". The role's type holds the enum's
            // numeric value and its Value holds the enum description. A blank title becomes null,
            // and a missing Position gives a null job title.
            typeCONTACT NewContact = new typeCONTACT
            {
                ID_DB = "QLPERS." + Person.ID,
                ADDRESS = AddressTypeAdapter.Adapt(mainAddress),
                SALUTATION = Person.Name.Anrede,
                FIRST_NAME = Person.Name.Vorname,
                LAST_NAME = Person.Name.Nachname,
                ACADEMIC_TITLE = string.IsNullOrWhiteSpace(Person.Name.Titel) ? null : Person.Name.Titel,
                CONTACT_ROLE = new typeCONTACTCONTACT_ROLE
                {
                    type = ((int)Rolle).ToString(),
                    Value = EnumHelper<AnsprechpartnerRollen>.GetDescription(Rolle),

                },
                PHONE = Converter.NormalizePhoneNumber(mainAddress.Kommunikation.Telefon1),
                MOBILE = Converter.NormalizePhoneNumber(mainAddress.Kommunikation.Mobil1),
                FAX = Converter.NormalizePhoneNumber(mainAddress.Kommunikation.Telefax),
                URL = mainAddress.Kommunikation.Homepage,
                EMAILS = EmailsTypeAdapter.Adapt(mainAddress.Kommunikation),
                JOB_TITLE = Person.Position?.Bezeichnung
            };

            return NewContact;
        }
    }
}
