/*
 * Requests information about one participant from a remote service and turns the reply into the
 * library's own OutputMessages.TeilnehmerAuskunft model. Send reads the major and minor part of
 * the configured version and hands off to Send_12 or Send_20. Each of these builds a
 * version-specific request from the teilnehmer identification and the transaction-control
 * settings, calls teilnehmerAuskunftAnfordern on the matching client, and copies the reply section
 * by section into the shared model. Both also hand back the raw request and raw reply through out
 * parameters. Any exception, including the ones thrown for obsolete or unknown versions, goes to
 * Helper.HandleWebRequestException, and Send then returns null with both out values cleared. The
 * caller must set teilnehmer before calling Send, and the Client, Version and
 * Transaktionssteuerung members that are not declared in this class must also be ready by then.
 */
using System;
using System.Linq;

namespace Priletra.bamf.InputMessages
{
    /// <summary>
    /// The XML attributes place the serialized teilnehmer element in the named schema namespace.
    /// MessageDescription attaches a label and a BamfDatentypen entry to the message type. Send
    /// relies on Client, Version and Transaktionssteuerung, which are not declared in this class,
    /// so those must be prepared before Send is called.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.0")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [MessageDescription("Teilnehmerauskunft", BamfDatentypen.Teilnehmerauskunft)]
    public class TeilnehmerAuskunft : InputMessageBase
    {
        
        /// <summary>
        /// Backing store for the teilnehmer property. It stays null until a caller assigns it. Both
        /// Send paths read Aktenzeichen and Geburtsdatum from it without checking it first, so a
        /// missing value raises an exception inside Send's try block, and Send then returns null.
        /// </summary>
        private Priletra.bamf.Data.TeilnehmerIdentifikation teilnehmerField;
        
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances. This one
        /// adds nothing beyond what the base constructor sets up.
        /// </summary>
        public TeilnehmerAuskunft() : 
                base()
        {
        }

        /// <summary>
        /// Passes the environment flag and the credentials straight to the base constructor. This
        /// class keeps no copy of them.
        /// </summary>
        public TeilnehmerAuskunft(bool UseTestEnvironment, string Username, string Password) : 
                base(UseTestEnvironment, Username, Password)
        {
        }
        
        /// <summary>
        /// Order=1 puts this element first in the serialized message. This value is the only
        /// per-request input that Send_12 and Send_20 copy into their service requests, and only
        /// its Aktenzeichen and Geburtsdatum are used.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Priletra.bamf.Data.TeilnehmerIdentifikation teilnehmer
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
        /// Returns a fixed relative path that ends in a slash. XmlIgnore keeps this computed value
        /// out of the serialized message body.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public override string EndpointAddress
        {
            get
            {
                return "TeilnehmerAuskunft/";
            }
        }
        
        /// <summary>
        /// Chooses the service version, sends the request, and returns the converted reply. On
        /// success, InputMessage holds the exact request object that was sent and
        /// OriginalOutputMessage holds the service's reply object. On any failure, all three
        /// results are null. A null return is therefore the only sign of failure the caller gets,
        /// because the exception itself is handed to the helper.
        /// </summary>
        public override Priletra.bamf.OutputMessages.OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage)
        {
            
            try
            {
                // ToString(2) keeps only the major and minor components. For example, a version of
                // 2.0.3 yields "2.0" and takes the Send_20 route, while 2.1 yields "2.1" and falls
                // to the default branch.
                switch (Version.Version.ToString(2))
                {
                    // The throw happens inside the try block, so the caller never sees this
                    // exception directly. It goes through the catch like any other failure, and
                    // Send returns null.
                    case "1.0":
                        throw new Exception("This version is obsolete.");
                        
                    // Handled like 1.0: the exception is caught below and Send returns null.
                    case "1.1":
                        throw new Exception("This version is obsolete.");
                        
                    // The 1.2 request lacks the producer fields, and its reply has a different
                    // shape for several sections, so it needs its own mapping method.
                    case "1.2":
                        return this.Send_12(out InputMessage, out OriginalOutputMessage);
                        
                    // Only the 2.0 route sends producer data, and only it maps the two authority
                    // sections that the 1.2 reply lacks.
                    case "2.0":
                        return this.Send_20(out InputMessage, out OriginalOutputMessage);
                        
                    // The message text carries the two-part version string. For example, a version
                    // of 3.1 produces "Version 3.1 is not implemented.", which then goes through
                    // the same catch as every other error.
                    default:
                        throw new Exception("Version " + Version.Version.ToString(2) + " is not implemented.");
                        
                }
            }
            catch (Exception ex)
            {
                // Every exception from dispatch, from building the request, from the remote call
                // or from mapping ends up here. This works because the mapping code calls ToArray,
                // which runs each projection right away instead of deferring it past this try
                // block.
                Helper.HandleWebRequestException(ex);
                // The out parameters share storage with the caller's variables. So even if Send_20
                // or Send_12 already stored the request before the failure, this line resets the
                // caller's copy to null. C# also requires both out values to be assigned before
                // this path returns.
                InputMessage = null;
                OriginalOutputMessage = null;
                // No partly filled model is returned. Whatever the mapping had built before the
                // exception is thrown away.
                return null;
            }
            
        }
        
