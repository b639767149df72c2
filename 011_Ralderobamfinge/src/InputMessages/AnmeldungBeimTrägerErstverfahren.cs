/*
 * Registers a participant with a course provider for the first procedure (Erstverfahren) and
 * returns the service's reply in the library's own output type. The caller first fills teilnehmer,
 * teilnehmerdaten and anmeldedaten, then calls Send. Send picks a private Send_ method from the
 * major.minor part of Version. Each Send_ method copies the same data, field by field, into the
 * generated request types for its protocol version, calls teilnehmerAnmelden on the base class's
 * Client, and maps the case number and transaction messages back. Versions 2.0 and 2.3 also send
 * producer data from StaticData, and 2.3 adds further registration fields.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using Raldero.bamf.inge.Data;
using Raldero.bamf.inge.OutputMessages;

namespace Raldero.bamf.inge.InputMessages;

/// <summary>
/// Anmeldung am Erstverfahren
/// </summary>
[MessageDescription("Anmeldung beim Träger im Erstverfahren", BamfDatentypen.AnmeldungErstverfahren)]
public class AnmeldungBeimTrägerErstverfahren : InputMessageBase
{

    /// <summary>
    /// Backing field for teilnehmer. It stays null until the setter runs, and every Send_ method
    /// reads its Aktenzeichen and Geburtsdatum with no null check.
    /// </summary>
    private TeilnehmerIdentifikation teilnehmerField;

    /// <summary>
    /// Backing field for teilnehmerdaten. It must be set before Send: name, birth data and sex are
    /// copied without a guard, and only the addresses and nationalities are optional.
    /// </summary>
    private Personendaten teilnehmerdatenField;

    /// <summary>
    /// Backing field for anmeldedaten. Its traeger member is required by every version's mapping,
    /// while einstufungstestdaten and, for 2.3, teilnahmeEinschraenkung may be null.
    /// </summary>
    private TrägeranmeldungErstverfahren anmeldedatenField;

    /// <summary>
    /// Fixed relative endpoint segment with a trailing slash. Unlike the class name, it is spelled
    /// without an umlaut.
    /// </summary>
    public override string EndpointAddress
    {
        get { return "AnmeldungBeimTraegerErstverfahren/"; }
    }

    /// <summary>
    /// The public parameterless constructor lets XmlSerializer create instances when reading this
    /// message from XML.
    /// </summary>
    public AnmeldungBeimTrägerErstverfahren() : base() { }

    /// <summary>
    /// Hands the test-environment switch and the credentials to the base class unchanged.
    /// </summary>
    public AnmeldungBeimTrägerErstverfahren(bool UseTestEnvironment, string Username, string Password) : base(UseTestEnvironment, Username, Password) { }

    /// <summary>
    /// The Order values 1 to 3 fix the element sequence as teilnehmer, teilnehmerdaten,
    /// anmeldedaten when this object is serialized to XML.
    /// </summary>
    [XmlElementAttribute(Order = 1)]
    public TeilnehmerIdentifikation teilnehmer
    {
        get
        {
            return this.teilnehmerField;
        }
        set
        {
            this.teilnehmerField = value;
        }
    }

    /// <summary>
    /// Personal data of the participant. Addresses and nationalities inside it may be null and are
    /// then left out of the request.
    /// </summary>
    [XmlElementAttribute(Order = 2)]
    public Personendaten teilnehmerdaten
    {
        get
        {
            return this.teilnehmerdatenField;
        }
        set
        {
            this.teilnehmerdatenField = value;
        }
    }

    /// <summary>
    /// Registration details. These are the fields that differ most between protocol versions, so a
    /// new field must be added to each Send_ method that should transmit it.
    /// </summary>
    [XmlElementAttribute(Order = 3)]
    public TrägeranmeldungErstverfahren anmeldedaten
    {
        get
        {
            return this.anmeldedatenField;
        }
        set
        {
            this.anmeldedatenField = value;
        }
    }


    /// <summary>
    /// Returns the mapped reply, and through the out parameters the raw request and raw response
    /// objects of the generated client. Any exception from version selection, mapping, the client
    /// cast or the service call is caught here. Such an exception goes to
    /// Helper.HandleWebRequestException, and then all three results become null, so callers must
    /// check for a null return.
    /// </summary>
    public override OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
    {
        try
        {
            // ToString(2) keeps only major and minor, so a version of 2.3.1 selects the "2.3"
            // branch. A version with fewer than two parts would make ToString(2) throw, and that
            // also lands in the catch below.
            switch (Version.Version.ToString(2))
            {
                // Version 1.0 is rejected outright rather than mapped.
                case "1.0":
                    throw new Exception("This version is obsolete.");
                case "1.1":
                    return Send_11(out InputMessage, out OriginalOutputMessage);
                case "2.0":
                    return Send_20(out InputMessage, out OriginalOutputMessage);
                case "2.3":
                    return Send_23(out InputMessage, out OriginalOutputMessage);
                // Any other major.minor, for example 2.1, throws here. The catch then turns it
                // into a null result.
                default:
                    throw new Exception("Version " + Version.Version.ToString(2) + " is not implemented.");
            }
        }
        catch (Exception ex)
        {
            // Once the handler returns, the out values written by a Send_ method before it failed
            // are overwritten, so the caller never receives a half-built request.
            Helper.HandleWebRequestException(ex);

            InputMessage = null;
            OriginalOutputMessage = null;
            return null;
        }
    }
        
    /// <summary>
    /// Maps to the 1.1 generated types. Unlike 2.0 and 2.3, it sends no hersteller, produkt or
    /// version in the transaction control block.
    /// </summary>
    private OutputMessages.AnmeldungBeimTrägerErstverfahren Send_11(out object InputMessage, out object OriginalOutputMessage)
    {
        // Client must already be the 1.1 client. A client for another version fails this cast, and
        // Send handles the resulting InvalidCastException like any other error.
        var client = (Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11.AnmeldungBeimTraegerErstverfahrenClient)Client;

        // The nested object initializer creates the request together with its transaction control
        // and the basic registration fields. The optional parts are added afterwards, once their
        // null checks pass.
        var inputMessage =
            new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11.AnmeldungBeimTraegerErstverfahrenInputMessage
            {
                //Transaktionssteuerung
                transaktionssteuerung =
                        new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11.Transaktionssteuerung
                        {
                            benutzer = Transaktionssteuerung.Benutzer,
                            fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
                            mandant = Transaktionssteuerung.Mandant,
                            nurSynchron = Transaktionssteuerung.NurSynchron,
                            nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
                            nurValidieren = Transaktionssteuerung.NurValidieren,
                            nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified,
                            
                        },

                //Anmeldedaten
                anmeldedaten =
                    new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11.TraegeranmeldungErstverfahren
                    {
                        anmeldedatum = anmeldedaten.anmeldedatum,
                        anzahlSchuljahre = anmeldedaten.anzahlSchuljahre,
                        anzahlSchuljahreSpecified = anmeldedaten.anzahlSchuljahreSpecified,
                        bildungsstand = anmeldedaten.bildungsstand,
                        einstufungstestZentralisiert = anmeldedaten.einstufungstestZentralisiert,
                    }
            };

        // The placement-test block is sent only when present. Its provider is checked separately,
        // so a test without a provider is sent with traeger left unset.
        if (anmeldedaten.einstufungstestdaten != null)
        {
            inputMessage.anmeldedaten.einstufungstestdaten =
                new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11.Einstufungstest
                {
                    empfohleneKursart = anmeldedaten.einstufungstestdaten.empfohleneKursart,
                    empfohlenerKursabschnitt = anmeldedaten.einstufungstestdaten.empfohlenerKursabschnitt,
                    testdatum = anmeldedaten.einstufungstestdaten.testdatum
                };

            // For this nested provider reference only, a null value is allowed and simply left
            // out.
            if (anmeldedaten.einstufungstestdaten.traeger != null)
            {
                inputMessage.anmeldedaten.einstufungstestdaten.traeger =
                    new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11.KurstraegerIdentifikation
                    {
                        kennung = anmeldedaten.einstufungstestdaten.traeger.kennung
                    };
            }
        }

        // These two values are assigned after the initializer but belong to the same anmeldedaten
        // object, so they are always sent.
        inputMessage.anmeldedaten.einstufungstestVerzichtbar = anmeldedaten.einstufungstestVerzichtbar;
        inputMessage.anmeldedaten.schreibkundigkeit = anmeldedaten.schreibkundigkeit;

        // There is no null check here. If anmeldedaten.traeger is missing, this line throws
        // NullReferenceException, and Send then returns null.
        inputMessage.anmeldedaten.traeger =
            new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11.KurstraegerIdentifikation
            {
                kennung = anmeldedaten.traeger.kennung
            };


        //Teilnehmerdaten
        inputMessage.teilnehmer =
            new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11.TeilnehmerIdentifikation
            {
                aktenzeichen = teilnehmer.Aktenzeichen,
                geburtsdatum = teilnehmer.Geburtsdatum
            };

        // Copies the five core personal fields directly. Optional sub-objects follow, each behind
        // its own null check.
        inputMessage.teilnehmerdaten =
            new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11.Personendaten
            {
                familienname = teilnehmerdaten.familienname,
                vorname = teilnehmerdaten.vorname,
                geburtsdatum = teilnehmerdaten.geburtsdatum,
                geburtsort = teilnehmerdaten.geburtsort,
                geschlecht = teilnehmerdaten.geschlecht
            };

        // A null postal address stays null in the request. When an address exists, its country is
        // mapped only if staat is itself non-null.
        if (teilnehmerdaten.postadresse != null)
        {
            inputMessage.teilnehmerdaten.postadresse =
                new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11.Adresse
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

            // Only the country code is carried over into a new Staat object of the 1.1 namespace.
            if (teilnehmerdaten.postadresse.staat != null)
            {
                inputMessage.teilnehmerdaten.postadresse.staat =
                    new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11.Staat
                    {
                        code = teilnehmerdaten.postadresse.staat.code
                    };
            }
        }

        // Each nationality becomes a Staat with the same code, in the same order. Two entries give
        // a two-element array, an empty list gives an empty array, and null leaves the field
        // unset.
        if (teilnehmerdaten.staatsangehoerigkeit != null)
            inputMessage.teilnehmerdaten.staatsangehoerigkeit = teilnehmerdaten.staatsangehoerigkeit
                .Select(x => new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11.Staat { code = x.code }).ToArray();

        // The residential address is mapped exactly like the postal address, with its own null
        // checks.
        if (teilnehmerdaten.wohnadresse != null)
        {
            inputMessage.teilnehmerdaten.wohnadresse =
                new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11.Adresse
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
                inputMessage.teilnehmerdaten.wohnadresse.staat =
                    new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11.Staat
                    {
                        code = teilnehmerdaten.wohnadresse.staat.code
                    };
            }
        }

        // The request is exposed before the call, so the caller gets it even when the call
        // succeeds but the reply is unusable; on an exception Send sets it back to null.
        InputMessage = inputMessage;

        // This is the only network call in the method. Its faults propagate to Send's catch.
        var outputMessage = client.teilnehmerAnmelden(inputMessage);

        // The result is the library's own output type, so callers do not depend on the
        // version-specific generated classes.
        var result = new OutputMessages.AnmeldungBeimTrägerErstverfahren();
        OriginalOutputMessage = outputMessage;
        // The case number is copied as is, with no check for a missing value.
        result.bamfAktenzeichen = outputMessage.bamfAktenzeichen;

        // Transaction data is optional in the reply. When it is absent, result.transaktionsdaten
        // stays null.
        if (outputMessage.transaktionsdaten != null)
        {
            result.transaktionsdaten = new Transaktionsdaten
            {
                kennung = outputMessage.transaktionsdaten.kennung
            };

            // Each service message becomes a Meldung with kennung, beschreibung, meldung and
            // sequenz, in the reply's order. A null list stays null.
            if (outputMessage.transaktionsdaten.meldung != null)
                result.transaktionsdaten.meldung = outputMessage.transaktionsdaten.meldung.Select(x => new Meldung
                {
                    kennung = x.kennung,
                    beschreibung = x.beschreibung,
                    meldung = x.meldung,
                    sequenz = x.sequenz
                }).ToArray();
        }

        // Send returns this object as its OutputMessageBase result.
        return result;
    }

    /// <summary>
    /// Same mapping as Send_11 but with the 2.0 types. The transaction control block also carries
    /// hersteller, produkt and version, taken from StaticData.
    /// </summary>
    private OutputMessages.AnmeldungBeimTrägerErstverfahren Send_20(out object InputMessage, out object OriginalOutputMessage)
    {
        // A client of any other type throws here, and Send handles the exception like any other
        // failure.
        var client = (Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.AnmeldungBeimTraegerErstverfahrenClient)Client;

        // StaticData.Producer, Product and ProductVersion are the only values in the request that
        // do not come from this object or its Transaktionssteuerung.
        var inputMessage =
            new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.AnmeldungBeimTraegerErstverfahrenInputMessage
            {
                //Transaktionssteuerung
                transaktionssteuerung =
                        new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.Transaktionssteuerung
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

                //Anmeldedaten
                anmeldedaten =
                    new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.TraegeranmeldungErstverfahren
                    {
                        anmeldedatum = anmeldedaten.anmeldedatum,
                        anzahlSchuljahre = anmeldedaten.anzahlSchuljahre,
                        anzahlSchuljahreSpecified = anmeldedaten.anzahlSchuljahreSpecified,
                        bildungsstand = anmeldedaten.bildungsstand,
                        einstufungstestZentralisiert = anmeldedaten.einstufungstestZentralisiert
                    }
            };

        // The placement test and its optional provider follow the same null rules as in 1.1.
        if (anmeldedaten.einstufungstestdaten != null)
        {
            inputMessage.anmeldedaten.einstufungstestdaten =
                new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.Einstufungstest
                {
                    empfohleneKursart = anmeldedaten.einstufungstestdaten.empfohleneKursart,
                    empfohlenerKursabschnitt = anmeldedaten.einstufungstestdaten.empfohlenerKursabschnitt,
                    testdatum = anmeldedaten.einstufungstestdaten.testdatum
                };

            if (anmeldedaten.einstufungstestdaten.traeger != null)
            {
                inputMessage.anmeldedaten.einstufungstestdaten.traeger =
                    new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.KurstraegerIdentifikation
                    {
                        kennung = anmeldedaten.einstufungstestdaten.traeger.kennung
                    };
            }
        }

        // Both values are copied whether or not a placement test was given.
        inputMessage.anmeldedaten.einstufungstestVerzichtbar = anmeldedaten.einstufungstestVerzichtbar;
        inputMessage.anmeldedaten.schreibkundigkeit = anmeldedaten.schreibkundigkeit;

        // anmeldedaten.traeger is required here too: a null value throws before any request is
        // sent.
        inputMessage.anmeldedaten.traeger =
            new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.KurstraegerIdentifikation
            {
                kennung = anmeldedaten.traeger.kennung
            };


        //Teilnehmerdaten
        inputMessage.teilnehmer =
            new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.TeilnehmerIdentifikation
            {
                aktenzeichen = teilnehmer.Aktenzeichen,
                geburtsdatum = teilnehmer.Geburtsdatum
            };

        // Core personal data. The teilnehmer identification above is sent separately, with its own
        // Aktenzeichen and Geburtsdatum.
        inputMessage.teilnehmerdaten =
            new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.Personendaten
            {
                familienname = teilnehmerdaten.familienname,
                vorname = teilnehmerdaten.vorname,
                geburtsdatum = teilnehmerdaten.geburtsdatum,
                geburtsort = teilnehmerdaten.geburtsort,
                geschlecht = teilnehmerdaten.geschlecht
            };

        if (teilnehmerdaten.postadresse != null)
        {
            inputMessage.teilnehmerdaten.postadresse =
                new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.Adresse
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
                inputMessage.teilnehmerdaten.postadresse.staat =
                    new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.Staat
                    {
                        code = teilnehmerdaten.postadresse.staat.code
                    };
            }
        }

        // A null nationality list stays unset. Otherwise every entry keeps its code and position
        // in the array.
        if (teilnehmerdaten.staatsangehoerigkeit != null)
            inputMessage.teilnehmerdaten.staatsangehoerigkeit = teilnehmerdaten.staatsangehoerigkeit.Select(x => new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.Staat { code = x.code }).ToArray();

        if (teilnehmerdaten.wohnadresse != null)
        {
            inputMessage.teilnehmerdaten.wohnadresse =
                new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.Adresse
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
                inputMessage.teilnehmerdaten.wohnadresse.staat =
                    new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.Staat
                    {
                        code = teilnehmerdaten.wohnadresse.staat.code
                    };
            }
        }

        // The raw request is handed out before the service call. In the 1.1 path the raw response
        // is handed out a little later.
        InputMessage = inputMessage;
        
        // Here the raw response is stored straight after the call, before any of it is mapped.
        var outputMessage = client.teilnehmerAnmelden(inputMessage);
        OriginalOutputMessage = outputMessage;

        // The object initializer sets the case number. Transaction data is added below only when
        // the reply contains it.
        var result = new OutputMessages.AnmeldungBeimTrägerErstverfahren
        {
            bamfAktenzeichen = outputMessage.bamfAktenzeichen
        };

        // A missing transaktionsdaten block leaves the result's transaktionsdaten null instead of
        // empty.
        if (outputMessage.transaktionsdaten != null)
        {
            result.transaktionsdaten = new Transaktionsdaten
            {
                kennung = outputMessage.transaktionsdaten.kennung
            };

            if (outputMessage.transaktionsdaten.meldung != null)
                result.transaktionsdaten.meldung = outputMessage.transaktionsdaten.meldung.Select(x => new Meldung
                {
                    kennung = x.kennung,
                    beschreibung = x.beschreibung,
                    meldung = x.meldung,
                    sequenz = x.sequenz
                }).ToArray();
        }

        // The mapping of messages is identical across all three versions, so callers see the same
        // shape whatever Version selected.
        return result;
    }

    /// <summary>
    /// Maps to the 2.3 types. Besides everything 2.0 sends, it adds angabeKiBe,
    /// angabeEinschraenkung and the list of participation restrictions.
    /// </summary>
    private OutputMessages.AnmeldungBeimTrägerErstverfahren Send_23(out object InputMessage, out object OriginalOutputMessage)
    {
        // Requires the 2.3 client. The cast depends on Client having been built for this same
        // version.
        var client = (Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.AnmeldungBeimTraegerErstverfahrenClient)Client;

        // Each new value-type field travels with its Specified flag, because XmlSerializer writes
        // an optional value only when that flag is true; leaving a flag false omits the element
        // even if a value is set.
        var inputMessage =
            new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.AnmeldungBeimTraegerErstverfahrenInputMessage
            {
                //Transaktionssteuerung
                transaktionssteuerung =
                        new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.Transaktionssteuerung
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
                //Anmeldedaten
                anmeldedaten =
                    new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.TraegeranmeldungErstverfahren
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
                        teilnahmeEinschraenkung = anmeldedaten.teilnahmeEinschraenkung == null
                                                        ? null
                                                        : anmeldedaten.teilnahmeEinschraenkung.Select(x => new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.TeilnahmeEinschraenkung
                                                        {
                                                            wochentag = x.wochentag,
                                                            zeitlicheEinschraenkung = x.zeitlicheEinschraenkung
                                                        }).ToArray()
                    }
            };

        // The placement test is optional, and its provider is optional within it.
        if (anmeldedaten.einstufungstestdaten != null)
        {
            inputMessage.anmeldedaten.einstufungstestdaten =
                new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.Einstufungstest
                {
                    empfohleneKursart = anmeldedaten.einstufungstestdaten.empfohleneKursart,
                    empfohlenerKursabschnitt = anmeldedaten.einstufungstestdaten.empfohlenerKursabschnitt,
                    testdatum = anmeldedaten.einstufungstestdaten.testdatum
                };

            if (anmeldedaten.einstufungstestdaten.traeger != null)
            {
                inputMessage.anmeldedaten.einstufungstestdaten.traeger =
                    new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.KurstraegerIdentifikation
                    {
                        kennung = anmeldedaten.einstufungstestdaten.traeger.kennung
                    };
            }
        }

        inputMessage.anmeldedaten.einstufungstestVerzichtbar = anmeldedaten.einstufungstestVerzichtbar;
        inputMessage.anmeldedaten.schreibkundigkeit = anmeldedaten.schreibkundigkeit;

        // The registration's own provider has no null guard, so it must be set for 2.3 as well.
        inputMessage.anmeldedaten.traeger =
            new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.KurstraegerIdentifikation
            {
                kennung = anmeldedaten.traeger.kennung
            };


        //Teilnehmerdaten
        inputMessage.teilnehmer =
            new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.TeilnehmerIdentifikation
            {
                aktenzeichen = teilnehmer.Aktenzeichen,
                geburtsdatum = teilnehmer.Geburtsdatum
            };

        inputMessage.teilnehmerdaten =
            new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.Personendaten
            {
                familienname = teilnehmerdaten.familienname,
                vorname = teilnehmerdaten.vorname,
                geburtsdatum = teilnehmerdaten.geburtsdatum,
                geburtsort = teilnehmerdaten.geburtsort,
                geschlecht = teilnehmerdaten.geschlecht
            };

        if (teilnehmerdaten.postadresse != null)
        {
            inputMessage.teilnehmerdaten.postadresse =
                new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.Adresse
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
                inputMessage.teilnehmerdaten.postadresse.staat =
                    new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.Staat
                    {
                        code = teilnehmerdaten.postadresse.staat.code
                    };
            }
        }

        // Nationalities are converted one to one. For example, a single entry becomes a
        // one-element Staat array with the same code.
        if (teilnehmerdaten.staatsangehoerigkeit != null)
            inputMessage.teilnehmerdaten.staatsangehoerigkeit = teilnehmerdaten.staatsangehoerigkeit.Select(x => new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.Staat { code = x.code }).ToArray();

        if (teilnehmerdaten.wohnadresse != null)
        {
            inputMessage.teilnehmerdaten.wohnadresse =
                new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.Adresse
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
                inputMessage.teilnehmerdaten.wohnadresse.staat =
                    new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.Staat
                    {
                        code = teilnehmerdaten.wohnadresse.staat.code
                    };
            }
        }

        // The out value is the 2.3 request object. Callers that inspect it must cast it to the 2.3
        // type.
        InputMessage = inputMessage;
        
        // The reply comes back as the 2.3 output type, and only the fields mapped below reach the
        // caller.
        var outputMessage = client.teilnehmerAnmelden(inputMessage);
        OriginalOutputMessage = outputMessage;

        // Only bamfAktenzeichen and transaktionsdaten are mapped into the result. Any other part
        // of the reply is reachable only through OriginalOutputMessage.
        var result = new OutputMessages.AnmeldungBeimTrägerErstverfahren
        {
            bamfAktenzeichen = outputMessage.bamfAktenzeichen
        };

        if (outputMessage.transaktionsdaten != null)
        {
            result.transaktionsdaten = new Transaktionsdaten
            {
                kennung = outputMessage.transaktionsdaten.kennung
            };

            // The messages keep their sequenz values and order. For example, a reply with three
            // messages gives a three-element Meldung array.
            if (outputMessage.transaktionsdaten.meldung != null)
                result.transaktionsdaten.meldung = outputMessage.transaktionsdaten.meldung.Select(x => new Meldung
                {
                    kennung = x.kennung,
                    beschreibung = x.beschreibung,
                    meldung = x.meldung,
                    sequenz = x.sequenz
                }).ToArray();
        }

        // As in the other versions, the result is returned only after a successful call, and
        // failures reach the caller as a null return from Send.
        return result;
    }
}
