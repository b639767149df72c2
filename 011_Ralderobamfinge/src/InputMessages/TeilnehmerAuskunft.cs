using System;
using System.Linq;

namespace Raldero.bamf.inge.InputMessages {
  /// <summary>Eingabendachricht für die Anfrage von Kursteilnehmerinformationen</summary>
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.0")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
  [System.SerializableAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [MessageDescription("Teilnehmerauskunft", BamfDatentypen.Teilnehmerauskunft)]
  public class TeilnehmerAuskunft : InputMessageBase {
    
    private Raldero.bamf.inge.Data.TeilnehmerIdentifikation teilnehmerField;

    /// <summary>Endpoint address</summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public override string EndpointAddress {
      get { return "TeilnehmerAuskunft/"; }
    }

    public TeilnehmerAuskunft() { }

    public TeilnehmerAuskunft(bool UseTestEnvironment, string Username, string Password) 
      : base(UseTestEnvironment, Username, Password) { }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public Raldero.bamf.inge.Data.TeilnehmerIdentifikation teilnehmer {
      get { return this.teilnehmerField; }
      set { this.teilnehmerField = value; }
    }

    /// <summary>Sendet diese Eingabenachricht an den BAMF-Server</summary>
    /// <param name="InputMessage">Die Originaleingabenachricht gemäß WCF-Dienstdefinition</param>
    public override OutputMessages.OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage) {

      try {
        OutputMessages.TeilnehmerAuskunft result;
        switch (Version.Version.ToString(2)) {
          case "1.0":
            throw new Exception("This version is obsolete.");
          case "1.1":
            throw new Exception("This version is obsolete.");
          case "1.2":
            result = Send_12(out InputMessage, out OriginalOutputMessage);
            break;
          case "2.0":
            result = Send_20(out InputMessage, out OriginalOutputMessage);
            break;
          default:
            throw new Exception("Version " + Version.Version.ToString(2) + " is not implemented.");
        }
        return result;
      }
      catch(Exception E) {
        Helper.HandleWebRequestException(E);
        InputMessage = null;
        OriginalOutputMessage = null;
        return null;
      }
    }

