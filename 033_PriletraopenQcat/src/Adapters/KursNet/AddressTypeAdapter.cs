/*
 * Turns an address entity into the catalog's typeADDRESS. It picks a display name, falling back to
 * Anzeigename, and spreads that name over up to three name fields. It copies the postal and
 * contact data, with phone numbers normalized through Converter and e-mails built by
 * EmailsTypeAdapter. A null address gives null.
 */
using System;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.openQcat.Controllers;
using Priletra.openQcat.Models.V1_1;

namespace Priletra.openQcat.Adapters.KursNet {
    class AddressTypeAdapter {
        internal static typeADDRESS Adapt(AdressenBase Adresse) {
            if(Adresse == null) return null;
            string AdressName = string.Empty;
            // Company and person addresses try the FirmaName format first. If that is blank, they
            // use the linked company's display name or the person's formatted name. Other address
            // kinds go straight to Anzeigename.
            if(Adresse is FirmenAdressen) {
                AdressName = (Adresse as FirmenAdressen).ToName(NameType.NameFormat.FirmaName);
                if(string.IsNullOrWhiteSpace(AdressName))
                    AdressName = (Adresse as FirmenAdressen).Firma?.Anzeigename;
            } else if(Adresse is PersonenAdressen) {
                AdressName = (Adresse as PersonenAdressen).ToName(NameType.NameFormat.FirmaName);
                if(string.IsNullOrWhiteSpace(AdressName))
                    AdressName = (Adresse as PersonenAdressen).Person?.ToName(NameType.NameFormat.FirmaName);
            }


            var aname = (string.IsNullOrEmpty(AdressName) ? Adresse.Anzeigename : AdressName);
            var NameParts = new string[3];
            // Names of 30 or more characters are cut into 30-character pieces, at most three. For
            // example, 70 characters give 30, 30 and 10, and 95 give three pieces of 30 with the
            // last 5 dropped. Exactly 30 fills NAME only, because the second pass finds length 0
            // and stops.
            if (aname.Length >= 30) {
                for (int i = 0; i < 3; i++) {
                    var l = Math.Min(30, aname.Length);
                    if (l == 0) break;
                    NameParts[i] = aname.Substring(0, l);
                    aname = aname.Substring(l);
                }
            } else {
                NameParts[0] = aname;
            }

            return new typeADDRESS() {
                ID_DB = "QLADR."+Adresse.ID.ToString(),
                ADDRESS_REMARKS = Adresse.Anschrift.Zustellzusatz,
                COUNTRY = Adresse.Land?.Name,
                NAME = NameParts[0],
                NAME2 = NameParts[1],
                NAME3 = NameParts[2],
                BOXNO = Adresse.Anschrift.Postfach,
                ZIPBOX = (!string.IsNullOrEmpty(Adresse.Anschrift.Postfach) ? Adresse.Anschrift.Plz : null),
                CITY = Adresse.Anschrift.Ort,
                ZIP = Adresse.Anschrift.Plz,
                STREET = Adresse.Anschrift.Strasse,
                DISTRICT = null,
                PHONE = Converter.NormalizePhoneNumber(Adresse.Kommunikation.Telefon1),
                MOBILE = Converter.NormalizePhoneNumber(Adresse.Kommunikation.Mobil1),
                FAX = Converter.NormalizePhoneNumber(Adresse.Kommunikation.Telefax),
                URL = Adresse.Kommunikation.Homepage,
                EMAILS = EmailsTypeAdapter.Adapt(Adresse.Kommunikation),
            };
        }
    }
}
