using Raldero.Types.Attributes;
using System;
using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Enum für die Zuständigkeitsarten.
    /// Achtung: Auch bei im Kontakt- und Nutzungskontext verwendet!
    /// </summary>
    public enum Zuständigkeitsarten
    {
        /// <summary>
        /// Benutzer.
        /// </summary>
        [Description("Benutzer")]
        Benutzer = 0,

        /// <summary>
        /// Betreuer.
        /// </summary>
        [Description("Primärer Betreuer")]
       Betreuer = 1,

        /// <summary>
        /// Sozialpädagoge
        /// </summary>
        [Description("Sozialpädagoge")]
        Sozialpädagoge = 2,

        /// <summary>
        /// Lehrkraft
        /// </summary>
        [Description("Lehrkraft")]
        Lehrkraft = 3,

        /// <summary>
        /// Ausbilder
        /// </summary>
        [Description("Ausbilder")]
        Ausbilder = 4,

        /// <summary>
        /// Psychologe
        /// </summary>
        [Description("Psychologe")]
        Psychologe = 5,

        /// <summary>
        /// Therapeut
        /// </summary>
        [Description("Therapeut")]
        Therapeut = 6,

        /// <summary>
        /// Betreuer (gleichwertig/sekundär)
        /// </summary>
        [Description("Betreuer")]
        BetreuerSekundär = 7,

        /// <summary>
        /// Vertretung
        /// </summary>
        [Description("Vertretung")]
        Vertretung = 8,

        /// <summary>
        /// Sonstiger Benutzer
        /// </summary>
        [Description("Sonstiger Benutzer")]
        SonstigerBenutzer = 20,

        /// <summary>
        /// Sonstiger Kontakt
        /// </summary>
        [Description("Sonstiger Kontakt")]
        SonstigerKontakt = 21,

        /// <summary>
        /// Behandelnder Arzt
        /// </summary>
        [Description("Behandelnder Arzt")]
        Arzt = 50,

        /// <summary>
        /// Weiterer Wirkungskreis
        /// </summary>
        [Description("Weiterer Wirkungskreis")]
        Wirkungskreis = 51,

        /// <summary>
        /// Bezugsperson
        /// </summary>
        [Description("Bezugsperson")]
        Bezugsperson = 53,

        /// <summary>
        /// Koodinator (Maßnahmeleiter, Kursleiter etc.)
        /// </summary>
        [Description("Koordinator (Maßnahmeleiter, Kursleiter etc.)")]
        Koordinator = 100,

        /// <summary>
        /// Controller
        /// </summary>
        [Description("Controller")]
        Controller = 101,

        /// <summary>
        /// Lehrkraft
        /// </summary>
        [Description("Lehrkraft (Lehrer, Ausbilder, etc.)")]
        LehrkraftAuftrag = 102,

        /// <summary>
        /// Verwaltungsfachkraft
        /// </summary>
        [Description("Verwaltungsfachkraft")]
        Verwaltung = 103,

        /// <summary>
        /// Ansprechpartner (z.B. für DRV) 
        /// </summary>
        [Description("Ansprechpartner (z.B. für DRV)")]
        Ansprechpartner = 104,

        /// <summary>
        /// Sozialpädagogische Begleitung
        /// </summary>
        [Description("Sozialpädagogische Begleitung")]
        SozialpädagogeAuftrag = 105,

        /// <summary>
        /// Fachdozent
        /// </summary>
        [Description("Fachdozent")]
        FachDozent = 106,

        /// <summary>
        /// Sonstige Fachkraft
        /// </summary>
        [Description("Sonstige Fachkraft")]
        SonstigeFachkraft = 120,

        /// <summary>
        /// Gruppenleiter
        /// </summary>
        [Description("Gruppenleiter")]
        Gruppenleiter = 150,

        /// <summary>
        /// Lehrkraft
        /// </summary>
        [Description("Lehrkraft")]
        GLehrkraft = 151,

        /// <summary>
        /// Ausbilder
        /// </summary>
        [Description("Ausbilder")]
        GAusbilder = 152,

        /// <summary>
        /// Verwaltungsfachkraft
        /// </summary>
        [Description("Verwaltungsfachkraft")]
        GVerwaltung = 153,

        /// <summary>
        /// Sozialpädagoge
        /// </summary>
        [Description("Sozialpädagoge")]
        GSozialpädagoge = 154,

        /// <summary>
        /// Geschäftsführer
        /// </summary>
        [Description("Geschäftsführer")]
        Geschäftsführer = 250,

        /// <summary>
        /// Vorstand
        /// </summary>
        [Description("Vorstand")]
        Vorstand = 251,

        /// <summary>
        /// Prokurist
        /// </summary>
        [Description("Prokurist")]
        Prokurist = 252,

        /// <summary>
        /// Bevollmächtigter
        /// </summary>
        [Description("Bevollmächtigter")]
        Bevollmächtigter = 253,

        /// <summary>
        /// Fachkraft
        /// </summary>
        [Description("Fachkraft")]
        Fachkraft = 254,

        /// <summary>
        /// Kontobevollmächtigter
        /// </summary>
        [Description("Kontobevollmächtigter")]
        Kontobevollmächtigter = 255,

        /// <summary>
        /// Rechnungsempfänger
        /// </summary>
        [Description("Rechnungsempfänger")]
        Rechnungsempfänger = 256,

        /// <summary>
        /// Verhandlungspartner
        /// </summary>
        [Description("Verhandlungspartner")]
        Verhandlungspartner = 257,
        Ap = 258,
        BA = 259,
        BAF = 260,
        Bildungstraeger = 261,
        Geschäftsführung = 262,
        InfoEmpfänger = 263,
        Leistungsteilnehmer = 264,
        Primär = 265,
        Projekt = 266,
        Seltania_Verträge_Infomail = 267,
        Teilnehmer = 268,
        Verantwortlicher = 269,
        ZUST_INTERN = 270
    }
}