    private OutputMessages.TeilnehmerAuskunft Send_12(out object InputMessage, out object OriginalOutputMessage) {
      var Client = (TeilnehmerAuskunftService12.TeilnehmerAuskunftClient)this.Client;
      var req = new TeilnehmerAuskunftService12.TeilnehmerAuskunftInputMessage()
      {
        transaktionssteuerung = new TeilnehmerAuskunftService12.Transaktionssteuerung()
        {
          benutzer = Transaktionssteuerung.Benutzer,
          fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
          mandant = Transaktionssteuerung.Mandant,
          nurSynchron = Transaktionssteuerung.NurSynchron,
          nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
          nurValidieren = Transaktionssteuerung.NurValidieren,
          nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified
        },
        teilnehmer = new TeilnehmerAuskunftService12.TeilnehmerIdentifikation()
        {
          aktenzeichen = this.teilnehmer.Aktenzeichen,
          geburtsdatum = this.teilnehmer.Geburtsdatum
        },
      };
      InputMessage = req;
      var erg = Client.teilnehmerAuskunftAnfordern(req);
      var tad = erg.teilnehmerAuskunftDaten;
      var result = new OutputMessages.TeilnehmerAuskunft();

      OriginalOutputMessage = erg;

      if (tad != null) {
        if (tad.abschluss != null) {
          result.abschluss = new Data.AbschlussAuskunft();
          if (tad.abschluss.b1Nachweis != null)
            result.abschluss.b1Nachweis = tad.abschluss.b1Nachweis.Select(x =>
            new Data.NachweisB1Auskunft()
            {
              ausweisnummer = x.ausweisnummer,
              erfassungsdatum = x.erfassungsdatum,
              traeger = new Data.KursträgerAuskunft()
              {
                kennung = x.traeger.kennung,
                name = x.traeger.name
              }
            }
          ).ToArray();
          if (tad.abschluss.oKurstest != null)
            result.abschluss.oKurstest = tad.abschluss.oKurstest.Select(x =>
            new Data.OKurstestergebnisAuskunft()
            {
              bestanden = x.bestanden,
              ergebnis = x.ergebnis,
              punktzahl = x.punktzahl,
              punktzahlSpecified = x.punktzahlSpecified,
              testdatum = x.testdatum,
              traeger = new Data.KursträgerAuskunft()
              {
                kennung = x.traeger.kennung,
                name = x.traeger.name
              }
            }
          ).ToArray();
          if (tad.abschluss.sprachtest != null)
            result.abschluss.sprachtest = tad.abschluss.sprachtest.Select(x =>
             new Data.SprachtestergebnisAuskunft()
             {
               ausweisnummer = x.ausweisnummer,
               art = x.art,
               gesamtergebnis = x.gesamtergebnis,
               testdatum = x.testdatum,
               traeger = new Data.KursträgerAuskunft()
               {
                 kennung = x.traeger.kennung,
                 name = x.traeger.name
               },
               detailsDTZ = x.detailsDTZ == null
               ? null
               : new Data.SprachtestdetailsDTZ()
               {
                 ergebnisHoeren = x.detailsDTZ.ergebnisHoeren,
                 ergebnisSchreiben = x.detailsDTZ.ergebnisSchreiben,
                 ergebnisSprechen = x.detailsDTZ.ergebnisSprechen,
                 fertigkeitHoeren = x.detailsDTZ.fertigkeitHoeren,
                 fertigkeitSchreiben = x.detailsDTZ.fertigkeitSchreiben,
                 fertigkeitSprechen = x.detailsDTZ.fertigkeitSprechen,
               }
             }
           ).ToArray();
        }

        if (tad.teilnahme != null) {
          result.teilnahme = new Data.TeilnahmeAuskunft();
          if (tad.teilnahme.kontingentInfo != null) {
          result.teilnahme.kontingentInfo = new Data.KontingentAuskunft()
          {
            oKursStundenVerbraucht = tad.teilnahme.kontingentInfo.oKursStundenVerbraucht,
            oKursStundenVerbrauchtSpecified = tad.teilnahme.kontingentInfo.oKursStundenVerbrauchtSpecified,
            sprachstundenVerbrauchtErstverfahren = tad.teilnahme.kontingentInfo.sprachstundenVerbrauchtErstverfahren,
            sprachstundenVerbrauchtErstverfahrenSpecified = tad.teilnahme.kontingentInfo.sprachstundenVerbrauchtErstverfahrenSpecified,
            sprachstundenVerbrauchtWhVerfahren = tad.teilnahme.kontingentInfo.sprachstundenVerbrauchtWhVerfahren,
            sprachstundenVerbrauchtWhVerfahrenSpecified = tad.teilnahme.kontingentInfo.sprachstundenVerbrauchtWhVerfahrenSpecified,
            sprachstundenVerfuegbarErstverfahren = tad.teilnahme.kontingentInfo.sprachstundenVerfuegbarErstverfahren,
            sprachstundenVerfuegbarErstverfahrenSpecified = tad.teilnahme.kontingentInfo.sprachstundenVerfuegbarErstverfahrenSpecified,
            sprachstundenVerfuegbarWhVerfahren = tad.teilnahme.kontingentInfo.sprachstundenVerfuegbarWhVerfahren,
            sprachstundenVerfuegbarWhVerfahrenSpecified = tad.teilnahme.kontingentInfo.sprachstundenVerfuegbarWhVerfahrenSpecified
          };
          }
          if (tad.teilnahme.kursbesuch != null) {
            result.teilnahme.kursbesuch = tad.teilnahme.kursbesuch.Select(x =>
              new Data.KursbesuchAuskunft()
              {
                kursabschnittBesuch = x.kursabschnittBesuch.Select(y =>
                 new Data.KursabschnittBesuchAuskunft()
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
                 }
               ).ToArray(),
                kursart = x.kursart,
                kursbeginn = x.kursbeginn,
                kurskennung = x.kurskennung,
                traeger = new Data.KursträgerAuskunft()
                {
                  kennung = x.traeger.kennung,
                  name = x.traeger.name
                }
              }
          ).ToArray();
          }
          if (tad.teilnahmeberechtigung != null)
            result.teilnahmeberechtigung = tad.teilnahmeberechtigung.Select(x =>
              new Data.TeilnahmeberechtigungAuskunft()
              {
                art = x.art,
                ausstellendeBehoerde = new Data.BehördeAuskunft()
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
              }
          ).ToArray();
          if (tad.teilnehmerdaten != null) {
            result.teilnehmerdaten = new Data.PersonendatenAuskunft()
            {
              familienname = tad.teilnehmerdaten.familienname,
              vorname = tad.teilnehmerdaten.vorname,
              geburtsdatum = tad.teilnehmerdaten.geburtsdatum,
              geburtsort = tad.teilnehmerdaten.geburtsort,
              geschlecht = tad.teilnehmerdaten.geschlecht,
              zustaendigeRST = tad.teilnehmerdaten.zustaendigeRST
            };
            if (tad.teilnehmerdaten.fruehererName != null)
              result.teilnehmerdaten.fruehererName = tad.teilnehmerdaten.fruehererName.Select(x =>
                new Data.FrühererName()
                {
                  name = x.name
                }
            ).ToArray();
            if (tad.teilnehmerdaten.postadresse != null) {
              result.teilnehmerdaten.postadresse = new Data.AdresseAuskunft()
              {
                adresszusatz = tad.teilnehmerdaten.postadresse.adresszusatz,
                bundesland = tad.teilnehmerdaten.postadresse.bundesland,
                careOf = tad.teilnehmerdaten.postadresse.careOf,
                hausnummer = tad.teilnehmerdaten.postadresse.hausnummer,
                ort = tad.teilnehmerdaten.postadresse.ort,
                plz = tad.teilnehmerdaten.postadresse.plz,
                postfach = tad.teilnehmerdaten.postadresse.postfach,
                strasse = tad.teilnehmerdaten.postadresse.strasse
              };
              if (tad.teilnehmerdaten.postadresse.staat != null)
                result.teilnehmerdaten.postadresse.staat = new Data.Staat()
                {
                  code = tad.teilnehmerdaten.postadresse.staat.code
                };
            }
            if (tad.teilnehmerdaten.staatsangehoerigkeit != null)
              result.teilnehmerdaten.staatsangehoerigkeit = tad.teilnehmerdaten.staatsangehoerigkeit.Select(x =>
                new Data.Staat()
                {
                  code = x.code
                }).ToArray();
            if (tad.teilnehmerdaten.wohnadresse != null) {
              result.teilnehmerdaten.wohnadresse = new Data.AdresseAuskunft()
              {
                adresszusatz = tad.teilnehmerdaten.wohnadresse.adresszusatz,
                bundesland = tad.teilnehmerdaten.wohnadresse.bundesland,
                careOf = tad.teilnehmerdaten.wohnadresse.careOf,
                hausnummer = tad.teilnehmerdaten.wohnadresse.hausnummer,
                ort = tad.teilnehmerdaten.wohnadresse.ort,
                plz = tad.teilnehmerdaten.wohnadresse.plz,
                postfach = tad.teilnehmerdaten.wohnadresse.postfach,
                strasse = tad.teilnehmerdaten.wohnadresse.strasse
              };
              if (tad.teilnehmerdaten.wohnadresse.staat != null)
                result.teilnehmerdaten.wohnadresse.staat = new Data.Staat()
                {
                  code = tad.teilnehmerdaten.wohnadresse.staat.code
                };
            }
          }

          if (tad.traegeranmeldungErstverfahren != null) {
            result.traegeranmeldungErstverfahren = new Data.TrägeranmeldungErstverfahrenAuskunft()
            {
              anmeldedatum = tad.traegeranmeldungErstverfahren.anmeldedatum,
              anzahlSchuljahre = tad.traegeranmeldungErstverfahren.anzahlSchuljahre,
              anzahlSchuljahreSpecified = tad.traegeranmeldungErstverfahren.anzahlSchuljahreSpecified,
              bildungsstand = tad.traegeranmeldungErstverfahren.bildungsstand,
              einstufungstestVerzichtbar = tad.traegeranmeldungErstverfahren.einstufungstestVerzichtbar,
              einstufungstestZentralisiert = tad.traegeranmeldungErstverfahren.einstufungstestZentralisiert,
              schreibkundigkeit = tad.traegeranmeldungErstverfahren.schreibkundigkeit,
              traeger = new Data.KursträgerAuskunft()
              {
                kennung = tad.traegeranmeldungErstverfahren.traeger.kennung,
                name = tad.traegeranmeldungErstverfahren.traeger.name
              }
            };
            if (tad.traegeranmeldungErstverfahren.einstufungstestdaten != null)
              result.traegeranmeldungErstverfahren.einstufungstestdaten = new Data.EinstufungstestAuskunft()
              {
                empfohleneKursart = tad.traegeranmeldungErstverfahren.einstufungstestdaten.empfohleneKursart,
                empfohlenerKursabschnitt = tad.traegeranmeldungErstverfahren.einstufungstestdaten.empfohlenerKursabschnitt,
                testdatum = tad.traegeranmeldungErstverfahren.einstufungstestdaten.testdatum,
                traeger = new Data.KursträgerAuskunft()
                {
                  kennung = tad.traegeranmeldungErstverfahren.einstufungstestdaten.traeger.kennung,
                  name = tad.traegeranmeldungErstverfahren.einstufungstestdaten.traeger.name,
                }
              };
          }
          if (tad.traegeranmeldungWiederholerVerfahren != null) {
            result.traegeranmeldungWiederholerVerfahren = new Data.TrägeranmeldungWiederholerverfahrenAuskunft()
            {

              anmeldedatum = tad.traegeranmeldungWiederholerVerfahren.anmeldedatum,
              traeger = new Data.KursträgerAuskunft()
              {
                kennung = tad.traegeranmeldungWiederholerVerfahren.traeger.kennung,
                name = tad.traegeranmeldungWiederholerVerfahren.traeger.name
              }
            };
          }
        } // if(tad.teilnahme != null)
      }

