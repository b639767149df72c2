/*
 * Lists 29 sources a recipient can be drawn from, each tagged with a DataAnnotations Display
 * attribute whose GroupName and Order let readers group and sort the members apart from their
 * declaration order. Numeric values are implicit, running from Adresse = 0 to AdresseMandanten =
 * 28, so inserting a member anywhere but the end renumbers every later one. Several GroupName
 * texts start with "Herkunft:" and others with "Hinzugefügt:", and Order values are reused across
 * different groups.
 */
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Documents;

public enum RecipientSourceTypes
{
   [Display(Name = "NAME", GroupName = "Stammdaten", Order = 1)]             Adresse,
   /// <summary>
   /// Order 20 is shared by the ten members from here through ZivilrechtlicherBetreuer and also by
   /// AdresseMitarbeiter, which has a different GroupName, so Order alone does not separate groups.
   /// </summary>
   [Display(Name = "Krankenversicherung", GroupName = "Herkunft: Weitere Informationen", Order = 20)]             Krankenversicherung,
   [Display(Name = "Rentenanstalt", GroupName = "Herkunft: Weitere Informationen", Order = 20)]                   Rentenanstalt,
   [Display(Name = "Versorgungsamt", GroupName = "Herkunft: Weitere Informationen", Order = 20)]                  Versorgungsamt,
   [Display(Name = "Unterbringung Einrichtung", GroupName = "Herkunft: Weitere Informationen", Order = 20)]       UnterbringungEinrichtung,
   [Display(Name = "Amtsgericht", GroupName = "Herkunft: Weitere Informationen", Order = 20)]                     Amtsgericht,
   [Display(Name = "Werkstatt", GroupName = "Herkunft: Weitere Informationen", Order = 20)]                       Werkstatt,
   [Display(Name = "Wohnheim", GroupName = "Herkunft: Weitere Informationen", Order = 20)]                        Wohnheim,
   [Display(Name = "Bezugsperson", GroupName = "Herkunft: Weitere Informationen", Order = 20)]                    Bezugsperson,
   [Display(Name = "Sorgerecht", GroupName = "Herkunft: Weitere Informationen", Order = 20)]                      Sorgerecht,
   [Display(Name = "Zivilrechtlicher Betreuer", GroupName = "Herkunft: Weitere Informationen", Order = 20)]       ZivilrechtlicherBetreuer,
   /// <summary>
   /// Order 30 appears here for two Zuständigkeiten members, and again on Mandant and
   /// AdresseMandanten under other group names.
   /// </summary>
   [Display(Name = "NAME", GroupName = "Herkunft: Zuständigkeiten", Order = 30)]                                  MedZuständigkeit,
   [Display(Name = "NAME", GroupName = "Herkunft: Zuständigkeiten", Order = 30)]                                  Zuständigkeit,
   [Display(Name = "Kostenträger", GroupName = "Herkunft: Maßnahme / Auftrag", Order = 40)]                      Kostenträger,
   [Display(Name = "Maßnahmebetreuung", GroupName = "Herkunft: Maßnahme / Auftrag", Order = 40)]                  Maßnahmebetreuung,
   [Display(Name = "Aktuelle Ausbildung", GroupName = "Herkunft: Schule und Beruf", Order = 50)]                  Ausbildung,
   [Display(Name = "Aktuelle Schule", GroupName = "Herkunft: Schule und Beruf", Order = 50)]                      Schule,
   [Display(Name = "NAME", GroupName = "Herkunft: Debitoren / Bedarfsträger", Order = 60)]                        Debitoren,
   [Display(Name = "NAME", GroupName = "Hinzugefügt: Teilnehmer", Order = 1000)]           Teilnehmer,
   [Display(Name = "NAME", GroupName = "Hinzugefügt: Fälle", Order = 1010)]               Fälle,
   [Display(Name = "NAME", GroupName = "Hinzugefügt: Mitarbeiter", Order = 1020)]         Mitarbeiter,
   [Display(Name = "NAME", GroupName = "Hinzugefügt: Mitglieder", Order = 1030)]          Mitglied,
   [Display(Name = "NAME", GroupName = "Hinzugefügt: Kontakte / Adressen", Order = 1040)] Kontakte,
   [Display(Name = "NAME", GroupName = "Hinzugefügt: Ansprechpartner", Order = 1050)]     Ansprechpartner,
   /// <summary>
   /// Vermittlung (Order 50) and Mandant (Order 30) come after the Order 1050 member, so a list
   /// sorted by Order places them among the lower-ordered groups, not at the end. Vermittlung is
   /// value 24 and Mandant value 25.
   /// </summary>
   [Display(Name = "Kooperations-/Ausbildungsbetriebe", GroupName = "Herkunft: Praktika", Order = 50)] Vermittlung,
   [Display(Name = "NAME", GroupName = "Herkunft: Mandant", Order = 30)] Mandant,
   /// <summary>
   /// The last three members reuse Orders 10, 20 and 30 under their own group names;
   /// AdresseTeilnehmer is value 26.
   /// </summary>
   [Display(Name = "NAME", GroupName = "Teilnehmerstammdaten", Order = 10)] AdresseTeilnehmer,
   [Display(Name = "NAME", GroupName = "Stammdaten des Reisenden", Order = 20)] AdresseMitarbeiter,
   [Display(Name = "NAME", GroupName = "Mandantenstammdaten", Order = 30)] AdresseMandanten
}
