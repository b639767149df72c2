/*
 * Defines two attendance key sets for XML: a short plan key with pinned values 0, 11, 13 and 14,
 * and a full key numbered implicitly from 1. Each member carries an XmlEnum name, which
 * XmlSerializer writes and expects instead of the member name, and a Description text. In most
 * members the Description spells umlauts out as ae or ue. Members with matching names in the two
 * enums do not share numbers.
 */
using System.Xml.Serialization;

namespace Priletra.life.Enumerations;

public enum AnwesendEmawPlanSchluessel
{
   [XmlEnum("Anwesend / kein Termin / nicht EMAW-relevant"),           System.ComponentModel.Description("")] None = 0,
   /// <summary>
   /// Berufsschule is 11 here but 12 in AnwesendEmawSchluessel, and Pruefungstag and Ferien are
   /// likewise one lower here. A plain cast between the enums therefore maps to another member; for
   /// example, 11 cast to AnwesendEmawSchluessel yields FehlzeitEltern.
   /// </summary>
   [XmlEnum("Berufsschule"),                                                System.ComponentModel.Description("Berufsschule")] Berufsschule = 11,
   [XmlEnum("Prüfungstag"),                                                 System.ComponentModel.Description("Pruefungstag")] Pruefungstag = 13,
   [XmlEnum("Ferien"),                                                      System.ComponentModel.Description("Ferien")] Ferien = 14
}

/// <summary>
/// Numbering starts at keinTermin = 1 and rises by one: Anwesenheit 2, AnwesenheitPraesenz 3 and so
/// on up to Bekanntgabe 16. The default value 0 names no member. Inserting a member in the middle
/// renumbers every later one.
/// </summary>
public enum AnwesendEmawSchluessel
{
    /// <summary>
    /// XmlSerializer reads only the exact XmlEnum text, so editing one of these strings stops
    /// existing XML from being read back into that member. The Description strings can change
    /// without that effect.
    /// </summary>
    [XmlEnum("kein Termin / nicht EMAW-relevant")]                                                             [System.ComponentModel.Description("kein Termin")] keinTermin = 1,
    [XmlEnum("Anwesenheit (obsolet seit 15.07.2022)")]                                                         [System.ComponentModel.Description("Anwesenheit")] Anwesenheit,
    [XmlEnum("Anwesenheit (Präsenz)")]                                                                         [System.ComponentModel.Description("Anwesenheit - Praesenz")] AnwesenheitPraesenz,
    [XmlEnum("Anwesenheit (Online)")]                                                                          [System.ComponentModel.Description("Anwesenheit - Online")] AnwesenheitOnline,
    [XmlEnum("Fehlzeit - entschuldigtes Fehlen - ohne AU")]                                                    [System.ComponentModel.Description("Fehlzeit - entschuldigtes Fehlen - ohne AU")] FehlzeitEntschuldigt,
    [XmlEnum("Fehlzeit - krank - Erstbescheinigung")]                                                          [System.ComponentModel.Description("Fehlzeit - krank - Erstbescheinigung")] FehlzeitErst,
    [XmlEnum("Fehlzeit - krank - Folgebescheinigung")]                                                         [System.ComponentModel.Description("Fehlzeit - krank - Folgebescheinigung")] FehlzeitFolge,
    [XmlEnum("Fehlzeit - krank - Kind krank")]                                                                 [System.ComponentModel.Description("Fehlzeit - krank - Kind krank")] FehlzeitKind,
    /// <summary>
    /// Both variants keep the same wording up to "entsprechend", and only "nicht erfolgt" tells
    /// them apart. FehlzeitErfolgt is 9 and FehlzeitNichtErfolgt is 10.
    /// </summary>
    [XmlEnum("Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklärung den Grundsätzen des §20 SGB X entsprechend erfolgt")]                 [System.ComponentModel.Description("Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklaerung den Grundsaetzen des §20 SGB X entsprechend erfolgt")] FehlzeitErfolgt,
    [XmlEnum("Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklärung den Grundsätzen des §20 SGB X entsprechend nicht erfolgt")]             [System.ComponentModel.Description("Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklaerung den Grundsaetzen des §20 SGB X entsprechend nicht erfolgt")] FehlzeitNichtErfolgt,
    [XmlEnum("MuSchG / Elternzeit")]                                                                           [System.ComponentModel.Description("MuSchG / Elternzeit")] FehlzeitEltern,
    [XmlEnum("Berufsschule")]                                                                                  [System.ComponentModel.Description("Berufsschule")] Berufsschule,
    [XmlEnum("Praktikum")]                                                                                     [System.ComponentModel.Description("Praktikum")] Praktikum,
    [XmlEnum("Prüfungstag")]                                                                                   [System.ComponentModel.Description("Pruefungstag")] Pruefungstag,
    [XmlEnum("Ferien")]                                                                                        [System.ComponentModel.Description("Ferien")] Ferien,
    [XmlEnum("Bekanntgabe Prüfungsergebnis")]                                                                  [System.ComponentModel.Description("Bekanntgabe Pruefungsergebnis")] Bekanntgabe,
}