      if (erg.transaktionsdaten != null) {
        result.transaktionsdaten = new Transaktionsdaten()
        {
          kennung = erg.transaktionsdaten.kennung
        };
        if (erg.transaktionsdaten.meldung != null)
          result.transaktionsdaten.meldung = erg.transaktionsdaten.meldung.Select(x =>
            new Meldung()
            {
              kennung = x.kennung,
              beschreibung = x.beschreibung,
              meldung = x.meldung,
              sequenz = x.sequenz
            }
          ).ToArray();
      }
      return result;
    }

    private OutputMessages.TeilnehmerAuskunft Send_20(out object InputMessage, out object OriginalOutputMessage) {
      var Client = (TeilnehmerAuskunftService20.TeilnehmerAuskunftClient)this.Client;
      var req = new TeilnehmerAuskunftService20.TeilnehmerAuskunftInputMessage()
      {
        transaktionssteuerung = new TeilnehmerAuskunftService20.Transaktionssteuerung()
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
        teilnehmer = new TeilnehmerAuskunftService20.TeilnehmerIdentifikation()
        {
          aktenzeichen = this.teilnehmer.Aktenzeichen,
          geburtsdatum = this.teilnehmer.Geburtsdatum
        },
      };
      InputMessage = req;
      var erg = Client.teilnehmerAuskunftAnfordern(req);
      var tad = erg.teilnehmerAuskunftDaten;
      var result = new OutputMessages.TeilnehmerAuskunft();

      OriginalOutputMessage = erg;

      if (tad != null) {
        if (tad.abschluss != null) {
          result.abschluss = new Data.AbschlussAuskunft();
          if (tad.abschluss.b1Nachweis != null)
            result.abschluss.b1Nachweis = tad.abschluss.b1Nachweis.Select(x =>
            new Data.NachweisB1Auskunft()
            {
              ausweisnummer = x.ausweisnummer,
              erfassungsdatum = x.erfassungsdatum,
              traeger = new Data.KursträgerAuskunft()
              {
                kennung = x.traeger.kennung,
                name = x.traeger.name
              }
            }
          ).ToArray();
          if (tad.abschluss.oKurstest != null)
            result.abschluss.oKurstest = tad.abschluss.oKurstest.Select(x =>
            new Data.OKurstestergebnisAuskunft()
            {
              bestanden = x.bestanden,
              erreichtePunktzahl = x.erreichtePunktzahl,
              testdatum = x.testdatum,
              traeger = new Data.KursträgerAuskunft()
              {
                kennung = x.traeger.kennung,
                name = x.traeger.name
              }
            }
          ).ToArray();
          if (tad.abschluss.sprachtest != null)
            result.abschluss.sprachtest = tad.abschluss.sprachtest.Select(x =>
             new Data.SprachtestergebnisAuskunft()
             {
               ausweisnummer = x.ausweisnummer,
               art = x.art,
               gesamtergebnis = x.gesamtergebnis,
               testdatum = x.testdatum,
               traeger = new Data.KursträgerAuskunft()
               {
                 kennung = x.traeger.kennung,
                 name = x.traeger.name
               },
               detailsDTZ = x.detailsDTZ == null
               ? null
               : new Data.SprachtestdetailsDTZ()
               {
                 ergebnisHoeren = x.detailsDTZ.ergebnisHoeren,
                 ergebnisSchreiben = x.detailsDTZ.ergebnisSchreiben,
                 ergebnisSprechen = x.detailsDTZ.ergebnisSprechen,
                 fertigkeitHoeren = x.detailsDTZ.fertigkeitHoeren,
                 fertigkeitSchreiben = x.detailsDTZ.fertigkeitSchreiben,
                 fertigkeitSprechen = x.detailsDTZ.fertigkeitSprechen,
               }
             }
           ).ToArray();
        }

        if (tad.teilnahme != null) {
          result.teilnahme = new Data.TeilnahmeAuskunft()
          {
            kursbesuchHinweis = tad.teilnahme.kursbesuchHinweis
      };
          if (tad.teilnahme.kontingentInfo != null) {
            result.teilnahme.kontingentInfo = new Data.KontingentAuskunft()
            {
              oKursStundenVerbraucht = tad.teilnahme.kontingentInfo.oKursStundenVerbraucht,
              oKursStundenVerbrauchtSpecified = tad.teilnahme.kontingentInfo.oKursStundenVerbrauchtSpecified,
              sprachstundenVerbrauchtErstverfahren = tad.teilnahme.kontingentInfo.sprachstundenVerbrauchtErstverfahren,
              sprachstundenVerbrauchtErstverfahrenSpecified = tad.teilnahme.kontingentInfo.sprachstundenVerbrauchtErstverfahrenSpecified,
              sprachstundenVerbrauchtWhVerfahren = tad.teilnahme.kontingentInfo.sprachstundenVerbrauchtWhVerfahren,
              sprachstundenVerbrauchtWhVerfahrenSpecified = tad.teilnahme.kontingentInfo.sprachstundenVerbrauchtWhVerfahrenSpecified,
              sprachstundenVerfuegbarErstverfahren = tad.teilnahme.kontingentInfo.sprachstundenVerfuegbarErstverfahren,
              sprachstundenVerfuegbarErstverfahrenSpecified = tad.teilnahme.kontingentInfo.sprachstundenVerfuegbarErstverfahrenSpecified,
              sprachstundenVerfuegbarWhVerfahren = tad.teilnahme.kontingentInfo.sprachstundenVerfuegbarWhVerfahren,
              sprachstundenVerfuegbarWhVerfahrenSpecified = tad.teilnahme.kontingentInfo.sprachstundenVerfuegbarWhVerfahrenSpecified
            };
          }
          if (tad.teilnahme.kursbesuch != null) {
            result.teilnahme.kursbesuch = tad.teilnahme.kursbesuch.Select(x =>
              new Data.KursbesuchAuskunft()
              {
                kursabschnittBesuch = x.kursabschnittBesuch.Select(y =>
                 new Data.KursabschnittBesuchAuskunft()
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
                 }
               ).ToArray(),
                kursart = x.kursart,
                kursbeginn = x.kursbeginn,
                kurskennung = x.kurskennung,
                traeger = new Data.KursträgerAuskunft()
                {
                  kennung = x.traeger.kennung,
                  name = x.traeger.name
                }
              }
          ).ToArray();
          }
          if (tad.teilnahmeberechtigung != null)
            result.teilnahmeberechtigung = tad.teilnahmeberechtigung.Select(x =>
            {
              var tu = new Data.TeilnahmeberechtigungAuskunft();
              tu.art = x.art;
              tu.ausstellendeBehoerde = new Data.BehördeAuskunft()
              {
                anschrift = new Data.AdresseAuskunft()
                {
                  adresszusatz = x.ausstellendeBehoerde?.anschrift?.adresszusatz,
                  bevollmaechtigter = x.ausstellendeBehoerde?.anschrift?.bevollmaechtigter,
                  staat = string.IsNullOrEmpty(x.ausstellendeBehoerde?.anschrift?.staat?.code) ? null : new Data.Staat() { code = x.ausstellendeBehoerde?.anschrift?.staat?.code },
                  bundesland = x.ausstellendeBehoerde?.anschrift?.bundesland,
                  careOf = x.ausstellendeBehoerde?.anschrift?.careOf,
                  hausnummer = x.ausstellendeBehoerde?.anschrift?.hausnummer,
                  ort = x.ausstellendeBehoerde?.anschrift?.ort,
                  plz = x.ausstellendeBehoerde?.anschrift?.plz,
                  postfach = x.ausstellendeBehoerde?.anschrift?.postfach,
                  strasse = x.ausstellendeBehoerde?.anschrift?.strasse,
                },
                art = x.ausstellendeBehoerde?.art,
                bezeichnung = x.ausstellendeBehoerde?.bezeichnung,
                kennung = x.ausstellendeBehoerde?.kennung,
                kontakt = x.ausstellendeBehoerde?.kontakt?.Select(k => new Data.KontaktAuskunft()
                {
                  art = k.art,
                  information = k.information
                }).ToArray()
              };
              tu.automatischeKostenbefreiung= x.automatischeKostenbefreiung;
              tu.automatischeKostenbefreiungSpecified = x.automatischeKostenbefreiungSpecified;
              tu.bamfAktenzeichen = x.bamfAktenzeichen;
              tu.berechtigungBis = x.berechtigungBis;
              tu.berechtigungBisSpecified = x.berechtigungBisSpecified;
              tu.berechtigungNurOKurs = x.berechtigungNurOKurs;
              tu.berechtigungNurOKursSpecified = x.berechtigungNurOKursSpecified;
              tu.bestaetigungVom = x.bestaetigungVom;
              tu.externesAktenzeichen = x.externesAktenzeichen;
              tu.giltUnbefristet = x.giltUnbefristet;
              tu.stornierungsdatum = x.stornierungsdatum;
              tu.stornierungsdatumSpecified = x.stornierungsdatumSpecified;
              tu.verpflichtungNurSprachkurs = x.verpflichtungNurSprachkurs;
              tu.verpflichtungNurSprachkursSpecified = x.verpflichtungNurSprachkursSpecified;

              return tu;
            }).ToArray();
          if (tad.teilnehmerdaten != null) {
            result.teilnehmerdaten = new Data.PersonendatenAuskunft()
            {
              familienname = tad.teilnehmerdaten.familienname,
              vorname = tad.teilnehmerdaten.vorname,
              geburtsdatum = tad.teilnehmerdaten.geburtsdatum,
              geburtsort = tad.teilnehmerdaten.geburtsort,
              geschlecht = tad.teilnehmerdaten.geschlecht,
              zustaendigeRST = tad.teilnehmerdaten.zustaendigeRST
            };
            if (tad.teilnehmerdaten.fruehererName != null)
              result.teilnehmerdaten.fruehererName = tad.teilnehmerdaten.fruehererName.Select(x =>
                new Data.FrühererName()
                {
                  name = x.name
                }
            ).ToArray();
            if (tad.teilnehmerdaten.postadresse != null) {
              result.teilnehmerdaten.postadresse = new Data.AdresseAuskunft()
              {
                adresszusatz = tad.teilnehmerdaten.postadresse.adresszusatz,
                bundesland = tad.teilnehmerdaten.postadresse.bundesland,
                careOf = tad.teilnehmerdaten.postadresse.careOf,
                hausnummer = tad.teilnehmerdaten.postadresse.hausnummer,
                ort = tad.teilnehmerdaten.postadresse.ort,
                plz = tad.teilnehmerdaten.postadresse.plz,
                postfach = tad.teilnehmerdaten.postadresse.postfach,
                strasse = tad.teilnehmerdaten.postadresse.strasse
              };
              if (tad.teilnehmerdaten.postadresse.staat != null)
                result.teilnehmerdaten.postadresse.staat = new Data.Staat()
                {
                  code = tad.teilnehmerdaten.postadresse.staat.code
                };
            }
            if (tad.teilnehmerdaten.staatsangehoerigkeit != null)
              result.teilnehmerdaten.staatsangehoerigkeit = tad.teilnehmerdaten.staatsangehoerigkeit.Select(x =>
                new Data.Staat()
                {
                  code = x.code
                }).ToArray();
            if (tad.teilnehmerdaten.wohnadresse != null) {
              result.teilnehmerdaten.wohnadresse = new Data.AdresseAuskunft()
              {
                adresszusatz = tad.teilnehmerdaten.wohnadresse.adresszusatz,
                bundesland = tad.teilnehmerdaten.wohnadresse.bundesland,
                careOf = tad.teilnehmerdaten.wohnadresse.careOf,
                hausnummer = tad.teilnehmerdaten.wohnadresse.hausnummer,
                ort = tad.teilnehmerdaten.wohnadresse.ort,
                plz = tad.teilnehmerdaten.wohnadresse.plz,
                postfach = tad.teilnehmerdaten.wohnadresse.postfach,
                strasse = tad.teilnehmerdaten.wohnadresse.strasse
              };
              if (tad.teilnehmerdaten.wohnadresse.staat != null)
                result.teilnehmerdaten.wohnadresse.staat = new Data.Staat()
                {
                  code = tad.teilnehmerdaten.wohnadresse.staat.code
                };
            }
          }

          if (tad.traegeranmeldungErstverfahren != null) {
            result.traegeranmeldungErstverfahren = new Data.TrägeranmeldungErstverfahrenAuskunft()
            {
              anmeldedatum = tad.traegeranmeldungErstverfahren.anmeldedatum,
              anzahlSchuljahre = tad.traegeranmeldungErstverfahren.anzahlSchuljahre,
              anzahlSchuljahreSpecified = tad.traegeranmeldungErstverfahren.anzahlSchuljahreSpecified,
              bildungsstand = tad.traegeranmeldungErstverfahren.bildungsstand,
              einstufungstestVerzichtbar = tad.traegeranmeldungErstverfahren.einstufungstestVerzichtbar,
              einstufungstestZentralisiert = tad.traegeranmeldungErstverfahren.einstufungstestZentralisiert,
              schreibkundigkeit = tad.traegeranmeldungErstverfahren.schreibkundigkeit,
              traeger = new Data.KursträgerAuskunft()
              {
                kennung = tad.traegeranmeldungErstverfahren.traeger.kennung,
                name = tad.traegeranmeldungErstverfahren.traeger.name
              }
            };
            if (tad.traegeranmeldungErstverfahren.einstufungstestdaten != null)
              result.traegeranmeldungErstverfahren.einstufungstestdaten = new Data.EinstufungstestAuskunft()
              {
                empfohleneKursart = tad.traegeranmeldungErstverfahren.einstufungstestdaten.empfohleneKursart,
                empfohlenerKursabschnitt = tad.traegeranmeldungErstverfahren.einstufungstestdaten.empfohlenerKursabschnitt,
                testdatum = tad.traegeranmeldungErstverfahren.einstufungstestdaten.testdatum,
                traeger = new Data.KursträgerAuskunft()
                {
                  kennung = tad.traegeranmeldungErstverfahren.einstufungstestdaten.traeger.kennung,
                  name = tad.traegeranmeldungErstverfahren.einstufungstestdaten.traeger.name,
                }
              };
          }
          if (tad.traegeranmeldungWiederholerVerfahren != null) {
            result.traegeranmeldungWiederholerVerfahren = new Data.TrägeranmeldungWiederholerverfahrenAuskunft()
            {

              anmeldedatum = tad.traegeranmeldungWiederholerVerfahren.anmeldedatum,
              traeger = new Data.KursträgerAuskunft()
              {
                kennung = tad.traegeranmeldungWiederholerVerfahren.traeger.kennung,
                name = tad.traegeranmeldungWiederholerVerfahren.traeger.name
              }
            };
          }
          if (tad.verpflichtungAustellendeStelle != null) {
            result.verpflichtungAustellendeStelle = new Data.BehördeAuskunft()
            {
              anschrift = new Data.AdresseAuskunft()
              {
                adresszusatz = tad.verpflichtungAustellendeStelle.anschrift?.adresszusatz,
                staat = new Data.Staat() { code = tad.verpflichtungAustellendeStelle.anschrift?.staat?.code },
                bundesland = tad.verpflichtungAustellendeStelle.anschrift?.bundesland,
                careOf = tad.verpflichtungAustellendeStelle.anschrift?.careOf,
                hausnummer = tad.verpflichtungAustellendeStelle.anschrift?.hausnummer,
                ort = tad.verpflichtungAustellendeStelle.anschrift?.ort,
                plz = tad.verpflichtungAustellendeStelle.anschrift?.plz,
                postfach = tad.verpflichtungAustellendeStelle.anschrift?.postfach,
                strasse = tad.verpflichtungAustellendeStelle.anschrift?.strasse,
              },
              art = tad.verpflichtungAustellendeStelle.art,
              bezeichnung = tad.verpflichtungAustellendeStelle.bezeichnung,
              kennung = tad.verpflichtungAustellendeStelle.kennung,
              kontakt = tad.verpflichtungAustellendeStelle.kontakt?.Select(k => new Data.KontaktAuskunft()
              {
                art = k.art,
                information = k.information
              }).ToArray(),
            };
          }
          if (tad.weitereVerpflichtendeStelle != null) {
            result.weitereVerpflichtendeStelle = tad.weitereVerpflichtendeStelle.Select(s => new Data.BehördeAuskunft()
            {
              anschrift = new Data.AdresseAuskunft()
              {
                adresszusatz = s.anschrift?.adresszusatz,
                staat = new Data.Staat() { code = s.anschrift?.staat?.code },
                bundesland = s.anschrift?.bundesland,
                careOf = s.anschrift?.careOf,
                hausnummer = s.anschrift?.hausnummer,
                ort = s.anschrift?.ort,
                plz = s.anschrift?.plz,
                postfach = s.anschrift?.postfach,
                strasse = s.anschrift?.strasse,
              },
              art = s.art,
              bezeichnung = s.bezeichnung,
              kennung = s.kennung,
              kontakt = s.kontakt?.Select(k => new Data.KontaktAuskunft()
              {
                art = k.art,
                information = k.information
              }).ToArray(),
            }).ToArray();
          }
        } // if(tad.teilnahme != null)
      }

      if (erg.transaktionsdaten != null) {
        result.transaktionsdaten = new Transaktionsdaten()
        {
          kennung = erg.transaktionsdaten.kennung
        };
        if (erg.transaktionsdaten.meldung != null)
          result.transaktionsdaten.meldung = erg.transaktionsdaten.meldung.Select(x =>
          new Meldung()
          {
            kennung = x.kennung,
            beschreibung = x.beschreibung,
            meldung = x.meldung,
            sequenz = x.sequenz
          }).ToArray();
      }
      return result;
    }

  }


}
