/*
 * Registers a participant with a course provider in the initial procedure by sending this object's
 * data to a versioned web service and translating the reply. The three serialized properties hold
 * the participant identification, the personal data and the registration details. Send reads the
 * major.minor part of the configured interface version and hands off to one of three
 * near-identical methods. Each of these casts the shared Client to its version's generated client,
 * copies the properties and the inherited transaction control into that version's request types,
 * calls teilnehmerAnmelden and maps the reply into the version-independent output message. Any
 * failure along the way ends in the catch block of Send, which then returns null.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;
using Service11 = Priletra.bamf.AnmeldungBeimTraegerErstverfahrenService11;
using Service20 = Priletra.bamf.AnmeldungBeimTraegerErstverfahrenService20;
using Service23 = Priletra.bamf.AnmeldungBeimTraegerErstverfahrenService23;

namespace Priletra.bamf.InputMessages
{
    [MessageDescription("Anmeldung beim Träger im Erstverfahren", BamfDatentypen.AnmeldungErstverfahren)]
    public class AnmeldungBeimTrägerErstverfahren : InputMessageBase
    {
        /// <summary>
        /// Backing field for teilnehmer; each Send_xx reads it without a null check, so it must be
        /// set before Send is called.
        /// </summary>
        private Data.TeilnehmerIdentifikation teilnehmerField;
        /// <summary>
        /// Backing field for teilnehmerdaten; it is required like teilnehmer, while the addresses
        /// and nationalities inside it may be null.
        /// </summary>
        private Data.Personendaten teilnehmerdatenField;
        /// <summary>
        /// Backing field for anmeldedaten; it and its traeger must be non-null before Send, whereas
        /// einstufungstestdaten is optional.
        /// </summary>
        private Data.TrägeranmeldungErstverfahren anmeldedatenField;
        /// <summary>
        /// Relative path of this message's service endpoint, handed to the base class through the
        /// override; the trailing slash is part of the value.
        /// </summary>
        public override string EndpointAddress => "AnmeldungBeimTraegerErstverfahren/";

        ///<inheritdoc/>
        public AnmeldungBeimTrägerErstverfahren() { }
        ///<inheritdoc/>
        public AnmeldungBeimTrägerErstverfahren(bool UseTestEnvironment, string Username, string Password)
            : base(UseTestEnvironment, Username, Password) { }

        /// <summary>
        /// The Order values fix the element sequence as teilnehmer, teilnehmerdaten, anmeldedaten
        /// whenever XmlSerializer writes this object.
        /// </summary>
        [XmlElement(Order = 1)]
        public Data.TeilnehmerIdentifikation teilnehmer
        {
            get { return teilnehmerField; }
            set { teilnehmerField = value; }
        }

        [XmlElement(Order = 2)]
        public Data.Personendaten teilnehmerdaten
        {
            get { return teilnehmerdatenField; }
            set { teilnehmerdatenField = value; }
        }

        /// <summary>
        /// Order 3 places the registration details after both participant elements.
        /// </summary>
        [XmlElement(Order = 3)]
        public Data.TrägeranmeldungErstverfahren anmeldedaten
        {
            get { return anmeldedatenField; }
            set { anmeldedatenField = value; }
        }

        ///<inheritdoc/>
        public override OutputMessages.OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            // Every exception lands in the catch block below: the version errors thrown here, an
            // invalid Client cast and a failing service call alike.
            try
            {
                // Only major and minor are compared, so a configured version such as 2.3.4 formats
                // as "2.3" and goes to Send_23.
                switch (Version.Version.ToString(2))
                {
                    // Version 1.0 is recognized but refused; the exception is caught below like
                    // any other, so the caller just gets null.
                    case "1.0":
                        throw new Exception("This version is obsolete.");
                    case "1.1":
                        return Send_11(out InputMessage, out OriginalOutputMessage);
                    case "2.0":
                        return Send_20(out InputMessage, out OriginalOutputMessage); ;
                    case "2.3":
                        return Send_23(out InputMessage, out OriginalOutputMessage);
                }
                // Reached for any major.minor without a case, for example "2.1" or "3.0"; through
                // the catch this also results in null.
                throw new Exception($"Version {Version.Version.ToString(2)} is not implemented.");
            }
            catch (Exception ex)
            {
                // Error handling is left to Helper. The out parameters must still be assigned
                // before the method can return.
                Helper.HandleWebRequestException(ex);
                // Cleared even when a Send_xx had already stored its built request, so both outs
                // are null whenever the return value is null.
                InputMessage = null;
                OriginalOutputMessage = null;
                // A null return is the only failure signal Send gives, so callers must check it
                // before reading the output.
                return null;
            }
        }
        /// <summary>
        /// Builds the 1.1 request, calls the service and maps the answer. Unlike 2.0 and 2.3, this
        /// request carries no hersteller, produkt or version.
        /// </summary>
        private OutputMessages.AnmeldungBeimTrägerErstverfahren Send_11(out object InputMessage, out object OriginalOutputMessage)
        {
            // Client must have been created as the 1.1 client; any other client type makes the
            // cast throw InvalidCastException, which Send catches.
            var ep = (Service11.AnmeldungBeimTraegerErstverfahrenClient)Client;
            // Transaction control comes from the inherited Transaktionssteuerung. Each optional
            // flag travels with its Specified partner, which XmlSerializer uses to decide whether
            // to write that element at all, so a false partner drops the value even if it is set.
            var x = new Service11.AnmeldungBeimTraegerErstverfahrenInputMessage
            {
                transaktionssteuerung = new Service11.Transaktionssteuerung
                {
                    benutzer = Transaktionssteuerung.Benutzer,
                    fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
                    mandant = Transaktionssteuerung.Mandant,
                    nurSynchron = Transaktionssteuerung.NurSynchron,
                    nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
                    nurValidieren = Transaktionssteuerung.NurValidieren,
                    nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified
                },
                anmeldedaten = new Service11.TraegeranmeldungErstverfahren
                {
                    anmeldedatum = anmeldedaten.anmeldedatum,
                    anzahlSchuljahre = anmeldedaten.anzahlSchuljahre,
                    anzahlSchuljahreSpecified = anmeldedaten.anzahlSchuljahreSpecified,
                    bildungsstand = anmeldedaten.bildungsstand,
                    einstufungstestZentralisiert = anmeldedaten.einstufungstestZentralisiert
                }
            };
            // Placement test data is optional; when it is absent, the request leaves
            // einstufungstestdaten unset.
            if (anmeldedaten.einstufungstestdaten != null)
            {
                x.anmeldedaten.einstufungstestdaten = new Service11.Einstufungstest
                {
                    empfohleneKursart = anmeldedaten.einstufungstestdaten.empfohleneKursart,
                    empfohlenerKursabschnitt = anmeldedaten.einstufungstestdaten.empfohlenerKursabschnitt,
                    testdatum = anmeldedaten.einstufungstestdaten.testdatum
                };
                // The test's provider is optional as well, and only its kennung is copied.
                if (anmeldedaten.einstufungstestdaten.traeger != null)
                {
                    x.anmeldedaten.einstufungstestdaten.traeger = new Service11.KurstraegerIdentifikation
                    {
                        kennung = anmeldedaten.einstufungstestdaten.traeger.kennung
                    };
                }
            }
            // These assignments do not depend on the branch above; they would give the same
            // request if placed in the initializer.
            x.anmeldedaten.einstufungstestVerzichtbar = anmeldedaten.einstufungstestVerzichtbar;
            x.anmeldedaten.schreibkundigkeit = anmeldedaten.schreibkundigkeit;
            // anmeldedaten.traeger is read without a check, so a registration without a provider
            // raises an exception and Send returns null.
            x.anmeldedaten.traeger = new Service11.KurstraegerIdentifikation
            {
                kennung = anmeldedaten.traeger.kennung
            };
            // The participant is identified in the request only by Aktenzeichen and Geburtsdatum.
            x.teilnehmer = new Service11.TeilnehmerIdentifikation
            {
                aktenzeichen = teilnehmer.Aktenzeichen,
                geburtsdatum = teilnehmer.Geburtsdatum
            };
            // Core personal data is copied unconditionally; the nested address and nationality
            // objects are added below only when present.
            x.teilnehmerdaten = new Service11.Personendaten
            {
                familienname = teilnehmerdaten.familienname,
                vorname = teilnehmerdaten.vorname,
                geburtsdatum = teilnehmerdaten.geburtsdatum,
                geburtsort = teilnehmerdaten.geburtsort,
                geschlecht = teilnehmerdaten.geschlecht
            };
            // The postal address is optional. Its staat is copied only as code when set, so an
            // address without a country is sent with staat unset.
            if (teilnehmerdaten.postadresse != null)
            {
                x.teilnehmerdaten.postadresse = new Service11.Adresse
                {
                    adresszusatz = teilnehmerdaten.postadresse.adresszusatz,
                    bundesland = teilnehmerdaten.postadresse.bundesland,
                    careOf = teilnehmerdaten.postadresse.careOf,
                    hausnummer = teilnehmerdaten.postadresse.hausnummer,
                    ort = teilnehmerdaten.postadresse.ort,
                    plz = teilnehmerdaten.postadresse.plz,
                    postfach = teilnehmerdaten.postadresse.postfach,
                    strasse = teilnehmerdaten.postadresse.strasse
                };
                if (teilnehmerdaten.postadresse.staat != null)
                {
                    x.teilnehmerdaten.postadresse.staat = new Service11.Staat
                    {
                        code = teilnehmerdaten.postadresse.staat.code
                    };
                }
            }
            if (teilnehmerdaten.staatsangehoerigkeit != null)
            {
                // Nationalities map one to one. Inside the lambda, x is each source Staat and not
                // the request x. An empty list becomes an empty array, while null leaves the field
                // unset.
                x.teilnehmerdaten.staatsangehoerigkeit = teilnehmerdaten.staatsangehoerigkeit.Select(x => new Service11.Staat { code = x.code }).ToArray();
            }
            // The residential address follows the same optional pattern as the postal address,
            // including its staat.
            if (teilnehmerdaten.wohnadresse != null)
            {
                x.teilnehmerdaten.wohnadresse = new Service11.Adresse()
                {
                    adresszusatz = teilnehmerdaten.wohnadresse.adresszusatz,
                    bundesland = teilnehmerdaten.wohnadresse.bundesland,
                    careOf = teilnehmerdaten.wohnadresse.careOf,
                    hausnummer = teilnehmerdaten.wohnadresse.hausnummer,
                    ort = teilnehmerdaten.wohnadresse.ort,
                    plz = teilnehmerdaten.wohnadresse.plz,
                    postfach = teilnehmerdaten.wohnadresse.postfach,
                    strasse = teilnehmerdaten.wohnadresse.strasse
                };
                if (teilnehmerdaten.wohnadresse.staat != null)
                {
                    x.teilnehmerdaten.wohnadresse.staat = new Service11.Staat
                    {
                        code = teilnehmerdaten.wohnadresse.staat.code
                    };
                }
            }
            // Stored before the call so callers can inspect the exact request sent; if the call
            // throws, Send replaces it with null.
            InputMessage = x;
            // The blocking service call; faults and communication errors propagate to the catch
            // block in Send.
            var y = ep.teilnehmerAnmelden(x);
            var o = new OutputMessages.AnmeldungBeimTrägerErstverfahren();
            // The raw version-specific reply is exposed next to the mapped result.
            OriginalOutputMessage = y;
            // bamfAktenzeichen is copied as is, including null.
            o.bamfAktenzeichen = y.bamfAktenzeichen;
            // Transaction data and its messages are optional in the reply. Each level is mapped
            // only when present and otherwise stays null in the output.
            if (y.transaktionsdaten != null)
            {
                o.transaktionsdaten = new Transaktionsdaten() { kennung = y.transaktionsdaten.kennung };
                if (y.transaktionsdaten.meldung != null)
                {
                    // Each Meldung keeps kennung, beschreibung, meldung and sequenz, in the order
                    // of the reply array.
                    o.transaktionsdaten.meldung = y.transaktionsdaten.meldung.Select(x => new Meldung() { kennung = x.kennung, beschreibung = x.beschreibung, meldung = x.meldung, sequenz = x.sequenz }).ToArray();
                }
            }
            return o;
        }
        /// <summary>
        /// Same mapping as Send_11, but against the 2.0 types; the only addition is the product
        /// identification in the transaction control.
        /// </summary>
        private OutputMessages.AnmeldungBeimTrägerErstverfahren Send_20(out object InputMessage, out object OriginalOutputMessage)
        {
            // Requires the 2.0 client; a client of another version makes the cast throw, and Send
            // returns null.
            var ep = (Service20.AnmeldungBeimTraegerErstverfahrenClient)Client;
            // hersteller, produkt and version come from StaticData rather than from this instance,
            // so every 2.0 request carries the same values.
            var x = new Service20.AnmeldungBeimTraegerErstverfahrenInputMessage
            {
                transaktionssteuerung = new Service20.Transaktionssteuerung
                {
                    benutzer = Transaktionssteuerung.Benutzer,
                    fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
                    mandant = Transaktionssteuerung.Mandant,
                    nurSynchron = Transaktionssteuerung.NurSynchron,
                    nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
                    nurValidieren = Transaktionssteuerung.NurValidieren,
                    nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified,
                    hersteller = StaticData.Producer,
                    produkt = StaticData.Product,
                    version = StaticData.ProductVersion
                },
                anmeldedaten = new Service20.TraegeranmeldungErstverfahren
                {
                    anmeldedatum = anmeldedaten.anmeldedatum,
                    anzahlSchuljahre = anmeldedaten.anzahlSchuljahre,
                    anzahlSchuljahreSpecified = anmeldedaten.anzahlSchuljahreSpecified,
                    bildungsstand = anmeldedaten.bildungsstand,
                    einstufungstestZentralisiert = anmeldedaten.einstufungstestZentralisiert
                }
            };
            // Optional test data, handled exactly as in Send_11.
            if (anmeldedaten.einstufungstestdaten != null)
            {
                x.anmeldedaten.einstufungstestdaten = new Service20.Einstufungstest
                {
                    empfohleneKursart = anmeldedaten.einstufungstestdaten.empfohleneKursart,
                    empfohlenerKursabschnitt = anmeldedaten.einstufungstestdaten.empfohlenerKursabschnitt,
                    testdatum = anmeldedaten.einstufungstestdaten.testdatum
                };
                if (anmeldedaten.einstufungstestdaten.traeger != null)
                {
                    x.anmeldedaten.einstufungstestdaten.traeger = new Service20.KurstraegerIdentifikation
                    {
                        kennung = anmeldedaten.einstufungstestdaten.traeger.kennung
                    };
                }
            }
            x.anmeldedaten.einstufungstestVerzichtbar = anmeldedaten.einstufungstestVerzichtbar;
            x.anmeldedaten.schreibkundigkeit = anmeldedaten.schreibkundigkeit;
            // Required provider, read without a check just as in the 1.1 request.
            x.anmeldedaten.traeger = new Service20.KurstraegerIdentifikation
            {
                kennung = anmeldedaten.traeger.kennung
            };
            x.teilnehmer = new Service20.TeilnehmerIdentifikation
            {
                aktenzeichen = teilnehmer.Aktenzeichen,
                geburtsdatum = teilnehmer.Geburtsdatum
            };
            x.teilnehmerdaten = new Service20.Personendaten
            {
                familienname = teilnehmerdaten.familienname,
                vorname = teilnehmerdaten.vorname,
                geburtsdatum = teilnehmerdaten.geburtsdatum,
                geburtsort = teilnehmerdaten.geburtsort,
                geschlecht = teilnehmerdaten.geschlecht
            };
            // Optional postal address; a null staat leaves the country unset.
            if (teilnehmerdaten.postadresse != null)
            {
                x.teilnehmerdaten.postadresse = new Service20.Adresse
                {
                    adresszusatz = teilnehmerdaten.postadresse.adresszusatz,
                    bundesland = teilnehmerdaten.postadresse.bundesland,
                    careOf = teilnehmerdaten.postadresse.careOf,
                    hausnummer = teilnehmerdaten.postadresse.hausnummer,
                    ort = teilnehmerdaten.postadresse.ort,
                    plz = teilnehmerdaten.postadresse.plz,
                    postfach = teilnehmerdaten.postadresse.postfach,
                    strasse = teilnehmerdaten.postadresse.strasse
                };
                if (teilnehmerdaten.postadresse.staat != null)
                {
                    x.teilnehmerdaten.postadresse.staat = new Service20.Staat
                    {
                        code = teilnehmerdaten.postadresse.staat.code
                    };
                }
            }
            if (teilnehmerdaten.staatsangehoerigkeit != null)
            {
                // Inside the lambda, x is the source Staat; null input leaves the field unset.
                x.teilnehmerdaten.staatsangehoerigkeit = teilnehmerdaten.staatsangehoerigkeit.Select(x => new Service20.Staat { code = x.code }).ToArray();
            }
            if (teilnehmerdaten.wohnadresse != null)
            {
                x.teilnehmerdaten.wohnadresse = new Service20.Adresse()
                {
                    adresszusatz = teilnehmerdaten.wohnadresse.adresszusatz,
                    bundesland = teilnehmerdaten.wohnadresse.bundesland,
                    careOf = teilnehmerdaten.wohnadresse.careOf,
                    hausnummer = teilnehmerdaten.wohnadresse.hausnummer,
                    ort = teilnehmerdaten.wohnadresse.ort,
                    plz = teilnehmerdaten.wohnadresse.plz,
                    postfach = teilnehmerdaten.wohnadresse.postfach,
                    strasse = teilnehmerdaten.wohnadresse.strasse
                };
                if (teilnehmerdaten.wohnadresse.staat != null)
                {
                    x.teilnehmerdaten.wohnadresse.staat = new Service20.Staat
                    {
                        code = teilnehmerdaten.wohnadresse.staat.code
                    };
                }
            }
            // Assigned before the call; on failure Send overwrites it with null.
            InputMessage = x;
            var y = ep.teilnehmerAnmelden(x);
            OriginalOutputMessage = y;
            // Here the output is built after storing the raw reply, whereas Send_11 builds it
            // before; both orders give the same result.
            var o = new OutputMessages.AnmeldungBeimTrägerErstverfahren() { bamfAktenzeichen = y.bamfAktenzeichen };
            // Optional transaction data is mapped level by level, exactly as for 1.1.
            if (y.transaktionsdaten != null)
            {
                o.transaktionsdaten = new Transaktionsdaten() { kennung = y.transaktionsdaten.kennung };
                if (y.transaktionsdaten.meldung != null)
                {
                    o.transaktionsdaten.meldung = y.transaktionsdaten.meldung.Select(x => new Meldung() { kennung = x.kennung, beschreibung = x.beschreibung, meldung = x.meldung, sequenz = x.sequenz }).ToArray();
                }
            }
            return o;
        }
        /// <summary>
        /// Extends the 2.0 mapping with the KiBe and participation-restriction fields of the
        /// registration.
        /// </summary>
        private OutputMessages.AnmeldungBeimTrägerErstverfahren Send_23(out object InputMessage, out object OriginalOutputMessage)
        {
            // Requires the 2.3 client; a mismatched client type throws InvalidCastException, which
            // Send catches.
            var ep = (Service23.AnmeldungBeimTraegerErstverfahrenClient)Client;
            // angabeKiBe and angabeEinschraenkung travel with their Specified flags.
            // teilnahmeEinschraenkung uses ?., so a null list stays null, and each entry keeps
            // only wochentag and zeitlicheEinschraenkung.
            var x = new Service23.AnmeldungBeimTraegerErstverfahrenInputMessage
            {
                transaktionssteuerung = new Service23.Transaktionssteuerung
                {
                    benutzer = Transaktionssteuerung.Benutzer,
                    fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
                    mandant = Transaktionssteuerung.Mandant,
                    nurSynchron = Transaktionssteuerung.NurSynchron,
                    nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
                    nurValidieren = Transaktionssteuerung.NurValidieren,
                    nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified,
                    hersteller = StaticData.Producer,
                    produkt = StaticData.Product,
                    version = StaticData.ProductVersion
                },
                anmeldedaten = new Service23.TraegeranmeldungErstverfahren
                {
                    anmeldedatum = anmeldedaten.anmeldedatum,
                    anzahlSchuljahre = anmeldedaten.anzahlSchuljahre,
                    anzahlSchuljahreSpecified = anmeldedaten.anzahlSchuljahreSpecified,
                    bildungsstand = anmeldedaten.bildungsstand,
                    einstufungstestZentralisiert = anmeldedaten.einstufungstestZentralisiert,
                    angabeKiBe = anmeldedaten.angabeKiBe,
                    angabeKiBeSpecified = anmeldedaten.angabeKiBeSpecified,
                    angabeEinschraenkung = anmeldedaten.angabeEinschraenkung,
                    angabeEinschraenkungSpecified = anmeldedaten.angabeEinschraenkungSpecified,
                    teilnahmeEinschraenkung = anmeldedaten.teilnahmeEinschraenkung?.Select(x => new Service23.TeilnahmeEinschraenkung { wochentag = x.wochentag, zeitlicheEinschraenkung = x.zeitlicheEinschraenkung }).ToArray()
                }
            };
            // Optional placement test, with an optional provider, as in the older versions.
            if (anmeldedaten.einstufungstestdaten != null)
            {
                x.anmeldedaten.einstufungstestdaten = new Service23.Einstufungstest
                {
                    empfohleneKursart = anmeldedaten.einstufungstestdaten.empfohleneKursart,
                    empfohlenerKursabschnitt = anmeldedaten.einstufungstestdaten.empfohlenerKursabschnitt,
                    testdatum = anmeldedaten.einstufungstestdaten.testdatum
                };
                if (anmeldedaten.einstufungstestdaten.traeger != null)
                {
                    x.anmeldedaten.einstufungstestdaten.traeger = new Service23.KurstraegerIdentifikation
                    {
                        kennung = anmeldedaten.einstufungstestdaten.traeger.kennung
                    };
                }
            }
            x.anmeldedaten.einstufungstestVerzichtbar = anmeldedaten.einstufungstestVerzichtbar;
            x.anmeldedaten.schreibkundigkeit = anmeldedaten.schreibkundigkeit;
            // As in 1.1 and 2.0, a null anmeldedaten.traeger raises an exception here, and Send
            // returns null.
            x.anmeldedaten.traeger = new Service23.KurstraegerIdentifikation
            {
                kennung = anmeldedaten.traeger.kennung
            };
            x.teilnehmer = new Service23.TeilnehmerIdentifikation
            {
                aktenzeichen = teilnehmer.Aktenzeichen,
                geburtsdatum = teilnehmer.Geburtsdatum
            };
            // Personal data is copied the same way as for 2.0; nested objects follow only when
            // present.
            x.teilnehmerdaten = new Service23.Personendaten
            {
                familienname = teilnehmerdaten.familienname,
                vorname = teilnehmerdaten.vorname,
                geburtsdatum = teilnehmerdaten.geburtsdatum,
                geburtsort = teilnehmerdaten.geburtsort,
                geschlecht = teilnehmerdaten.geschlecht
            };
            if (teilnehmerdaten.postadresse != null)
            {
                x.teilnehmerdaten.postadresse = new Service23.Adresse
                {
                    adresszusatz = teilnehmerdaten.postadresse.adresszusatz,
                    bundesland = teilnehmerdaten.postadresse.bundesland,
                    careOf = teilnehmerdaten.postadresse.careOf,
                    hausnummer = teilnehmerdaten.postadresse.hausnummer,
                    ort = teilnehmerdaten.postadresse.ort,
                    plz = teilnehmerdaten.postadresse.plz,
                    postfach = teilnehmerdaten.postadresse.postfach,
                    strasse = teilnehmerdaten.postadresse.strasse
                };
                if (teilnehmerdaten.postadresse.staat != null)
                {
                    x.teilnehmerdaten.postadresse.staat = new Service23.Staat
                    {
                        code = teilnehmerdaten.postadresse.staat.code
                    };
                }
            }
            if (teilnehmerdaten.staatsangehoerigkeit != null)
            {
                // One request Staat per source entry; null leaves the field unset.
                x.teilnehmerdaten.staatsangehoerigkeit = teilnehmerdaten.staatsangehoerigkeit.Select(x => new Service23.Staat { code = x.code }).ToArray();
            }
            if (teilnehmerdaten.wohnadresse != null)
            {
                x.teilnehmerdaten.wohnadresse = new Service23.Adresse()
                {
                    adresszusatz = teilnehmerdaten.wohnadresse.adresszusatz,
                    bundesland = teilnehmerdaten.wohnadresse.bundesland,
                    careOf = teilnehmerdaten.wohnadresse.careOf,
                    hausnummer = teilnehmerdaten.wohnadresse.hausnummer,
                    ort = teilnehmerdaten.wohnadresse.ort,
                    plz = teilnehmerdaten.wohnadresse.plz,
                    postfach = teilnehmerdaten.wohnadresse.postfach,
                    strasse = teilnehmerdaten.wohnadresse.strasse
                };
                if (teilnehmerdaten.wohnadresse.staat != null)
                {
                    x.teilnehmerdaten.wohnadresse.staat = new Service23.Staat
                    {
                        code = teilnehmerdaten.wohnadresse.staat.code
                    };
                }
            }
            // Stored for the caller before the call and reset by Send if anything below throws.
            InputMessage = x;
            // Same operation name as the older clients, but it takes and returns the 2.3 message
            // types.
            var y = ep.teilnehmerAnmelden(x);
            OriginalOutputMessage = y;
            var o = new OutputMessages.AnmeldungBeimTrägerErstverfahren() { bamfAktenzeichen = y.bamfAktenzeichen };
            // Reply mapping is identical across all three versions: the Aktenzeichen always,
            // transaction data and messages only when present.
            if (y.transaktionsdaten != null)
            {
                o.transaktionsdaten = new Transaktionsdaten() { kennung = y.transaktionsdaten.kennung };
                if (y.transaktionsdaten.meldung != null)
                {
                    // The messages keep their reply order, with kennung, beschreibung, meldung and
                    // sequenz per entry.
                    o.transaktionsdaten.meldung = y.transaktionsdaten.meldung.Select(x => new Meldung() { kennung = x.kennung, beschreibung = x.beschreibung, meldung = x.meldung, sequenz = x.sequenz }).ToArray();
                }
            }
            return o;
        }
    }

}