        /// <summary>
        /// Builds the 2.0 request, calls the service once, and copies every part of the reply into
        /// a new shared model. Whenever the call succeeds, the method returns a non-null object,
        /// even if the reply carries no participant data. Sections the service leaves out stay null
        /// in the result rather than becoming empty objects or arrays.
        /// </summary>
        private Priletra.bamf.OutputMessages.TeilnehmerAuskunft Send_20(out object InputMessage, out object OriginalOutputMessage)
        {
            // The cast assumes the client was created for the 2.0 service. If Client holds a
            // different client type, the InvalidCastException is caught by Send and the result is
            // null.
            Priletra.bamf.TeilnehmerAuskunftService20.TeilnehmerAuskunftClient client = (Priletra.bamf.TeilnehmerAuskunftService20.TeilnehmerAuskunftClient)Client;
            
            // Copies the transaction-control values into the 2.0 request, together with their
            // Specified flags. The flags tell XmlSerializer whether to write the optional
            // value-type elements nurSynchron and nurValidieren at all, so false with Specified
            // unset is sent differently from an explicit false. Producer, product and product
            // version come from StaticData and appear only in the 2.0 request.
            Priletra.bamf.TeilnehmerAuskunftService20.TeilnehmerAuskunftInputMessage inputMessage
                    = new Priletra.bamf.TeilnehmerAuskunftService20.TeilnehmerAuskunftInputMessage
                    {
                        transaktionssteuerung = new Priletra.bamf.TeilnehmerAuskunftService20.Transaktionssteuerung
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
                        teilnehmer = new Priletra.bamf.TeilnehmerAuskunftService20.TeilnehmerIdentifikation
                        {
                            aktenzeichen = teilnehmer.Aktenzeichen,
                            geburtsdatum = teilnehmer.Geburtsdatum
                        }
                    };
            
            // Stored before the remote call so that it exists even if the call fails. If the call
            // does fail, Send's catch replaces it with null.
            InputMessage = inputMessage;
            
            // The only network round trip in this method. It is a synchronous call, and any fault
            // or timeout it raises propagates to Send's catch.
            Priletra.bamf.TeilnehmerAuskunftService20.TeilnehmerAuskunftOutputMessage outputMessage = client.teilnehmerAuskunftAnfordern(inputMessage);
            
            // The reply object itself is read here without a check, so the client must return a
            // non-null message. Only its payload is allowed to be null, and that case is handled
            // below.
            Priletra.bamf.TeilnehmerAuskunftService20.TeilnehmerAuskunftDaten output = outputMessage.teilnehmerAuskunftDaten;
            
            // Created before any mapping so that a reply with no payload still produces a result,
            // which then holds only transaktionsdaten.
            Priletra.bamf.OutputMessages.TeilnehmerAuskunft teilnehmerAuskunft = new Priletra.bamf.OutputMessages.TeilnehmerAuskunft();
            // Gives callers the service's own reply object alongside the converted model.
            OriginalOutputMessage = outputMessage;
            
            // When the payload is missing, every section is skipped, but the transaktionsdaten
            // mapping after this block still runs.
            if (output is not null)
            {
                // The abschluss container is created only when the reply has this section. Each of
                // its three lists is then filled on its own, and a list the reply leaves out stays
                // null rather than becoming an empty array.
                if (output.abschluss is not null)
                {
                    teilnehmerAuskunft.abschluss = new Data.AbschlussAuskunft();
                    if (output.abschluss.b1Nachweis is not null)
                    {
                        // Each B1 record is copied field by field. Every record must carry a
                        // traeger, because traeger.kennung is read without a null check.
                        teilnehmerAuskunft.abschluss.b1Nachweis = output.abschluss.b1Nachweis.Select(x => new Data.NachweisB1Auskunft
                        {
                            ausweisnummer = x.ausweisnummer,
                            erfassungsdatum = x.erfassungsdatum,
                            traeger = new Data.KursträgerAuskunft
                            {
                                kennung = x.traeger.kennung,
                                name = x.traeger.name
                            }
                        }).ToArray();
                    }
                    if (output.abschluss.oKurstest is not null)
                    {
                        // In 2.0, each test result carries erreichtePunktzahl. The 1.2 mapping
                        // instead fills ergebnis, punktzahl and punktzahlSpecified, so the shared
                        // model holds both sets and each route leaves the other set unset.
                        teilnehmerAuskunft.abschluss.oKurstest = output.abschluss.oKurstest.Select(x => new Data.OKurstestergebnisAuskunft
                        {
                            bestanden = x.bestanden,
                            erreichtePunktzahl = x.erreichtePunktzahl,
                            testdatum = x.testdatum,
                            traeger = new Data.KursträgerAuskunft
                            {
                                kennung = x.traeger.kennung,
                                name = x.traeger.name
                            }
                        }).ToArray();
                    }
                    if (output.abschluss.sprachtest is not null)
                    {
                        // For each test result, detailsDTZ stays null when the source has no
                        // details. Otherwise its six hearing, writing and speaking values are
                        // copied one to one. As with the other lists, every entry must have a
                        // traeger.
                        teilnehmerAuskunft.abschluss.sprachtest = output.abschluss.sprachtest.Select(x => new Data.SprachtestergebnisAuskunft
                        {
                            ausweisnummer = x.ausweisnummer,
                            art = x.art,
                            gesamtergebnis = x.gesamtergebnis,
                            testdatum = x.testdatum,
                            traeger = new Data.KursträgerAuskunft
                            {
                                kennung = x.traeger.kennung,
                                name = x.traeger.name
                            },
                            detailsDTZ = x.detailsDTZ is null
                                ? null
                                : new Data.SprachtestdetailsDTZ
                                {
                                    ergebnisHoeren = x.detailsDTZ.ergebnisHoeren,
                                    ergebnisSchreiben = x.detailsDTZ.ergebnisSchreiben,
                                    ergebnisSprechen = x.detailsDTZ.ergebnisSprechen,
                                    fertigkeitHoeren = x.detailsDTZ.fertigkeitHoeren,
                                    fertigkeitSchreiben = x.detailsDTZ.fertigkeitSchreiben,
                                    fertigkeitSprechen = x.detailsDTZ.fertigkeitSprechen
                                }
                        }).ToArray();
                    }
                }
                // The blocks for teilnahmeberechtigung, teilnehmerdaten, both Träger registrations
                // and both authority sections all sit inside this check. So they are mapped only
                // when teilnahme is present in the reply. kursbesuchHinweis exists only in the 2.0
                // reply.
                if (output.teilnahme is not null)
                {
                    teilnehmerAuskunft.teilnahme = new Data.TeilnahmeAuskunft()
                    {
                        kursbesuchHinweis = output.teilnahme.kursbesuchHinweis
                    };
                    // Each hour count is copied together with its Specified flag, so an unsent
                    // value stays distinguishable from a real zero. For example, a count of 0 with
                    // Specified false means the service did not report it, and it will not be
                    // written when the model is serialized.
                    if (output.teilnahme.kontingentInfo is not null)
                    {
                        teilnehmerAuskunft.teilnahme.kontingentInfo = new Data.KontingentAuskunft
                        {
                            oKursStundenVerbraucht = output.teilnahme.kontingentInfo.oKursStundenVerbraucht,
                            oKursStundenVerbrauchtSpecified = output.teilnahme.kontingentInfo.oKursStundenVerbrauchtSpecified,
                            sprachstundenVerbrauchtErstverfahren = output.teilnahme.kontingentInfo.sprachstundenVerbrauchtErstverfahren,
                            sprachstundenVerbrauchtErstverfahrenSpecified = output.teilnahme.kontingentInfo.sprachstundenVerbrauchtErstverfahrenSpecified,
                            sprachstundenVerbrauchtWhVerfahren = output.teilnahme.kontingentInfo.sprachstundenVerbrauchtWhVerfahren,
                            sprachstundenVerbrauchtWhVerfahrenSpecified = output.teilnahme.kontingentInfo.sprachstundenVerbrauchtWhVerfahrenSpecified,
                            sprachstundenVerfuegbarErstverfahren = output.teilnahme.kontingentInfo.sprachstundenVerfuegbarErstverfahren,
                            sprachstundenVerfuegbarErstverfahrenSpecified = output.teilnahme.kontingentInfo.sprachstundenVerfuegbarErstverfahrenSpecified,
                            sprachstundenVerfuegbarWhVerfahren = output.teilnahme.kontingentInfo.sprachstundenVerfuegbarWhVerfahren,
                            sprachstundenVerfuegbarWhVerfahrenSpecified = output.teilnahme.kontingentInfo.sprachstundenVerfuegbarWhVerfahrenSpecified
                        };
                    }
                    // Each course visit must carry a traeger and a non-null kursabschnittBesuch
                    // list, because both are read without a check. The sections of each course
                    // become their own array in the same order. In 2.0, fehlstundenWechsel is
                    // copied as it is, without a Specified flag.
                    if (output.teilnahme.kursbesuch is not null)
                    {
                        teilnehmerAuskunft.teilnahme.kursbesuch = output.teilnahme.kursbesuch.Select(x => new Data.KursbesuchAuskunft
                        {
                            kursabschnittBesuch = x.kursabschnittBesuch.Select(y => new Data.KursabschnittBesuchAuskunft
                            {
                                abgerechnet = y.abgerechnet,
                                abrechnungKostenbefreit = y.abrechnungKostenbefreit,
                                abrechnungKostenbefreitSpecified = y.abrechnungKostenbefreitSpecified,
                                fehlstundenEntschuldigt = y.fehlstundenEntschuldigt,
                                fehlstundenEntschuldigtSpecified = y.fehlstundenEntschuldigtSpecified,
                                fehlstundenUnentschuldigt = y.fehlstundenUnentschuldigt,
                                fehlstundenUnentschuldigtSpecified = y.fehlstundenUnentschuldigtSpecified,
                                fehlstundenWechsel = y.fehlstundenWechsel,
                                kursabschnitt = y.kursabschnitt,
                                kursabschnittBeginn = y.kursabschnittBeginn,
                                kursabschnittEnde = y.kursabschnittEnde,
                                kursabschnittEndeSpecified = y.kursabschnittEndeSpecified,
                                stundenAnwesend = y.stundenAnwesend,
                                stundenAnwesendSpecified = y.stundenAnwesendSpecified
                            }).ToArray(),
                            kursart = x.kursart,
                            kursbeginn = x.kursbeginn,
                            kurskennung = x.kurskennung,
                            traeger = new Data.KursträgerAuskunft
                            {
                                kennung = x.traeger.kennung,
                                name = x.traeger.name
                            }
                        }).ToArray();
                    }
                    // Runs only when teilnahme is present, because of the enclosing block. Each
                    // eligibility record becomes one TeilnahmeberechtigungAuskunft, in the same
                    // order as the reply.
                    if (output.teilnahmeberechtigung is not null)
                    {
                        teilnehmerAuskunft.teilnahmeberechtigung = output.teilnahmeberechtigung.Select(x =>
                            {
                                // A BehördeAuskunft and its AdresseAuskunft are always created,
                                // even when the source authority or its address is missing; in
                                // that case every copied field is null. staat is created only when
                                // the country code is neither null nor empty, so a missing staat
                                // or a code of "" gives null. kontakt stays null when the source
                                // has no contact list.
                                Data.TeilnahmeberechtigungAuskunft teilnahmeberechtigungAuskunft
                                    = new Data.TeilnahmeberechtigungAuskunft()
                                    {
                                        art = x.art,
                                        ausstellendeBehoerde = new Data.BehördeAuskunft
                                        {
                                            anschrift = new Data.AdresseAuskunft
                                            {
                                                adresszusatz = x.ausstellendeBehoerde?.anschrift?.adresszusatz,
                                                bevollmaechtigter = x.ausstellendeBehoerde?.anschrift?.bevollmaechtigter,
                                                bundesland = x.ausstellendeBehoerde?.anschrift?.bundesland,
                                                careOf = x.ausstellendeBehoerde?.anschrift?.careOf,
                                                hausnummer = x.ausstellendeBehoerde?.anschrift?.hausnummer,
                                                ort = x.ausstellendeBehoerde?.anschrift?.ort,
                                                plz = x.ausstellendeBehoerde?.anschrift?.plz,
                                                postfach = x.ausstellendeBehoerde?.anschrift?.postfach,
                                                staat = string.IsNullOrEmpty(x.ausstellendeBehoerde?.anschrift?.staat?.code)
                                                        ? null
                                                        : new Data.Staat
                                                        {
                                                            code = x.ausstellendeBehoerde?.anschrift?.staat?.code
                                                        },
                                                strasse = x.ausstellendeBehoerde?.anschrift?.strasse
                                            },
                                            art = x.ausstellendeBehoerde?.art,
                                            bezeichnung = x.ausstellendeBehoerde?.bezeichnung,
                                            kennung = x.ausstellendeBehoerde?.kennung,
                                            kontakt = x.ausstellendeBehoerde?.kontakt?.Select(k => new Data.KontaktAuskunft
                                            {
                                                art = k.art,
                                                information = k.information
                                            }).ToArray()
                                        },
                                        automatischeKostenbefreiung = x.automatischeKostenbefreiung,
                                        automatischeKostenbefreiungSpecified = x.automatischeKostenbefreiungSpecified,
                                        bamfAktenzeichen = x.bamfAktenzeichen,
                                        berechtigungBis = x.berechtigungBis,
                                        berechtigungBisSpecified = x.berechtigungBisSpecified,
                                        berechtigungNurOKurs = x.berechtigungNurOKurs,
                                        berechtigungNurOKursSpecified = x.berechtigungNurOKursSpecified,
                                        bestaetigungVom = x.bestaetigungVom,
                                        externesAktenzeichen = x.externesAktenzeichen,
                                        giltUnbefristet = x.giltUnbefristet,
                                        stornierungsdatum = x.stornierungsdatum,
                                        stornierungsdatumSpecified = x.stornierungsdatumSpecified,
                                        verpflichtungNurSprachkurs = x.verpflichtungNurSprachkurs,
                                        verpflichtungNurSprachkursSpecified = x.verpflichtungNurSprachkursSpecified
                                    };
                                // The lambda has a statement body only so the new object can be
                                // held in a named local before it is returned. It produces the
                                // same result as the expression-bodied projections elsewhere in
                                // the method.
                                return teilnahmeberechtigungAuskunft;
                            }).ToArray();
                    }
                    // The six personal fields are copied directly. The four optional sub-parts
                    // that follow (former names, postal address, nationalities and home address)
                    // are each checked and built separately, so any of them can be null in the
                    // result.
                    if (output.teilnehmerdaten is not null)
                    {
                        teilnehmerAuskunft.teilnehmerdaten = new Data.PersonendatenAuskunft()
                        {
                            familienname = output.teilnehmerdaten.familienname,
                            vorname = output.teilnehmerdaten.vorname,
                            geburtsdatum = output.teilnehmerdaten.geburtsdatum,
                            geburtsort = output.teilnehmerdaten.geburtsort,
                            geschlecht = output.teilnehmerdaten.geschlecht,
                            zustaendigeRST = output.teilnehmerdaten.zustaendigeRST
                        };
                        // Keeps the same order as the reply. Only the name field of each entry is
                        // carried over.
                        if (output.teilnehmerdaten.fruehererName is not null)
                        {
                            teilnehmerAuskunft.teilnehmerdaten.fruehererName = output.teilnehmerdaten.fruehererName.Select(x => new Data.FrühererName
                            {
                                name = x.name
                            }).ToArray();
                        }
                        // The postal address is copied field by field. Its staat is handled
                        // separately below, because staat is a nested object that may be missing.
                        if (output.teilnehmerdaten.postadresse is not null)
                        {
                            teilnehmerAuskunft.teilnehmerdaten.postadresse = new Data.AdresseAuskunft
                            {
                                adresszusatz = output.teilnehmerdaten.postadresse.adresszusatz,
                                bundesland = output.teilnehmerdaten.postadresse.bundesland,
                                careOf = output.teilnehmerdaten.postadresse.careOf,
                                hausnummer = output.teilnehmerdaten.postadresse.hausnummer,
                                ort = output.teilnehmerdaten.postadresse.ort,
                                plz = output.teilnehmerdaten.postadresse.plz,
                                postfach = output.teilnehmerdaten.postadresse.postfach,
                                strasse = output.teilnehmerdaten.postadresse.strasse
                            };
                            // A Staat is created whenever the source staat object exists, even if
                            // its code is null. This differs from the authority address above,
                            // where an empty or null code gives no Staat at all.
                            if (output.teilnehmerdaten.postadresse.staat is not null)
                            {
                                teilnehmerAuskunft.teilnehmerdaten.postadresse.staat
                                        = new Data.Staat
                                        {
                                            code = output.teilnehmerdaten.postadresse.staat.code
                                        };
                            }
                        }
                        // Each nationality becomes a Staat holding only its code, in the same
                        // order as the reply.
                        if (output.teilnehmerdaten.staatsangehoerigkeit is not null)
                        {
                            teilnehmerAuskunft.teilnehmerdaten.staatsangehoerigkeit = output.teilnehmerdaten.staatsangehoerigkeit.Select(x => new Data.Staat
                            {
                                code = x.code
                            }).ToArray();
                        }
                        // Uses the same copying rule as the postal address: scalar fields first,
                        // then a Staat only if the source has one.
                        if (output.teilnehmerdaten.wohnadresse is not null)
                        {
                            teilnehmerAuskunft.teilnehmerdaten.wohnadresse = new Data.AdresseAuskunft
                            {
                                adresszusatz = output.teilnehmerdaten.wohnadresse.adresszusatz,
                                bundesland = output.teilnehmerdaten.wohnadresse.bundesland,
                                careOf = output.teilnehmerdaten.wohnadresse.careOf,
                                hausnummer = output.teilnehmerdaten.wohnadresse.hausnummer,
                                ort = output.teilnehmerdaten.wohnadresse.ort,
                                plz = output.teilnehmerdaten.wohnadresse.plz,
                                postfach = output.teilnehmerdaten.wohnadresse.postfach,
                                strasse = output.teilnehmerdaten.wohnadresse.strasse
                            };
                            // Same rule as for the postal address: a null code inside an existing
                            // staat still gives a Staat with a null code.
                            if (output.teilnehmerdaten.wohnadresse.staat is not null)
                            {
                                teilnehmerAuskunft.teilnehmerdaten.wohnadresse.staat
                                        = new Data.Staat
                                        {
                                            code = output.teilnehmerdaten.wohnadresse.staat.code
                                        };
                            }
                        }
                    }
                    // The registration must carry a traeger, because its kennung and name are read
                    // without a check. anzahlSchuljahre travels with its Specified flag, so an
                    // unreported count stays distinguishable from zero.
                    if (output.traegeranmeldungErstverfahren is not null)
                    {
                        teilnehmerAuskunft.traegeranmeldungErstverfahren = new Data.TrägeranmeldungErstverfahrenAuskunft
                        {
                            anmeldedatum = output.traegeranmeldungErstverfahren.anmeldedatum,
                            anzahlSchuljahre = output.traegeranmeldungErstverfahren.anzahlSchuljahre,
                            anzahlSchuljahreSpecified = output.traegeranmeldungErstverfahren.anzahlSchuljahreSpecified,
                            bildungsstand = output.traegeranmeldungErstverfahren.bildungsstand,
                            einstufungstestVerzichtbar = output.traegeranmeldungErstverfahren.einstufungstestVerzichtbar,
                            einstufungstestZentralisiert = output.traegeranmeldungErstverfahren.einstufungstestZentralisiert,
                            schreibkundigkeit = output.traegeranmeldungErstverfahren.schreibkundigkeit,
                            traeger = new Data.KursträgerAuskunft
                            {
                                kennung = output.traegeranmeldungErstverfahren.traeger.kennung,
                                name = output.traegeranmeldungErstverfahren.traeger.name
                            }
                        };
                        // The placement-test data is optional. When it is present, its own traeger
                        // is also read without a check.
                        if (output.traegeranmeldungErstverfahren.einstufungstestdaten is not null)
                        {
                            teilnehmerAuskunft.traegeranmeldungErstverfahren.einstufungstestdaten = new Data.EinstufungstestAuskunft
                            {
                                empfohleneKursart = output.traegeranmeldungErstverfahren.einstufungstestdaten.empfohleneKursart,
                                empfohlenerKursabschnitt = output.traegeranmeldungErstverfahren.einstufungstestdaten.empfohlenerKursabschnitt,
                                testdatum = output.traegeranmeldungErstverfahren.einstufungstestdaten.testdatum,
                                traeger = new Data.KursträgerAuskunft
                                {
                                    kennung = output.traegeranmeldungErstverfahren.einstufungstestdaten.traeger.kennung,
                                    name = output.traegeranmeldungErstverfahren.einstufungstestdaten.traeger.name
                                }
                            };
                        }
                    }
                    // Only the registration date and traeger are carried over, and the traeger
                    // must be present.
                    if (output.traegeranmeldungWiederholerVerfahren is not null)
                    {
                        teilnehmerAuskunft.traegeranmeldungWiederholerVerfahren = new Data.TrägeranmeldungWiederholerverfahrenAuskunft
                        {
                            anmeldedatum = output.traegeranmeldungWiederholerVerfahren.anmeldedatum,
                            traeger = new Data.KursträgerAuskunft
                            {
                                kennung = output.traegeranmeldungWiederholerVerfahren.traeger.kennung,
                                name = output.traegeranmeldungWiederholerVerfahren.traeger.name
                            }
                        };
                    }
                    // This section exists only in the 2.0 reply. AdresseAuskunft and Staat are
                    // always created here, even when anschrift or its staat is missing, so staat
                    // can be an object whose code is null. That differs from the IsNullOrEmpty
                    // rule used for ausstellendeBehoerde. kontakt stays null when the source has
                    // none.
                    if (output.verpflichtungAustellendeStelle is not null)
                    {
                        teilnehmerAuskunft.verpflichtungAustellendeStelle = new Data.BehördeAuskunft
                        {
                            anschrift = new Data.AdresseAuskunft
                            {
                                adresszusatz = output.verpflichtungAustellendeStelle.anschrift?.adresszusatz,
                                staat = new Data.Staat
                                {
                                    code = output.verpflichtungAustellendeStelle.anschrift?.staat?.code
                                },
                                bundesland = output.verpflichtungAustellendeStelle.anschrift?.bundesland,
                                careOf = output.verpflichtungAustellendeStelle.anschrift?.careOf,
                                hausnummer = output.verpflichtungAustellendeStelle.anschrift?.hausnummer,
                                ort = output.verpflichtungAustellendeStelle.anschrift?.ort,
                                plz = output.verpflichtungAustellendeStelle.anschrift?.plz,
                                postfach = output.verpflichtungAustellendeStelle.anschrift?.postfach,
                                strasse = output.verpflichtungAustellendeStelle.anschrift?.strasse
                            },
                            art = output.verpflichtungAustellendeStelle.art,
                            bezeichnung = output.verpflichtungAustellendeStelle.bezeichnung,
                            kennung = output.verpflichtungAustellendeStelle.kennung,
                            kontakt = output.verpflichtungAustellendeStelle.kontakt?.Select(c => new Data.KontaktAuskunft
                            {
                                art = c.art,
                                information = c.information
                            }).ToArray()
                        };
                    }
                    // Each further authority is mapped with the same always-create address and
                    // Staat rule as the block above. The list entries themselves are read without
                    // a check, so each one must be non-null.
                    if (output.weitereVerpflichtendeStelle is not null)
                    {
                        teilnehmerAuskunft.weitereVerpflichtendeStelle = output.weitereVerpflichtendeStelle.Select(s => new Data.BehördeAuskunft
                        {
                            anschrift = new Data.AdresseAuskunft
                            {
                                adresszusatz = s.anschrift?.adresszusatz,
                                staat = new Data.Staat
                                {
                                    code = s.anschrift?.staat?.code
                                },
                                bundesland = s.anschrift?.bundesland,
                                careOf = s.anschrift?.careOf,
                                hausnummer = s.anschrift?.hausnummer,
                                ort = s.anschrift?.ort,
                                plz = s.anschrift?.plz,
                                postfach = s.anschrift?.postfach,
                                strasse = s.anschrift?.strasse
                            },
                            art = s.art,
                            bezeichnung = s.bezeichnung,
                            kennung = s.kennung,
                            kontakt = s.kontakt?.Select(c => new Data.KontaktAuskunft
                            {
                                art = c.art,
                                information = c.information
                            }).ToArray()
                        }).ToArray();
                    }
                }
            }
            // This sits outside the payload check. So a reply that has transaction data but no
            // participant data still produces a result with its kennung and messages.
            if (outputMessage.transaktionsdaten is not null)
            {
                teilnehmerAuskunft.transaktionsdaten = new Transaktionsdaten()
                {
                    kennung = outputMessage.transaktionsdaten.kennung
                };
                // Messages keep the order in which they arrived. sequenz is copied as it is, and
                // the code does not sort by it.
                if (outputMessage.transaktionsdaten.meldung is not null)
                {
                    teilnehmerAuskunft.transaktionsdaten.meldung = outputMessage.transaktionsdaten.meldung.Select(x => new Meldung
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }
            
            // Never null on this path. A null result from Send comes only from its catch block.
            return teilnehmerAuskunft;
        }
        
        /// <summary>
        /// Same flow as Send_20, but for the 1.2 service. The request has no producer fields, and
        /// oKurstest uses ergebnis and punktzahl. teilnahme has no kursbesuchHinweis, and
        /// fehlstundenWechsel is turned into text and keeps its Specified flag. The issuing
        /// authority arrives as a single value. verpflichtungAustellendeStelle and
        /// weitereVerpflichtendeStelle are not mapped, so they stay null in the result.
        /// </summary>
        private Priletra.bamf.OutputMessages.TeilnehmerAuskunft Send_12(out object InputMessage, out object OriginalOutputMessage)
        {
            // The cast expects a 1.2 client. Any other client type fails here, and Send turns that
            // failure into a null result.
            Priletra.bamf.TeilnehmerAuskunftService12.TeilnehmerAuskunftClient client = (Priletra.bamf.TeilnehmerAuskunftService12.TeilnehmerAuskunftClient)Client;
            
            // Carries the same transaction-control values and Specified flags as the 2.0 request,
            // but no hersteller, produkt or version fields.
            Priletra.bamf.TeilnehmerAuskunftService12.TeilnehmerAuskunftInputMessage inputMessage
                    = new Priletra.bamf.TeilnehmerAuskunftService12.TeilnehmerAuskunftInputMessage
                    {
                        transaktionssteuerung = new Priletra.bamf.TeilnehmerAuskunftService12.Transaktionssteuerung
                        {
                            benutzer = Transaktionssteuerung.Benutzer,
                            fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
                            mandant = Transaktionssteuerung.Mandant,
                            nurSynchron = Transaktionssteuerung.NurSynchron,
                            nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
                            nurValidieren = Transaktionssteuerung.NurValidieren,
                            nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified
                        },
                        teilnehmer = new Priletra.bamf.TeilnehmerAuskunftService12.TeilnehmerIdentifikation
                        {
                            aktenzeichen = teilnehmer.Aktenzeichen,
                            geburtsdatum = teilnehmer.Geburtsdatum
                        }
                    };
            
            // Stored before the call. As in Send_20, Send's catch resets it to null if anything
            // later fails.
            InputMessage = inputMessage;
            
            // The only remote call in this method. Its exceptions reach Send's catch.
            Priletra.bamf.TeilnehmerAuskunftService12.TeilnehmerAuskunftOutputMessage outputMessage = client.teilnehmerAuskunftAnfordern(inputMessage);
            
            // The reply message must not be null, but its payload may be. The null payload case is
            // handled below.
            Priletra.bamf.TeilnehmerAuskunftService12.TeilnehmerAuskunftDaten output = outputMessage.teilnehmerAuskunftDaten;
            
            // Created up front so that an empty reply still yields an object that carries only
            // transaktionsdaten.
            Priletra.bamf.OutputMessages.TeilnehmerAuskunft teilnehmerAuskunft = new Priletra.bamf.OutputMessages.TeilnehmerAuskunft();
            // Exposes the raw 1.2 reply to the caller.
            OriginalOutputMessage = outputMessage;
            
            // When the payload is null, all section mapping is skipped, and only transaktionsdaten
            // is filled below.
            if (output is not null)
            {
                // The same optional-container rule as in Send_20: each of the three lists is
                // mapped only if present, and otherwise stays null.
                if (output.abschluss is not null)
                {
                    teilnehmerAuskunft.abschluss = new Data.AbschlussAuskunft();
                    if (output.abschluss.b1Nachweis is not null)
                    {
                        // Each B1 record must carry a traeger, because it is read without a check.
                        teilnehmerAuskunft.abschluss.b1Nachweis = output.abschluss.b1Nachweis.Select(x => new Data.NachweisB1Auskunft
                        {
                            ausweisnummer = x.ausweisnummer,
                            erfassungsdatum = x.erfassungsdatum,
                            traeger = new Data.KursträgerAuskunft
                            {
                                kennung = x.traeger.kennung,
                                name = x.traeger.name
                            }
                        }).ToArray();
                    }
                    // The 1.2 result carries ergebnis plus a punktzahl with its Specified flag. So
                    // a score of 0 with Specified false stays unreported, and erreichtePunktzahl
                    // is left unset on this route.
                    if (output.abschluss.oKurstest is not null)
                    {
                        teilnehmerAuskunft.abschluss.oKurstest = output.abschluss.oKurstest.Select(x => new Data.OKurstestergebnisAuskunft
                        {
                            bestanden = x.bestanden,
                            ergebnis = x.ergebnis,
                            punktzahl = x.punktzahl,
                            punktzahlSpecified = x.punktzahlSpecified,
                            testdatum = x.testdatum,
                            traeger = new Data.KursträgerAuskunft
                            {
                                kennung = x.traeger.kennung,
                                name = x.traeger.name
                            }
                        }).ToArray();
                    }
                    // detailsDTZ is copied only when present, using the same six-field mapping as
                    // the 2.0 route. Every entry needs a traeger.
                    if (output.abschluss.sprachtest is not null)
                    {
                        teilnehmerAuskunft.abschluss.sprachtest = output.abschluss.sprachtest.Select(x => new Data.SprachtestergebnisAuskunft
                        {
                            ausweisnummer = x.ausweisnummer,
                            art = x.art,
                            gesamtergebnis = x.gesamtergebnis,
                            testdatum = x.testdatum,
                            traeger = new Data.KursträgerAuskunft
                            {
                                kennung = x.traeger.kennung,
                                name = x.traeger.name
                            },
                            detailsDTZ = x.detailsDTZ is null
                                ? null
                                : new Data.SprachtestdetailsDTZ
                                {
                                    ergebnisHoeren = x.detailsDTZ.ergebnisHoeren,
                                    ergebnisSchreiben = x.detailsDTZ.ergebnisSchreiben,
                                    ergebnisSprechen = x.detailsDTZ.ergebnisSprechen,
                                    fertigkeitHoeren = x.detailsDTZ.fertigkeitHoeren,
                                    fertigkeitSchreiben = x.detailsDTZ.fertigkeitSchreiben,
                                    fertigkeitSprechen = x.detailsDTZ.fertigkeitSprechen
                                }
                        }).ToArray();
                    }
                }
                // The teilnahme object is created without kursbesuchHinweis, which this reply does
                // not have. As in Send_20, the later sections up to the Wiederholer registration
                // sit inside this check.
                if (output.teilnahme is not null)
                {
                    teilnehmerAuskunft.teilnahme = new Data.TeilnahmeAuskunft();
                    // Hour counts are copied with their Specified flags, so an unreported zero is
                    // not written back as a real value.
                    if (output.teilnahme.kontingentInfo is not null)
                    {
                        teilnehmerAuskunft.teilnahme.kontingentInfo = new Data.KontingentAuskunft
                        {
                            oKursStundenVerbraucht = output.teilnahme.kontingentInfo.oKursStundenVerbraucht,
                            oKursStundenVerbrauchtSpecified = output.teilnahme.kontingentInfo.oKursStundenVerbrauchtSpecified,
                            sprachstundenVerbrauchtErstverfahren = output.teilnahme.kontingentInfo.sprachstundenVerbrauchtErstverfahren,
                            sprachstundenVerbrauchtErstverfahrenSpecified = output.teilnahme.kontingentInfo.sprachstundenVerbrauchtErstverfahrenSpecified,
                            sprachstundenVerbrauchtWhVerfahren = output.teilnahme.kontingentInfo.sprachstundenVerbrauchtWhVerfahren,
                            sprachstundenVerbrauchtWhVerfahrenSpecified = output.teilnahme.kontingentInfo.sprachstundenVerbrauchtWhVerfahrenSpecified,
                            sprachstundenVerfuegbarErstverfahren = output.teilnahme.kontingentInfo.sprachstundenVerfuegbarErstverfahren,
                            sprachstundenVerfuegbarErstverfahrenSpecified = output.teilnahme.kontingentInfo.sprachstundenVerfuegbarErstverfahrenSpecified,
                            sprachstundenVerfuegbarWhVerfahren = output.teilnahme.kontingentInfo.sprachstundenVerfuegbarWhVerfahren,
                            sprachstundenVerfuegbarWhVerfahrenSpecified = output.teilnahme.kontingentInfo.sprachstundenVerfuegbarWhVerfahrenSpecified
                        };
                    }
                    if (output.teilnahme.kursbesuch is not null)
                    {
                        // Here fehlstundenWechsel goes through ToString(), because the target
                        // takes its text form, and its Specified flag is copied too, unlike the
                        // 2.0 route. Each course needs a traeger and a non-null
                        // kursabschnittBesuch list.
                        teilnehmerAuskunft.teilnahme.kursbesuch = output.teilnahme.kursbesuch.Select(x => new Data.KursbesuchAuskunft
                        {
                            kursabschnittBesuch = x.kursabschnittBesuch.Select(y => new Data.KursabschnittBesuchAuskunft
                            {
                                abgerechnet = y.abgerechnet,
                                abrechnungKostenbefreit = y.abrechnungKostenbefreit,
                                abrechnungKostenbefreitSpecified = y.abrechnungKostenbefreitSpecified,
                                fehlstundenEntschuldigt = y.fehlstundenEntschuldigt,
                                fehlstundenEntschuldigtSpecified = y.fehlstundenEntschuldigtSpecified,
                                fehlstundenUnentschuldigt = y.fehlstundenUnentschuldigt,
                                fehlstundenUnentschuldigtSpecified = y.fehlstundenUnentschuldigtSpecified,
                                fehlstundenWechsel = y.fehlstundenWechsel.ToString(),
                                fehlstundenWechselSpecified = y.fehlstundenWechselSpecified,
                                kursabschnitt = y.kursabschnitt,
                                kursabschnittBeginn = y.kursabschnittBeginn,
                                kursabschnittEnde = y.kursabschnittEnde,
                                kursabschnittEndeSpecified = y.kursabschnittEndeSpecified,
                                stundenAnwesend = y.stundenAnwesend,
                                stundenAnwesendSpecified = y.stundenAnwesendSpecified
                            }).ToArray(),
                            kursart = x.kursart,
                            kursbeginn = x.kursbeginn,
                            kurskennung = x.kurskennung,
                            traeger = new Data.KursträgerAuskunft
                            {
                                kennung = x.traeger.kennung,
                                name = x.traeger.name
                            }
                        }).ToArray();
                    }
                    // In 1.2, the issuing authority is a single value that lands in bezeichnung.
                    // Address, type, identifier and contacts all stay null. A BehördeAuskunft is
                    // created for every record, even when that value is null.
                    if (output.teilnahmeberechtigung is not null)
                    {
                        teilnehmerAuskunft.teilnahmeberechtigung = output.teilnahmeberechtigung.Select(x => new Data.TeilnahmeberechtigungAuskunft
                        {
                            art = x.art,
                            ausstellendeBehoerde = new Data.BehördeAuskunft
                            {
                                bezeichnung = x.ausstellendeBehoerde
                            },
                            automatischeKostenbefreiung = x.automatischeKostenbefreiung,
                            automatischeKostenbefreiungSpecified = x.automatischeKostenbefreiungSpecified,
                            bamfAktenzeichen = x.bamfAktenzeichen,
                            berechtigungBis = x.berechtigungBis,
                            berechtigungBisSpecified = x.berechtigungBisSpecified,
                            berechtigungNurOKurs = x.berechtigungNurOKurs,
                            berechtigungNurOKursSpecified = x.berechtigungNurOKursSpecified,
                            bestaetigungVom = x.bestaetigungVom,
                            externesAktenzeichen = x.externesAktenzeichen,
                            giltUnbefristet = x.giltUnbefristet,
                            stornierungsdatum = x.stornierungsdatum,
                            stornierungsdatumSpecified = x.stornierungsdatumSpecified,
                            verpflichtungNurSprachkurs = x.verpflichtungNurSprachkurs,
                            verpflichtungNurSprachkursSpecified = x.verpflichtungNurSprachkursSpecified
                        }).ToArray();
                    }
                    // Same personal-data mapping as in Send_20: six direct fields, then four
                    // optional parts that are each checked on their own.
                    if (output.teilnehmerdaten is not null)
                    {
                        teilnehmerAuskunft.teilnehmerdaten = new Data.PersonendatenAuskunft()
                        {
                            familienname = output.teilnehmerdaten.familienname,
                            vorname = output.teilnehmerdaten.vorname,
                            geburtsdatum = output.teilnehmerdaten.geburtsdatum,
                            geburtsort = output.teilnehmerdaten.geburtsort,
                            geschlecht = output.teilnehmerdaten.geschlecht,
                            zustaendigeRST = output.teilnehmerdaten.zustaendigeRST
                        };
                        // Former names are copied in their original order, one name field each.
                        if (output.teilnehmerdaten.fruehererName is not null)
                        {
                            teilnehmerAuskunft.teilnehmerdaten.fruehererName = output.teilnehmerdaten.fruehererName.Select(x => new Data.FrühererName
                            {
                                name = x.name
                            }).ToArray();
                        }
                        // The postal address is copied without its nested staat, which is added
                        // below only if the reply has one.
                        if (output.teilnehmerdaten.postadresse is not null)
                        {
                            teilnehmerAuskunft.teilnehmerdaten.postadresse = new Data.AdresseAuskunft
                            {
                                adresszusatz = output.teilnehmerdaten.postadresse.adresszusatz,
                                bundesland = output.teilnehmerdaten.postadresse.bundesland,
                                careOf = output.teilnehmerdaten.postadresse.careOf,
                                hausnummer = output.teilnehmerdaten.postadresse.hausnummer,
                                ort = output.teilnehmerdaten.postadresse.ort,
                                plz = output.teilnehmerdaten.postadresse.plz,
                                postfach = output.teilnehmerdaten.postadresse.postfach,
                                strasse = output.teilnehmerdaten.postadresse.strasse
                            };
                            // A Staat is created for any existing source staat, even one with a
                            // null code.
                            if (output.teilnehmerdaten.postadresse.staat is not null)
                            {
                                teilnehmerAuskunft.teilnehmerdaten.postadresse.staat
                                        = new Data.Staat
                                        {
                                            code = output.teilnehmerdaten.postadresse.staat.code
                                        };
                            }
                        }
                        // Each nationality keeps only its code and its position in the list.
                        if (output.teilnehmerdaten.staatsangehoerigkeit is not null)
                        {
                            teilnehmerAuskunft.teilnehmerdaten.staatsangehoerigkeit = output.teilnehmerdaten.staatsangehoerigkeit.Select(x => new Data.Staat
                            {
                                code = x.code
                            }).ToArray();
                        }
                        // Uses the same pattern as the postal address above.
                        if (output.teilnehmerdaten.wohnadresse is not null)
                        {
                            teilnehmerAuskunft.teilnehmerdaten.wohnadresse = new Data.AdresseAuskunft
                            {
                                adresszusatz = output.teilnehmerdaten.wohnadresse.adresszusatz,
                                bundesland = output.teilnehmerdaten.wohnadresse.bundesland,
                                careOf = output.teilnehmerdaten.wohnadresse.careOf,
                                hausnummer = output.teilnehmerdaten.wohnadresse.hausnummer,
                                ort = output.teilnehmerdaten.wohnadresse.ort,
                                plz = output.teilnehmerdaten.wohnadresse.plz,
                                postfach = output.teilnehmerdaten.wohnadresse.postfach,
                                strasse = output.teilnehmerdaten.wohnadresse.strasse
                            };
                            // Same staat rule as for the postal address.
                            if (output.teilnehmerdaten.wohnadresse.staat is not null)
                            {
                                teilnehmerAuskunft.teilnehmerdaten.wohnadresse.staat
                                        = new Data.Staat
                                        {
                                            code = output.teilnehmerdaten.wohnadresse.staat.code
                                        };
                            }
                        }
                    }
                    // The traeger is required here. anzahlSchuljahre keeps its Specified flag so
                    // an unreported count stays apart from zero.
                    if (output.traegeranmeldungErstverfahren is not null)
                    {
                        teilnehmerAuskunft.traegeranmeldungErstverfahren = new Data.TrägeranmeldungErstverfahrenAuskunft
                        {
                            anmeldedatum = output.traegeranmeldungErstverfahren.anmeldedatum,
                            anzahlSchuljahre = output.traegeranmeldungErstverfahren.anzahlSchuljahre,
                            anzahlSchuljahreSpecified = output.traegeranmeldungErstverfahren.anzahlSchuljahreSpecified,
                            bildungsstand = output.traegeranmeldungErstverfahren.bildungsstand,
                            einstufungstestVerzichtbar = output.traegeranmeldungErstverfahren.einstufungstestVerzichtbar,
                            einstufungstestZentralisiert = output.traegeranmeldungErstverfahren.einstufungstestZentralisiert,
                            schreibkundigkeit = output.traegeranmeldungErstverfahren.schreibkundigkeit,
                            traeger = new Data.KursträgerAuskunft
                            {
                                kennung = output.traegeranmeldungErstverfahren.traeger.kennung,
                                name = output.traegeranmeldungErstverfahren.traeger.name
                            }
                        };
                        // The placement-test data is optional, but when it is present its traeger
                        // is required.
                        if (output.traegeranmeldungErstverfahren.einstufungstestdaten is not null)
                        {
                            teilnehmerAuskunft.traegeranmeldungErstverfahren.einstufungstestdaten = new Data.EinstufungstestAuskunft
                            {
                                empfohleneKursart = output.traegeranmeldungErstverfahren.einstufungstestdaten.empfohleneKursart,
                                empfohlenerKursabschnitt = output.traegeranmeldungErstverfahren.einstufungstestdaten.empfohlenerKursabschnitt,
                                testdatum = output.traegeranmeldungErstverfahren.einstufungstestdaten.testdatum,
                                traeger = new Data.KursträgerAuskunft
                                {
                                    kennung = output.traegeranmeldungErstverfahren.einstufungstestdaten.traeger.kennung,
                                    name = output.traegeranmeldungErstverfahren.einstufungstestdaten.traeger.name
                                }
                            };
                        }
                    }
                    // Only the date and traeger are copied, and the traeger must be present.
                    if (output.traegeranmeldungWiederholerVerfahren is not null)
                    {
                        teilnehmerAuskunft.traegeranmeldungWiederholerVerfahren = new Data.TrägeranmeldungWiederholerverfahrenAuskunft
                        {
                            anmeldedatum = output.traegeranmeldungWiederholerVerfahren.anmeldedatum,
                            traeger = new Data.KursträgerAuskunft
                            {
                                kennung = output.traegeranmeldungWiederholerVerfahren.traeger.kennung,
                                name = output.traegeranmeldungWiederholerVerfahren.traeger.name
                            }
                        };
                    }
                }
            }
            // Mapped regardless of the payload, so transaction identifiers and service messages
            // reach the caller even when no participant data came back.
            if (outputMessage.transaktionsdaten is not null)
            {
                teilnehmerAuskunft.transaktionsdaten = new Transaktionsdaten()
                {
                    kennung = outputMessage.transaktionsdaten.kennung
                };
                // Messages are copied in the order they arrived, with each one's sequenz kept as
                // it is.
                if (outputMessage.transaktionsdaten.meldung is not null)
                {
                    teilnehmerAuskunft.transaktionsdaten.meldung = outputMessage.transaktionsdaten.meldung.Select(x => new Meldung
                    {
                        kennung = x.kennung,
                        beschreibung = x.beschreibung,
                        meldung = x.meldung,
                        sequenz = x.sequenz
                    }).ToArray();
                }
            }
            
            // Always a non-null model here. Failures surface only as Send's null return.
            return teilnehmerAuskunft;
        }
    }
}
