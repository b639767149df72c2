/*
 * Copies address fields from an IAdresse onto one of three target record types, writing into the
 * passed object and returning that same instance. The subadmin overload puts placeholder text in
 * blank fields and requires an e-mail address. The other two overloads pass null values through as
 * null.
 */
using System;
using Priletra.renvaren.Data.Stammdaten;
using Priletra.renvaren.Data.Subadmin;
using Priletra.renvaren.Data.Teilnehmer;
using Priletra.renvaren.AdapterModels;

namespace Priletra.renvaren.Adapters
{
    /// <summary>
    /// Child for Subadmin and Renvaren Adapter for Adresse like Berater
    /// </summary>
    internal class AddressAdapter
    {
        /// <summary>
        /// Adapte einen IAdresse Typ auf den PISARenvarensubadmin Typ
        /// </summary>
        /// <param name="Berater"></param>
        /// <param name="Address"></param>
        /// <returns></returns>
        internal static PISARenvarensubadmin Adapt(PISARenvarensubadmin Berater, IAdresse Address)
        {
            // A value counts as blank when it is null, empty or whitespace only; blank values get
            // the placeholder and are not passed to TrimString.
            Berater.STRASSE = string.IsNullOrWhiteSpace(Address.Strasse) ? "Keine Angabe" : Address.Strasse.TrimString(255);
            Berater.PLZ = string.IsNullOrWhiteSpace(Address.Plz) ? "K/A" : Address.Plz.TrimString(5);
            Berater.ORT = string.IsNullOrWhiteSpace(Address.Ort) ? "Keine Angabe" : Address.Ort.TrimString(255);
            Berater.TELEFON = string.IsNullOrWhiteSpace(Address.Telefon) ? "Keine Angabe" : Address.Telefon.TrimString(255);

            // Street, postcode, city and phone are already written when this throws, so the
            // caller's object is left partly updated.
            if (string.IsNullOrWhiteSpace(Address.EMail))
                throw new Exception("Fehlende E-Mail Adresse beim Mitarbeiter!");

            Berater.EMAIL = Address.EMail.TrimString(255);

            return Berater;
        }

        /// <summary>
        /// Adapte einen IAdresse Typ auf den Renvarenstammdaten Typ
        /// </summary>
        /// <param name="Teilnehmer"></param>
        /// <param name="Address"></param>
        /// <returns></returns>
        internal static renvarenstammdaten Adapt(renvarenstammdaten Teilnehmer, IAdresse Address)
        {
            Teilnehmer.STRASSE = Address.Strasse?.TrimString(255);
            Teilnehmer.PLZ = Address.Plz?.TrimString(255);
            Teilnehmer.ORT = Address.Ort?.TrimString(255);
            Teilnehmer.TELEFON = Address.Telefon?.TrimString(255);
            // Unlike the other fields, a null e-mail becomes an empty string rather than null.
            Teilnehmer.EMAIL = Address.EMail?.TrimString(255) ?? "";
            Teilnehmer.FAX = Address.Telefax?.TrimString(255);

            return Teilnehmer;
        }
        /// <summary>
        /// Only street, postcode and city are copied; phone, e-mail and fax on the target are left
        /// untouched.
        /// </summary>
        internal static PISARenvarenteilnehmer Adapt(PISARenvarenteilnehmer Bewerber, IAdresse Address)
        {
            Bewerber.STRASSE = Address.Strasse?.TrimString(255);
            // The postcode limit here is 5, as in the subadmin overload, while the
            // renvarenstammdaten overload uses 255.
            Bewerber.PLZ = Address.Plz?.TrimString(5);
            Bewerber.ORT = Address.Ort?.TrimString(255);

            return Bewerber;
        }
    }

}
